namespace DataSet
{
	/// <summary>
	/// タウンマップ上の状態 (誰も未操作・決定・攻撃中など)
	/// </summary>
	public enum UIMapState
	{
		Non = 0,		// 未開始
		first,			// ミッション開始直後
		standby,		// 操作待ち
		battle,			// 戦闘中
		enemybattle,	// 敵の攻撃
		adv,			// シナリオ中
		reload,			// 読み込み直し
		end,			// ミッション終了
	}

	/// <summary>
	/// ユニットの所属 (DivisionData.dominion の値)
	/// </summary>
	public enum UNIT_DOMINION
	{
		PLAYER = 0,
		ENEMY = 1,
	}
}
