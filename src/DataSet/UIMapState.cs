namespace DataSet
{
	/// <summary>
	/// タウンマップ上の状態 (誰も未操作・決定・攻撃中など)
	/// </summary>
	public enum UIMapState
	{
		/// <summary>
		/// Non is -1 so that the remaining states count upward from 0 in declaration order.
		/// </summary>
		Non = -1,		// 未開始
		first = 0,		// ミッション開始直後 (MapScene2Control は 0 でミッション開始を見る)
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
