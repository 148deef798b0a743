/// <summary>
/// シナリオ再生の共有定義 (結果画面は using static で取り込むだけで、今使っている定義はない)
/// </summary>
public static class PlayScenarioManager {
}
