/// <summary>
/// 戦闘データセット用の共通関数（BattleCalcFunction が using static で参照する。今は公開する関数なし）
/// </summary>
public static class BattleDataSetFunction
{
}
