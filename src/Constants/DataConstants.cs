namespace Constants
{
    /// <summary>
    /// データ関連の定数宣言
    /// </summary>
	public class DataConstants
    {
        /// <summary>
        /// The trailing semicolon is part of the value, so anything that matches or splits on this
        /// tag must include it.
        /// </summary>
        public const string SAVE_TAG_CONTROL = "saveTagControl;";


        //コンストラクタを外部から呼び出せなにようにしておく
        private DataConstants()
        {
        }

        /// <summary>
        /// フラグのキーとなる定数
        /// </summary>
        public static class FlgKey
        {
            /// <summary> システムフラグ、自由行動のクリアルート </summary>
            public const string SYS_CLEAR_LAW = "sysClearLaw";

            /// <summary> システムフラグ、自由行動のクリアルート </summary>
            public const string SYS_CLEAR_CHAOS = "sysClearChaos";

            /// <summary> システムフラグ、自由行動のクリアルート </summary>
            public const string SYS_CLEAR_TRUE = "sysClearTrue";


            /// <summary> システムフラグ、自由行動のクリアルート </summary>
            public const string SYS_CLEAR_MAX_DIFF = "sysClearMaxDiff";

            /// <summary> システムフラグ、自由行動のクリアルート </summary>
            public const string SYS_CLEAR_MAX_BERSERK = "sysClearMaxBerserk";


            /// <summary> フラグ、最後のシナリオ </summary>
            public const string LAST_MAIN_SCENARIO = "lastMainScenario";
            /// <summary> フラグ、自由行動のクリアルート </summary>
            public const string CLEAR_LAW = "clearLaw";
            /// <summary> フラグ、自由行動のクリアルート </summary>
            public const string CLEAR_CHAOS = "clearChaos";
            /// <summary> フラグ、自由行動のクリアルート </summary>
            public const string CLEAR_TRUE = "clearTrue";

            /// <summary> フラグ、難易度MAX </summary>
            public const string CLEAR_MAX_DIFF = "clearMaxDiff";

            /// <summary> フラグ、狂戦士MAX </summary>
            public const string CLEAR_MAX_BERSERK = "clearMaxBerserk";


            /// <summary> フラグ、個別シナリオ </summary>
            public const string OPEN_INDIV_SCENARIO = "openIndeviScenario";

            /// <summary> フラグ、進路 </summary>
            public const string SELECT_ROUTE = "selectRoute";

            /// <summary> フラグ、不変の属性を持つ味方ユニット </summary>
            public const string UNIT_UNCHANGING = "unitUnchanging";

            /// <summary> フラグ、フリーバトルレベルアップ </summary>
            public const string FREE_BATTLE_LEVEL_PLUS = "fb_LvPlus";

            /// <summary> フラグ、敵レベルアップ </summary>
            public const string PLUS_ENEMY_LEVEL = "plusEnemyLevel";

            /// <summary> フラグ、新生魔王軍モード </summary>
            public const string NEW_ARMY_MODE = "newArmyMode";

            /// <summary> フラグ、キャンプコマンドチュートリアル </summary>
            public const string DISP_HOWTO = "DispHowto";

        }

        /// <summary>
        /// These IDs are compared as exact strings, so every value must stay distinct. "v1" and "v"
        /// are different IDs even though one starts with the other.
        /// </summary>
        public static class UnitData
        {

            //ユニット名定数(1文字英（大文字小文字）激しく間違えないように)
            /// <summary> シン </summary>
            public const string SHIN = "x";

            /// <summary> シン（悪なる者の姿） </summary>
            public const string SHIN_EVIL = "v1";

            /// <summary> アリア </summary>
            public const string ARIA = "b";

            /// <summary> セレス </summary>
            public const string CELES = "c";

            /// <summary> エンリ </summary>
            public const string ENRI = "a";

            /// <summary> ソーニャ </summary>
            public const string SONYA = "d";

            /// <summary> マルティナ </summary>
            public const string MARTINA = "e";

            /// <summary> フリン </summary>
            public const string FLYNN = "f";

            /// <summary> サーシャ </summary>
            public const string SASHA = "g";

            /// <summary> ナムタル </summary>
            public const string NAMTAR = "h";

            /// <summary> コーネリア </summary>
            public const string CORNELIA = "i";

            /// <summary> アルベルト </summary>
            public const string ALBERT = "j";

            /// <summary> マーデュク </summary>
            public const string MARDUK = "p";

            /// <summary> ティアマト </summary>
            public const string TIAMAT = "q";

            /// <summary> キュヴェ </summary>
            public const string CUVEE = "r";

            /// <summary> アブズ </summary>
            public const string ABZU = "s";

            /// <summary> シャマシュ </summary>
            public const string SHAMASH = "t";

            /// <summary> アシュレイ </summary>
            public const string ASHLEY = "u";

            /// <summary> レビア </summary>
            public const string LEVIA = "v";

            /// <summary> フクス </summary>
            public const string FUKUSU = "w";

            
        }

    }
}
