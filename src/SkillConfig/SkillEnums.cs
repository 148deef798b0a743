namespace SkillConfig
{
    /// <summary>
    /// 攻撃の種類（BattleSkillWork.BTLCommand.attackType）
    /// </summary>
    public enum AttackType
    {
        Normal = 0,     // アクティブスキルによる攻撃
        Counter = 1,    // 反撃（通常攻撃）
    }

    /// <summary>
    /// スキル効果の登録方法（CalcStatusFunction.SetSkillData の mode）
    /// </summary>
    public enum RunProcType
    {
        Init = 0,       // そのまま追加する
        Exe = 1,        // 同じスキルと比べて強い方を残す
        SubProc = 2,    // 同じスキルの威力を合算する
        Calc = 3,       // 威力を回数として、回数の少ない方を残す
    }

    /// <summary>
    /// スキルの属性（DataSetDef.ENUM_ATTRIBUTE と同じ並び 0:火 1:水 2:風 3:土 4:光 5:闇 6:無）
    /// </summary>
    public enum SkillAttribute
    {
        /// <summary>
        /// Declared order fixes the values 0–6 that line up with DataSetDef.ENUM_ATTRIBUTE, so
        /// inserting or reordering members shifts every later value.
        /// </summary>
        火 = 0, 水, 風, 土, 光, 闇, なし
    }
}
