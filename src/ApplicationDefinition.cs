/// <summary>
/// アプリケーション共通の定義（アクティブスキルデータの区分値）
/// </summary>
public static class ApplicationDefinition
{
    /// <summary>アクティブスキルの分類（ActiveSkillDataSet.classification）</summary>
    public static class ActiveSkillClass
    {
        /// <summary>
        /// Each constant is the integer of the named classification enum member, so renumbering
        /// that enum changes these values too.
        /// </summary>
        public const int UNIQUE_SKILL = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CLASSIFICATION.通常スキル;
        public const int LEADER_SKILL = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CLASSIFICATION.奥義スキル;
        public const int BASIC_ACTION = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CLASSIFICATION.基本行動;
        public const int ITEM = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CLASSIFICATION.消耗品;
    }

    /// <summary>アクティブスキルの効果（ActiveSkillDataSet.type）</summary>
    public static class ActiveSkillType
    {
        /// <summary>
        /// Each effect constant is the integer of the matching ENUM_ACTIVESKILLDATASET_TYPE member,
        /// so it can be compared with an int field without a cast.
        /// </summary>
        public const int OTHER = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.他;
        public const int ATTACK = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.攻撃;
        public const int HEAL = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.回復;
        public const int ASSIST = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.支援;
        public const int ABNORMAL = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.異常;
    }

    /// <summary>アクティブスキルの格（通常・奥義）</summary>
    public static class ActiveSkillCategory
    {
        /// <summary>
        /// NORMAL and MOST come from the same two enum members as UNIQUE_SKILL and LEADER_SKILL, so
        /// the two pairs are equal and interchangeable in comparisons.
        /// </summary>
        public const int NORMAL = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CLASSIFICATION.通常スキル;
        public const int MOST = (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CLASSIFICATION.奥義スキル;
    }
}
