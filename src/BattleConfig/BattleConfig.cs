/*
 * Maps two sets of existing data values to names used by battle code. Switch reuses members of the
 * skill scope enum as its own members, and DOMINION exposes the unit dominion members as int
 * constants.
 */
namespace BattleConfig
{
    /// <summary>
    /// 戦闘の定義
    /// </summary>
    public static class BattleDef
    {
        /// <summary>
        /// 効果範囲（SkillData.scope）のうち、一体だけを狙う攻撃
        /// 幻影（SC025）などの回数で受け止めるスキルが対象にする範囲
        /// </summary>
        public enum Switch
        {
            /// <summary>
            /// Each Switch member has the same number as the scope member it is set from, so a
            /// scope value and a Switch value can be compared by their numbers.
            /// </summary>
            Hold = DataSetDef.ENUM_SKILLDATA_SCOPE.敵単体,
            HoldEx = DataSetDef.ENUM_SKILLDATA_SCOPE.敵目標中心３体,
            HoldParty = DataSetDef.ENUM_SKILLDATA_SCOPE.自軍単体,
        }
    }

    /// <summary>
    /// パーティの定義
    /// </summary>
    public static class PartyDef
    {
        /// <summary>所属（DivisionData.dominion）</summary>
        public static class DOMINION
        {
            /// <summary>
            /// PLAYER and ENEMY are the integers of the DataSet.UNIT_DOMINION members, so they can
            /// be compared with a plain int field without a cast.
            /// </summary>
            public const int PLAYER = (int)DataSet.UNIT_DOMINION.PLAYER;
            public const int ENEMY = (int)DataSet.UNIT_DOMINION.ENEMY;
        }
    }
}
