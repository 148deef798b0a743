/*
 * Drives the save/load menu scene. It shows 11 page tabs and 11 list buttons mapped to save slots,
 * keeps an info panel in step with the chosen slot, and hands confirmed choices to SaveLoadMode,
 * which does the writing and loading. Callers use the static OnShow, which stores the mode and
 * title flag in static fields before the scene loads, so Start and OnOpen can read them in the new
 * instance. OnOpen sets the page and info panel, and on first opening runs OnShowMotion, which may
 * capture a thumbnail, fill the buttons through DrawUpdate and animate in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.RootManager;
using CoreSystem.SoundManager;
using static StringExtensions;


public class SaveLoadControl : ControlBase,
	IScrollHandler
{
	/// <summary>
	/// Save and HandSave share the same confirm-and-write path in OnSaveLoad; HandSave also
	/// disables the Return button and the close action, and replaces the screenshot with a fixed
	/// thumbnail.
	/// </summary>
	public enum ModeType
	{
		Save,
		Load,
		HandSave
	};

	// Interface Component
	[SerializeField]
	[SetComponent("SaveLoadMode")]
	SaveLoadMode _SaveLoadMode;

	/// <summary>
	/// Static so the mode set by OnShow before the scene loads survives into the instance that load
	/// creates; Start applies it through SetMode.
	/// </summary>
	static ModeType _mode = ModeType.Save;
	static bool _isTitle = false;

	[SerializeField]
	[SetComponent("Panel/InfoBack/Home")]
	Button _HomeButtom;
	[SerializeField]
	[SetComponent("Panel/InfoBack/Return")]
	Button _ReturnButtom;

	[SerializeField]
	AudioClip _execAudio;

	/// <summary>
	/// Set while a load or delete is in progress; while it is true, OnOpen does not unlock input.
	/// </summary>
	static bool _enableLoading = false;
	static bool _lockMode = false;
	/// <summary>
	/// Guards against loading the scene twice: OnShow only loads while it is false, OnHide only
	/// unloads while it is true, and OnDestroy clears it.
	/// </summary>
	public static bool isLoad = false;

	[SerializeField]
	[SetComponent("Panel/InfoBack/Info")]
	SaveloadInfoHandler _saveloadInfoHandler;

	/// <summary>
	/// Eleven list buttons: index 0 always shows slot 0, and indices 1 to 10 show the current
	/// page's ten slots (see DrawUpdate).
	/// </summary>
	[SerializeField]
	[SetComponent("Panel/ListPanel/saveload_{0}", 11)]
	SaveloadButtonHandler[] _pageButtons;

	[SerializeField]
	[SetComponent("Panel")]
	RectTransform _Panel;
	[SerializeField]
	[SetComponent("Panel/InfoBack")]
	RectTransform _InfoBack;

	[SerializeField]
	[SetComponent("Panel/InfoBack/NowPlayTimes")]
	TextMeshProUGUI _playTimeText;
	[SerializeField]
	[SetComponent("Panel/InfoBack/TitleText")]
	TextMeshProUGUI _titleText;

	/// <summary>
	/// One tab button per page, pages 0 to 10; the current page's tab is made non-interactable.
	/// </summary>
	[SerializeField]
	[SetComponent("Panel/ListPanel/Tab/ButtonP{0}", 11)]
	ButtonExpander[] ButtonP;

	//--------------------
	private GameDatas.SaveLoadAttach[] dataList { get { return GameDatas.Instance.savedataList; } }

	// Option
	bool _snapEnable = false;

	/// <summary>
	/// Button index of the selected list entry, not a slot number; it is converted with
	/// GetSaveNumber before data is indexed. -1 means no list button gets first focus in OnOpen.
	/// </summary>
	[SerializeField]
	int _targetNumber = 1;
	public bool InfoEnable = true;

	void Start()
	{
		UnityEngine.GameObject obj = UnityEngine.GameObject.Find("CoreSystem");
		if (obj != null)
		{
			_SaveLoadMode = obj.GetComponent<SaveLoadMode>();
		}

		// SetMode also turns screenshot capture back on; OnOpen may turn it off again for
		// HandSave.
		_enableLoading = false;
		SetMode(_mode);
	}

	void Update()
	{
		if (IsShow)
		{
			// プレイ時間更新
			var currentPlayTime = DateTime.Now.Ticks - GameDatas.startPlayTimes.Ticks + GameDatas.gamePlayTimes;
			{
				// Elapsed ticks since the session started plus the stored play time. Hours include
				// whole days, so 1 day 2 h 5 m 9 s shows as 26:05:09 instead of wrapping.
				var ts = new System.TimeSpan(currentPlayTime);
				_playTimeText.text = Params("{0}:{1:00}:{2:00}", ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);
			}
		}
	}

	//--------------------------------------------
	public void SetMode(ModeType md)
	{
		_mode = md;
		SetSnapEnable(true);
	}

	//--------------------------------------------
	/// <summary>
	/// Open
	/// </summary>
	/// <returns></returns>
	public override IEnumerator OnOpen()
	{
		// Page and info panel are refreshed every time the window opens, even when it is already
		// shown.
		var i = OptionSaveSet.Save.GetSaveNumber(_targetNumber);
		PageMove(OptionSaveSet.Save.currentUserPage);

		SetInfoPanel(i);

		//--
		_HomeButtom.interactable = !_isTitle;
		// Return stays disabled in HandSave mode, matching OnCloseWindow, which ignores the close
		// request there.
		_ReturnButtom.interactable = _mode != SaveLoadControl.ModeType.HandSave;

		// 操作制御用
		if (IsShow)
		{
			// Already visible: only restore input, unless a load or delete keeps it locked.
			if (!_enableLoading) OnUnlockInput();
		}
		else
		{
			_enableLoading = false;

			IsShow = true;

			// HandSave prepares a fresh save at the 'start' node of 'rootnode' and resets user
			// data. It uses a fixed thumbnail with capture disabled, so ShowMotion does not
			// overwrite it.
			if (_mode == SaveLoadControl.ModeType.HandSave)
			{
				RootManagerSaveSet save = GameDataSaveSet.Instance.rootManagerSaveSet;
				save.currentNode.guid = "start";
				save.currentNode.file = "rootnode";
				save.SaveName = TextResource.Get("system_saveload", "handtitle");
				save.SaveSubName = string.Empty;
				// データの初期化
				UserDataSet.Save.OnDataReset();
				// 読み込み
				Texture2D tex = AssetLoad.Resource<Texture2D>("thumsave/thum_handover.png");
				_SaveLoadMode.shot = tex;
				SetSnapEnable(false);
			}

			// 表示
			yield return OnShowMotion();

			if (_targetNumber != -1)
			{
				OnUnlockInputFirst(_pageButtons[_targetNumber].gameObject);
			}
			else
			{
				OnUnlockInputFirst();
			}
		}
	}

	public void OnCloseWindow(ButtonEventData e)
	{
		if (_mode != ModeType.HandSave)
		{
			PlaySound(soundResources.Close);
			CoreModalControl.Instance.RestorModalUnloadScene(gameObject, "SaveloadScene");
		}
	}

	public override IEnumerator OnClose()
	{
		OnlockInput();
		IsShow = false;

		yield return HideMotion();
	}
	void OnCloseEnd()
	{
		SetPanelActive(false);
	}

	//--------------------------------------------
	/// <summary>
	/// データ削除用
	/// </summary>
	/// <param name="ev"></param>
	public void OnDeletSaveLoad(ButtonEventData ev)
	{
		// OnSelected updates the info panel and _targetNumber first; the slot to delete is then
		// taken from the button index.
		OnSelected(ev);

		_targetNumber = ev.buttonIndex;
		int pageNumber = _targetNumber;
		//ページ番号に変換
		int onoff = OptionSaveSet.Save.GetSaveNumber(pageNumber);

		// Acts only on a left click that is not the end of a drag, so dragging across the list
		// does not open the dialog.
		if ((!ev.eventData.dragging) && (ev.eventData.button == PointerEventData.InputButton.Left))
		{
			Debug.Log("OnDeletSaveLoad= " + ev.selectTarget.name + " = " + pageNumber);

			DialogControl.QueueDialog(string.Empty, TextResource.Get("system_saveload", "dialog_clear"),
				delegate (bool b)
				{
					if (b)
					{
						// After the first confirmation a second dialog announces the deletion. The
						// file and the cached entry are removed in that dialog's callback,
						// whatever it returns, and the list is then redrawn.
						_enableLoading = true;
						DialogControl.QueueDialog(string.Empty, TextResource.Get("system_saveload", "dialog_cleared"),
							(bool d) =>
							{
								// 削除専用
								BinaryLoad.DeleteSaveUser(onoff);
								GameDatas.Instance.savedataList[onoff] = null;

								_enableLoading = false;
								// 画面更新
								DrawUpdate();
							});
					}
				}, DialogControl.Mode.YesNo);
		}
	}

	//--------------------------------------------
	/// <summary>
	/// 項目選択時のイベント
	/// </summary>
	/// <param name="n"></param>
	public void OnSelected(int n)
	{
		_targetNumber = n;

		var m = OptionSaveSet.Save.GetSaveNumber(_targetNumber);

		SetInfoPanel(m);
	}

	//--------------------------------------------
	/// <summary>
	/// マウスポインタ選択時のイベント
	/// </summary>
	/// <param name="ev"></param>
	public void OnEnter(ButtonEventData ev)
	{
		_targetNumber = ev.buttonIndex;
		var m = OptionSaveSet.Save.GetSaveNumber(_targetNumber);
		SetInfoPanel(m);
	}

	//--------------------------------------------
	/// <summary>
	/// 項目選択時のイベント
	/// </summary>
	/// <param name="ev"></param>
	public void OnSelected(ButtonEventData ev)
	{
		_targetNumber = ev.buttonIndex;
		var m = OptionSaveSet.Save.GetSaveNumber(_targetNumber);
		SetInfoPanel(m);
	}

	//--------------------------------------------
	/// <summary>
	/// セーブ・ロードの処理
	/// </summary>
	/// <param name="ev"></param>
	public void OnSaveLoad(ButtonEventData ev)
	{
		OnSelected(ev);

		// pageNumber is the button index and is what the SaveLoadMode callbacks receive, since
		// they convert it themselves; number is the slot index used here to look up existing data.
		int pageNumber = _targetNumber;
		//ページ番号に変換
		int number = OptionSaveSet.Save.GetSaveNumber(pageNumber);
		Debug.Log("OnSaveLoad= " + _targetNumber + "/" + pageNumber);

		switch (_mode)
		{
			// Only slot numbers below 101 can be written; an empty slot asks to save and a filled
			// one asks to overwrite.
			case ModeType.Save:
			case SaveLoadControl.ModeType.HandSave:
				// パネルがいっぱいでない場合
				if (number < 101)
				{
					PlaySound(soundResources.Click);

				string dialog = dataList[number] == null ?
					TextResource.Get("system_saveload", "dialog_save") : TextResource.Get("system_saveload", "dialog_overright");
					DialogControl.QueueDialog(string.Empty, dialog,
						delegate (bool b)
						{
							if (b)
							{
								PlaySound(_execAudio);
								_enableLoading = false;
								_SaveLoadMode.UserSaveCallback(pageNumber);
							}
						},
						DialogControl.Mode.YesNo);
				}
				break;
			// Load reacts only to filled slots. On confirmation all sound stops, _enableLoading
			// keeps input locked if OnOpen runs again, and the load coroutine runs on this object.
			case ModeType.Load:
				if (dataList[number] != null)
				{
					PlaySound(soundResources.Click);
					DialogControl.QueueDialog(string.Empty, TextResource.Get("system_saveload", "dialog_load"), delegate (bool b)
					{
						if (b)
						{
							SoundManager5.Instance.StopAll();
							_enableLoading = true;
							StartCoroutine(_SaveLoadMode.UserLoadCallback(pageNumber));
						}
					}, DialogControl.Mode.YesNo, true);
				}
				break;
		}
	}
	//--------------------------------------------
	/// <summary>
	/// クイックロード
	/// </summary>
	/// <param name="ev"></param>
	public void OnQuickLoad(ButtonEventData ev)
	{
		_SaveLoadMode.QuickLoadCall();
	}

	//--------------------------------------------
	/// <summary>
	/// ページを移動など
	/// </summary>
	/// <param name="n"></param>
	public void OnPageMove(int n)
	{
		// Wraps around the 11 pages: going back from 0 gives 10 and going forward from 10 gives 0.
		if (n < 0) n = 10;
		if (n > 10) n = 0;
		OptionSaveSet.Save.currentUserPage = n;

		//ページ番号に変換
		var m = OptionSaveSet.Save.GetSaveNumber(_targetNumber);
		//ページ切り替え
		PageMove(OptionSaveSet.Save.currentUserPage);
		//ページ情報を更新
		SetInfoPanel(m);
	}
	public void OnPageMoveCountSub(ButtonEventData e)
	{
		OnPageMove(OptionSaveSet.Save.currentUserPage - 1);
	}
	public void OnPageMoveCountAdd(ButtonEventData e)
	{
		OnPageMove(OptionSaveSet.Save.currentUserPage + 1);
	}

	//--------------------
	public void OnTitleGobback(ButtonEventData e)
	{
		DialogControl.QueueDialog(string.Empty, TextResource.Get("system_system", "dialog_title"), delegate (bool b)
		{
			if (b)
			{
				PlaySound(_execAudio);
				StartCoroutine(CoreModalControl.Instance.TitleGoback());
			}
		}, DialogControl.Mode.YesNo, true);
	}

	//--------------------
	public void OnQuit(ButtonEventData e)
	{
		DialogControl.QuitDialog();
	}

	//---------------------------------
	public override void OnKeyUpdate()
	{
	}

	//--------------------
	/// <summary>
	///	コントローラースクロール
	/// </summary>
	/// <param name="eventData"></param>
	public void OnScroll(PointerEventData eventData)
	{
		var sc = eventData.scrollDelta;
		// Wheel up clicks the previous-page tab button and wheel down the next one, so scrolling
		// follows the same path as those buttons.
		if (sc.y > 0)
		{
			//ページ切り替え
			CoreModalControl.ExecuteEventClick("Panel/ListPanel/Tab/<<-");
		}
		else if (eventData.scrollDelta.y < 0)
		{
			//ページ切り替え
			CoreModalControl.ExecuteEventClick("Panel/ListPanel/Tab/->>");
		}
	}

	/// <summary>
	/// ボタンページ送り
	/// </summary>
	/// <param name="e"></param>
	public void OnPageMove(ButtonEventData e)
	{
		PageMove(e.buttonIndex);
	}

	/// <summary>
	/// 外部からの始動 (Excute)
	/// </summary>
	/// <param name="m">モード</param>
	/// <param name="b">タイトルメニュの受け渡し</param>
	public static void OnShow(ModeType m, bool b)
	{
		// Ignored while the scene is already loaded, so repeated calls do not stack scenes.
		if (!isLoad)
		{
			isLoad = true;
			_mode = m;
			_isTitle = b;
			Debug.Log("OnShow = " + isLoad);
			CoreModalControl.Instance.LoadScene("SaveloadScene");
		}
	}


	//--------------------
	public static void OnHide(GameObject o)
	{
		if (isLoad)
		{
			Debug.Log("OnShow = " + isLoad);
			CoreModalControl.Instance.RestorModalUnloadScene(o, "SaveloadScene");
		}
	}

	//--------------------
	private void OnDestroy()
	{
		isLoad = false;
	}

	//--------------------------------------------
	// 設定
	//--------------------------------------------
	public void SetInfoPanel(int n)
	{
		if (n == -1)
		{
			_saveloadInfoHandler.SetData(new object[] { 0, null, false });
		}
		else
		{
			_saveloadInfoHandler.SetData(new object[] { n, dataList[n], false });
		}
	}

	public void SetPanelActive(bool b)
	{
		_Panel.gameObject.SetActive(b);
	}

	/// <summary>
	/// オープニングスナップショールカット
	/// </summary>
	/// <param name="b"></param>
	public void SetSnapEnable(bool b)
	{
		_snapEnable = b;
	}

	//================================================
	// モーション
	//================================================
	/// <summary>
	/// メッセージ画面を表示する.
	/// </summary>
	public IEnumerator OnShowMotion()
	{
		DrawUpdate();

		_saveloadInfoHandler.SetData(new object[] { 0, null, false });
		switch (_mode)
		{
			case ModeType.Save:
				_titleText.text = TextResource.Get("system_saveload", "savetitle_label");
				break;
			case ModeType.HandSave:
				_titleText.text = TextResource.Get("system_saveload", "handtitle_label");
				break;
			case ModeType.Load:
				_titleText.text = TextResource.Get("system_saveload", "loadtitle_label");
				break;
		}
		yield return ShowMotion();
	}

	IEnumerator ShowMotion()
	{
		IsShow = true;
		// The thumbnail screenshot is taken before the panel is activated and faded in.
		if (_snapEnable)
		{
			yield return _SaveLoadMode.SnapScreen();
		}

		_Panel.gameObject.SetActive(true);
		_Panel.anchoredPosition = Vector2.zero;
		// The info area slides in from 50 units to the left over 0.4 s while the group fades in
		// over 0.2 s; the wait below matches the slide.
		_InfoBack.anchoredPosition = new Vector2(-50f, 0f);
		canvasGroup.alpha = 0f;
		_InfoBack.DOAnchorPosX(0f, 0.4f).SetEase(Ease.OutCubic);
		canvasGroup.DOFade(1f, 0.2f).SetEase(Ease.Linear);

		yield return new WaitForSecondsRealtime(0.4f);
		for (int i = 0; i < 11; i++)
		{
			ButtonP[i].interactable = OptionSaveSet.Save.currentUserPage != i;
		}
		DrawUpdate();
	}

	/// <summary>
	/// メッセージ画面を非表示にする.
	/// </summary>
	IEnumerator HideMotion()
	{
		IsShow = false;
		_Panel.anchoredPosition = new Vector2(0f, 0f);
		_InfoBack.anchoredPosition = Vector2.zero;

		_InfoBack.DOAnchorPosX(-50f, 0.2f).SetEase(Ease.InCubic);
		canvasGroup.DOFade(0f, 0.2f).SetEase(Ease.Linear);

		// Waits a little longer than the 0.2 s tweens, then moves the panel off to the left and
		// deactivates it.
		yield return new WaitForSecondsRealtime(0.3f);
		_Panel.anchoredPosition = new Vector2(-1280f, 0f);

		_Panel.gameObject.SetActive(false);
	}

	//--------------------
	/// <summary>
	/// システムデータを保存
	/// </summary>
	/// <returns></returns>
	IEnumerator SaveSystemDatas()
	{
		GameDatas.Instance.SaveSystemDatas();
		yield break;
	}

	/// <summary>
	/// ページ送り
	/// </summary>
	/// <param name="n"></param>
	public void PageMove(int n)
	{
		OptionSaveSet.Save.currentUserPage = n;

		//ページ番号によってボタンの有効無効を変更
		for (int i = 0; i < 11; i++)
		{
			ButtonP[i].interactable = n != i;
		}

		//ページ更新
		DrawUpdate();
	}

	/// <summary>
	/// ボタンリストの更新
	/// </summary>
	public void DrawUpdate()
	{
		// Button 0 shows slot 0 whatever the page; SaveLoadMode writes quick saves to that slot.
		var temp00 = _pageButtons[0].GetComponent<SaveloadButtonHandler>();
		//データがある場合
		if (dataList[0] != null)
		{
			//データ作成
			temp00.SetData(new object[] { 0, dataList[0], false,_mode});
		}
		else
		{
			//空のデータを作る
			temp00.SetData(new object[] { 0, null, false, _mode });
		}

		// Buttons 1 to 10 show slots page*10+i, so page 2, button 3 shows slot 23, and page 10
		// reaches slot 110. The slot recorded in newUserNo is flagged.
		for (int i = 1; i < 11; i++)
		{
			//セーブロードパネルを格納
			int n = (OptionSaveSet.Save.currentUserPage * 10) + i;

			UnityEngine.GameObject obj = _pageButtons[i].gameObject;
			var temp = obj.GetComponent<SaveloadButtonHandler>();

			//データがある場合
			if (dataList[n] != null)
			{
				//データ作成
				temp.SetData(new object[] { n, dataList[n], OptionSaveSet.Save.newUserNo == n,_mode });
			}
			else
			{
				//空のデータを作る
				temp.SetData(new object[] { n, null, false, _mode });
			}
		}
	}
}
