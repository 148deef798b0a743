/// <summary>
/// 各所で統一して使用する定義情報 (バトル・ステータス表示用)
/// </summary>
public partial class DataSetDef
{
    /// <summary> 無しインデックス </summary>
    public static int UNINDEX { get { return NONINDEX; } }
    /// <summary> プレイヤー側の勢力 </summary>
    public static int PLAYER { get { return PLYER_DOMINION; } }
    /// <summary> 戦闘に出るパーティの部隊数 </summary>
    public static int PARTYNUMBER { get { return PARTYDATA_BATTLEMEMBER; } }
    /// <summary> 陣営毎の戦闘メンバー数 </summary>
    public static int SIZE_MEMBER { get { return PARTYDATA_BATTLEMEMBER; } }
    /// <summary> 陣営数 (味方、敵) </summary>
    public static readonly int SIZE_LEGIONS = 2;
    /// <summary> 攻撃演出の階層数 </summary>
    public static readonly int SIZE_HIERARCHY = 4;

    /// <summary> アクティブスキルのタイプ：回復 </summary>
    public static readonly int ACTSKILLDATA_ACTTYPEID_HEAL = (int)ENUM_ACTIVESKILLDATASET_TYPE.回復;
    /// <summary> アクティブスキルのタイプ：支援 </summary>
    public static readonly int ACTSKILLDATA_ACTTYPEID_ASSIST = (int)ENUM_ACTIVESKILLDATASET_TYPE.支援;

    /// <summary> 陣営 </summary>
    public enum ENUM_ENEMY
    {
        /// <summary>
        /// Undefine (-1) belongs to neither side. 味方 (0) and 敵 (1) match SIZE_LEGIONS = 2, so rule
        /// out -1 before indexing a per-side array.
        /// </summary>
        Undefine = -1, 味方 = 0, 敵 = 1
    }
    /// <summary> 属性 0:火 1:水 2:風 3:土 4:光 5:闇 6:無 </summary>
    public enum ATTRIBUTE
    {
        /// <summary>
        /// Order matches STR_ATTRIBUTE and ENUM_ATTRIBUTE. MAX is 7, the element count, not an
        /// element.
        /// </summary>
        FORE = 0, AQUA, WOOD, EARTH, SHINE, DARK, NEUTRAL, MAX
    }
    /// <summary> 能力値 </summary>
    public enum ABILITIES_AMOUNT
    {
        POW = 0, DEF, TEC, MND, MAX
    }
    /// <summary> スキル成長値の位置 (威力、命中) </summary>
    public enum ACCURACY
    {
        POW = 0, ACC
    }
    /// <summary> 部隊内のユニット位置 (0:指揮官 1～4:創神 5:装備) </summary>
    public enum E_UNITOBJECT
    {
        /// <summary>
        /// Slot 0 is the leader, slots 1 to 4 start at COURAGE, and 5 is equipment. MAX = 6 is the
        /// slot count.
        /// </summary>
        LEADER = 0, COURAGE = 1, EQUIP = 5, MAX = 6
    }
    /// <summary> ドロップ枠 </summary>
    public enum ENUM_CONSTANT_INDEX
    {
        DROP1 = 0, DROP2, DROP3, DROP4, DROP5
    }
    /// <summary> 状態異常の判定値 (千分率、状態異常攻撃を省く無効化の範囲：無敵～予防) </summary>
    public enum ENUM_YM_FUNC_BASEPOWER
    {
        /// <summary>
        /// Values are per mille, so HundredPercent = 1000 means 100%. The limits take 無敵 (1) and 予防
        /// (2) from ENUM_BATTLECALCF_NEGATE.
        /// </summary>
        DpsLowLimit = (int)ENUM_BATTLECALCF_NEGATE.無敵, HundredPercent = 1000, DpsHiLimit = (int)ENUM_BATTLECALCF_NEGATE.予防
    }
    /// <summary> 告死(SE010)・即死(SE011)の発動状態 </summary>
    public static class ENUM_SE010011
    {
        /// <summary>
        /// 0 means neither has triggered.
        /// </summary>
        public const int OFF = 0;
        public const int SE010_ON = 1;
        public const int SE011_ON = 2;
    }
}
