/// <summary>
/// ゲームモード (GameData.gameMode の値)
/// </summary>
public static class GameMode
{
	/// <summary>専用モード (ADV)</summary>
	public const int Adv = 1;
}
