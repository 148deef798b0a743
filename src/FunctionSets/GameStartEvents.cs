using DataSet;

namespace FunctionSets
{
	/// <summary>
	/// ゲーム開始時の設定 (難易度、弱体、引継ぎ、ボーナス、開始曜日)
	/// </summary>
	public class GameStartEvents : FunctionSetBase
	{
		/// <summary>
		/// ゲーム設定画面の入力
		/// </summary>
		public class GameSettingData
		{
			public int mode;		// ゲームモード
			public int difficulty;	// 難易度
			public int difficulty2;	// 弱体(バーサク)
			public int over;		// 引継ぎ
			public bool[] bonus = new bool[0];	// 周回ボーナス
			public int week;		// 開始曜日
			public int day;			// 開始時間帯
		}

		public GameStartEvents ()
		{
		}

		/// <summary>
		/// 設定をゲームデータに反映する
		/// </summary>
		public void OnGameStart (GameSettingData set)
		{
			GameData g = _user.gameData;
			g.gameMode = set.mode;
			g.difficulty = set.difficulty;
			// The berserk level is checked against the chosen difficulty. A level not allowed
			// there is stored as 0.
			g.difficulty2 = GetGameSettingBerserkCheck (set.difficulty2, set.difficulty);
			g.transfers = set.over;
			// The loop follows the save's bonus count. Missing input entries become false and
			// extra ones are ignored.
			for (int i = 0; i < g.bonus.Count; i++) {
				g.bonus [i] = i < set.bonus.Length && set.bonus [i];
			}
			g.startTime [0] = set.week;
			g.startTime [1] = set.day;
			// Runs after startTime is written, so the running clock starts from the same day and
			// time.
			g.weekTime.Set (g.startTime [0], g.startTime [1]);
		}

		/// <summary> 難易度 VeryHard を選べるか (1回クリア) </summary>
		public bool GetGameSettingTrueClear ()
		{
			return _user.gameData.clear >= 1;
		}

		/// <summary> 難易度 Nightmare を選べるか (2回クリア) </summary>
		public bool GetGameSettingNightMare ()
		{
			return _user.gameData.clear >= 2;
		}

		/// <summary> 弱体 n が開放されているか (クリア回数まで) </summary>
		public bool GetGameSettingBerserkOpen (int n)
		{
			// Both limits apply. With clear 1, only levels 0 and 1 are open, even if the maximum
			// is higher.
			return n <= DataSetDef.MAX_DIFFICULTY2 && n <= _user.gameData.clear;
		}

		/// <summary> 弱体 n をこの難易度で選べるか (Hard 以上) </summary>
		public bool GetGameSettingBerserk (int n, int difficulty)
		{
			// Level 0 needs no difficulty, so it stays selectable on any difficulty once open.
			return GetGameSettingBerserkOpen (n) && (n == 0 || difficulty >= (int)DataSetDef.ENUM_DIFFICULTY.Hard);
		}

		/// <summary> 選べない弱体は 0 に戻す </summary>
		public int GetGameSettingBerserkCheck (int n, int difficulty)
		{
			return GetGameSettingBerserk (n, difficulty) ? n : 0;
		}
	}
}
