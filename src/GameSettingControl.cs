/*
 * Game-start settings screen that collects the player's choices into _set. Each button handler
 * changes one field of _set and then redraws every button group through OnButtonUpdate, which also
 * re-checks values against unlock conditions. A fresh OnOpen resets the save's difficulty and
 * start time and rebuilds the draft. Confirming a start, optionally through a yes/no dialog,
 * passes _set to the game start, processes clear flags, marks _startgame and moves the modal to
 * the "start" node. OnClose uses _startgame to pick between the start sound with a long close
 * motion and a short plain close.
 */
using CoreSystem;
using System.Collections;
using CoreSystem.Expander;
using FunctionSets;
using CoreSystem.SoundManager;
using UnityEngine;
using DataSet;
using UnityEngine.Events;

public class GameSettingControl : ControlBase, IModalStartDelay
{
	#region init(初期設定処理)
	/// <summary>
	/// OnButtonUpdate indexes _modeb[0] and _modeb[1] directly, so this array must hold at least
	/// two entries.
	/// </summary>
	[SerializeField]
	[SetComponent("Setting/modeChoice/mode{0}", 2)]
	ButtonExpander[] _modeb;
	[SerializeField]
	[SetComponent("Setting/bonus/bonus{0}", 3)]
	ButtonExpander[] _bonusb;
	[SerializeField]
	[SetComponent("Setting/bonus/Text")]
	GameObject _bonust;
	[SerializeField]
	[SetComponent("Setting/takeOver/over{0}", 2)]
	ButtonExpander[] _overb;
	[SerializeField]
	[SetComponent("Setting/takeOver/Text")]
	GameObject _overt;
	/// <summary>
	/// OnButtonUpdate indexes _diffb[0] through _diffb[4] directly, so this array must hold at
	/// least five entries.
	/// </summary>
	[SerializeField]
	[SetComponent("Setting/difficulty/diff{0}", 5)]
	ButtonExpander[] _diffb;
	[SerializeField]
	[SetComponent("Setting/enemyBoost/boost{0}", 10)]
	ButtonExpander[] _boostb;
	[SerializeField]
	[SetComponent("Setting/weekChoice/week{0}", 6)]
	ButtonExpander[] _weekb;
	[SerializeField]
	[SetComponent("Setting/weekChoice/day{0}", 2)]
	ButtonExpander[] _dayb;
	[SerializeField]
	AudioClip _startSound;
	#endregion

	#region enum(列挙型)

	#endregion

	#region member(メンバ宣言)
	/// <summary>
	/// Draft settings edited by the button handlers and passed to OnGameStart; rebuilt on each
	/// fresh OnOpen.
	/// </summary>
	GameStartEvents.GameSettingData _set = new GameStartEvents.GameSettingData();
	/// <summary>
	/// Set only when a start is confirmed; OnClose reads it to choose the start sound and the
	/// longer close motion.
	/// </summary>
	bool _startgame = false;
	#endregion

	#region property(プロパティー)
	static bool _lockMode = false;
	static string _fromScene = string.Empty;
	static string _toScene = string.Empty;
	/// <summary>
	/// Reads through to the current save each time, so writes here change the saved game data
	/// itself.
	/// </summary>
	GameData _gameData { get { return UserDataSet.Save.gameData; } }
	public static void SetMode(bool b,string fs,string ts) { _lockMode = b; _fromScene = fs;_toScene = ts; }
	#endregion

