/// <summary>
/// バトル計算で使う区分値（BattleCalcFunction が using static で参照する）
/// </summary>
public static class BattleUtil
{
    /// <summary>攻撃の種類（BTLCommand.attackType） 0:アクティブスキル 1:通常攻撃（反撃）</summary>
    public static class OTHER_LST_TYP
    {
        /// <summary>
        /// ACTIVE_SKILL takes the Normal member and NORMAL_ATTACK takes Counter, so the values
        /// follow that enum.
        /// </summary>
        public const int ACTIVE_SKILL = (int)SkillConfig.AttackType.Normal;
        public const int NORMAL_ATTACK = (int)SkillConfig.AttackType.Counter;
    }

    /// <summary>アクティブスキルの区分（ActiveSkillDataSet.category） 0:物理 1:術式</summary>
    public static class CATEGORY
    {
        /// <summary>
        /// MAGIC takes the 魔法 member of the enum.
        /// </summary>
        public const int PHYSICS = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CATEGORY.物理;
        public const int MAGIC = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CATEGORY.魔法;
    }
}
