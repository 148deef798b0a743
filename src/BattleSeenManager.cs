/// <summary>
/// 戦闘シーンの共有窓口。結果画面 (ResultRewardControl, ResultUnitControl) と待機ユニット表示 (UnitStandbyControl)
/// が using static で取り込む。今の呼び出し元が使うメンバーはまだ無い。
/// </summary>
public static class BattleSeenManager {
}