	// Use this for initialization
	void Start () {
		CoreModalControl.Instance.ActiveModal(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region MODALPOINT(モーダルメソッド)
	/// <summary>
	/// ゲームスタートだよ.
	/// データ化とかして勝手に飛んでくから.
	/// </summary>
	public void OnInitStart(ButtonEventData e)
    {
		// With the dialog option on, InitStart is handed to the dialog as its callback. Otherwise
		// it runs directly, as if the player had answered yes.
		if (OptionSaveSet.Save.defaultOption.optionDialog)
		{
			DialogControl.QueueDialog(
			   string.Empty,
			   TextResource.Get("scene_gamesetting", "start_dialog", false),
			   this.InitStart,
			   DialogControl.Mode.YesNo
		   );
		}
		else
		{
			InitStart(true);
		}
	}

	public void InitStart(bool b)
	{
		// A "no" answer changes nothing, and the settings screen stays open.
		if (!b) return;
		FunctionSet.Instance.gamestart.OnGameStart(_set);
		// Clear flags are processed only for saves with at least one clear.
		if (_gameData.clear > 0)
		{
			GameDatas.Instance.ProcessClearUserFlag();
		}
		UserDataSet.Save.OnGameStart();
		// Set before the modal transition call so that the later OnClose takes the start branch.
		_startgame = true;
		CoreModalControl.Instance.RestorModalGoNode("start");
	}
    
	/// <summary>
	/// タイトルへ戻る.
	/// </summary>
	public void OnReturn(ButtonEventData e )
    {
		OnlockInput();
		CoreModalControl.Instance.RestorModalGoToTitle();
	}

	/// <summary>
	/// 開く時の設定.
	/// </summary>
	/// <returns>演出</returns>
	public override IEnumerator OnOpen()
    {
		// A repeated open while already shown keeps the current draft and skips the resets below.
		if (IsShow)
		{
			OnUnlockInput();
			yield break;
		}
		//情報取得的な.
		_gameData.difficulty = 1;
		// Together with the line above, each fresh open sets the save's difficulty to 1 and its
		// second difficulty and both start times to 0, then copies them into _set, so earlier
		// choices are not kept.
		_gameData.difficulty2 = 0;
		_gameData.startTime[0] = 0;
		_gameData.startTime[1] = 0;
		_startgame = false;
		//データを変更
		_set.mode = 0;
		_set.difficulty = _gameData.difficulty;
		_set.difficulty2 = _gameData.difficulty2;
		_set.over = 0;
		// bonus is recreated with five entries. Bonus button indexes must stay below five, or
		// OnBonus throws IndexOutOfRangeException.
		_set.bonus = new bool[5];
		OnButtonUpdate();
		IsShow = true;
		if (_FrontView != null) yield return _FrontView.OpenMotion();
		OnUnlockInputFirst();
		yield break;
	}

	/// <summary>
	/// 閉じる時の設定.
	/// </summary>
	/// <returns>演出</returns>
	public override IEnumerator OnClose()
    {
		IsShow = false;
		OnlockInput();
		if (_startgame)
		{
			// The start path plays the start sound, stops the BGM and uses a 1f close motion;
			// every other close uses 0.2f.
			SoundManager5.Instance.PlaySystem(_startSound);
			SoundManager5.Instance.StopBgm(0.5f);
			yield return _FrontView.CloseMotion(1f, 0.0f);
		}
		else
		{
			yield return _FrontView.CloseMotion(0.2f, 0.0f);
		}
		 yield break;
	}

	#endregion

	#region OnKeyUpdate(キー操作とか)
	/// <summary>
	/// キーを押された時とかの反応.
	/// ボタン登録型.
	/// </summary>
	public override void OnKeyUpdate()
    {
	}

	public override void OnRightClick()
	{
		// Right-click simulates a click on the Return button by its scene path, so it follows
		// whatever that button is wired to.
		CoreModalControl.ExecuteEventClick("SettingCanvas/Setting/GameStart/Return");
	}

	#region 入力
	/// <summary>
	/// ボーナス
	/// </summary>
	public void OnBonus(ButtonEventData e)
    {
		// Toggles one bonus by button index, so a second press turns it off again.
		_set.bonus[e.buttonIndex] = !_set.bonus[e.buttonIndex];
		OnButtonUpdate();
	}
	/// <summary>
	/// モードを入力する
	/// </summary>
	public void OnMode(ButtonEventData e)
    {
		_set.mode = e.buttonIndex;
		// Mode 1 raises the difficulty to at least 2; for example, choosing mode 1 at difficulty 0
		// sets it to 2. OnButtonUpdate then makes difficulty buttons 0 to 2 non-interactable while
		// mode is not 0.
		if (_set.mode == 1 && _set.difficulty < 2) { _set.difficulty = 2; }
		OnButtonUpdate();
	}
	/// <summary>
	/// 引継ぎ
	/// </summary>
	public void OnTakeOver(ButtonEventData e)
    {
		_set.over = e.buttonIndex;
		OnButtonUpdate();
	}
	/// <summary>
	/// 難易度
	/// </summary>
	public void OnDifficulty(ButtonEventData e)
    {
		_set.difficulty = e.buttonIndex;
		// Any difficulty change clears every bonus.
		for (int i = 0; i < _set.bonus.Length; i++)
		{
			_set.bonus[i] = false;
		}
		OnButtonUpdate();
	}
	/// <summary>
	/// 弱体
	/// </summary>
	public void OnDifficulty2(ButtonEventData e)
    {
		_set.difficulty2 = e.buttonIndex;
		OnButtonUpdate();
	}
	/// <summary>
	/// 週
	/// </summary>
	public void OnWeek(ButtonEventData e)
    {
		_set.week = e.buttonIndex;
		OnButtonUpdate();
	}

	/// <summary>
	/// 日
	/// </summary>
	public void OnDay(ButtonEventData e)
    {
		_set.day = e.buttonIndex;
		OnButtonUpdate();
	}
	#endregion

	#region 表示
	/// <summary>
	/// 値
	/// </summary>
	public void OnButtonUpdate()
    {
		GameStartEvents ge = FunctionSet.Instance.gamestart;
		// The boost choice is re-checked against the current difficulty first, so any redraw may
		// change _set.difficulty2.
		_set.difficulty2 = ge.GetGameSettingBerserkCheck(_set.difficulty2, _set.difficulty);
		_modeb[0].gameObject.SetActive(true);
		// Mode 1 appears only after at least one clear, and difficulties 3 and 4 only when the
		// game-start checks allow them.
		_modeb[1].gameObject.SetActive(UserDataSet.Save.gameData.clear > 0);
		_diffb[0].gameObject.SetActive(true);
		_diffb[1].gameObject.SetActive(true);
		_diffb[2].gameObject.SetActive(true);
		_diffb[3].gameObject.SetActive(ge.GetGameSettingTrueClear());
		_diffb[4].gameObject.SetActive(ge.GetGameSettingNightMare());
		for (int i = 0; i < 3; i++)
		{
			if (_diffb[i] != null)
			{
				_diffb[i].SetInteractable(_set.mode == 0,true,true);
			}
		}
		for (int i = 0; i < _boostb.Length; i++)
		{
			if (_boostb[i] != null)
			{
				// Each boost button is visible only when unlocked and interactable only when
				// allowed for the current difficulty.
				_boostb[i].gameObject.SetActive(ge.GetGameSettingBerserkOpen(i));
				_boostb[i].SetInteractable(ge.GetGameSettingBerserk(i, _set.difficulty),true,true);
			}
		}
		for (int i = 0; i < _modeb.Length; i++)
		{
			if (_modeb[i] != null)
			{
				_modeb[i].SetActiveCheck(i == _set.mode);
			}
		}
		// With a clear, the bonus and takeover buttons are shown and their text objects hidden;
		// without one, it is the reverse.
		if (UserDataSet.Save.gameData.clear > 0)
		{
			for (int i = 0; i < _bonusb.Length; i++)
			{
				if (_bonusb[i] != null)
				{
					_bonusb[i].gameObject.SetActive(true);
					_bonusb[i].SetActiveCheck(_set.bonus[i]);
					_bonusb[i].SetInteractable(true, true, true);
				}
			}
			//中身をなくす
			_bonust.SetActive(false);
			for (int i = 0; i < _overb.Length; i++)
			{
				if (_overb[i] != null) {
					_overb[i].gameObject.SetActive(true);
					// Takeover, week and day mark the chosen option by making its button
					// non-interactable, while mode, difficulty, boost and bonus use
					// SetActiveCheck.
					_overb[i].interactable = !(i == _set.over);
				}
			}
			_overt.SetActive(false);
		}
		else
		{
			for (int i = 0; i < _bonusb.Length; i++)
			{
				if (_bonusb[i] != null)
				{ _bonusb[i].gameObject.SetActive(false); }
			}
			_bonust.SetActive(true);
			for (int i = 0; i < _overb.Length; i++)
			{
				if (_overb[i] != null)
				{ _overb[i].gameObject.SetActive(false); }
			}
			_overt.SetActive(true);
		}
		for (int i = 0; i < _diffb.Length; i++)
		{
			if (_diffb[i] != null)
			{ _diffb[i].SetActiveCheck(i == _set.difficulty); }
		}
		for (int i = 0; i < _boostb.Length; i++)
		{
			if (_boostb[i] != null)
			{ _boostb[i].SetActiveCheck(i == _set.difficulty2); }
		}
		for (int i = 0; i < _weekb.Length; i++)
		{
			if (_weekb[i] != null)
			{ _weekb[i].interactable = !(i == _set.week); }
		}
		for (int i = 0; i < _dayb.Length; i++)
		{
			if (_dayb[i] != null)
			{ _dayb[i].interactable = !(i == _set.day); }
		}
	}
	#endregion

	#endregion
}
