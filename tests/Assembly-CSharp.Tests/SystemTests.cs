/*
 * Drives the system screens through the started game. SystemScenes builds each screen's objects
 * the way its scene lays them out, and it registers a builder before the game loads a modal scene,
 * so the objects exist when that load completes. SystemTests opens the screens, answers their
 * dialogs and checks the saved data. Most steps wait with PlayerLoop.RunUntil for the screen to
 * show and for CoreModalControl to return to Standby, so each action meets a settled modal state.
 * Options and saves go to TestEnvironment's folder, so a later Start in the same run reads them
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSystem;
using CoreSystem.DebugMonitor;
using CoreSystem.Expander;
using CoreSystem.SoundManager;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// The system screens as the game opens them: the scene's CoreSystem (CoreModalControl, its Dialog and SaveLoadMode),
	/// a scene control that opens itself, and the modal scenes (options, save/load, help) built when they load.
	/// </summary>
	public static class SystemScenes
	{
		public static CoreModalControl Modal { get { return CoreModalControl.Instance; } }

		/// <summary>The started game at the title with a new game's data, and a scene holding control T.</summary>
		public static T Open<T>() where T : ControlBase
		{
			// Starting again and resetting to a new game's data keeps each test apart from what an
			// earlier test changed in the shared statics.
			Assert.True(TestEnvironment.Start());
			TestEnvironment.NewGame();
			// Control T is added to an active object, so it starts on its own and is expected to
			// show itself within the wait below.
			var scene = new GameObject(typeof(T).Name, typeof(RectTransform));
			T control = scene.AddComponent<T>();
			// CoreSystem is created after the control and then given SaveLoadMode and the Dialog
			// that the save/load and option tests rely on.
			CoreModalControl modal = StartScene.CreateSceneCoreSystem();
			modal.gameObject.AddComponent<SaveLoadMode>();
			Dialog(modal.gameObject);
			// Up to 300 frames for the control to show and the modal control to reach Standby; a
			// timeout fails the test here rather than at a later step.
			Assert.True(PlayerLoop.RunUntil(() => control.IsShow && modal.ModalState == CoreModalControl.State.Standby, 300));
			return control;
		}

		/// <summary>CoreSystem/Dialog as the scene holds it: the panel, the frame's texts and the yes/no buttons.</summary>
		public static DialogControl Dialog(GameObject core)
		{
			// The dialog is built inactive, so DialogControl's Awake and OnEnable run only when it
			// is activated at the end, after its children, buttons and fields exist.
			GameObject d = Ui.Node(core, "Dialog");
			d.SetActive(false);
			var dialog = d.AddComponent<DialogControl>();
			Ui.Add<CanvasGroup>(d, "");
			Ui.Add<TextMeshProUGUI>(d, "Panel/Frame/Title");
			Ui.Add<TextMeshProUGUI>(d, "Panel/Frame/Text");
			Ui.Node(d, "Panel/Back");
			// The yes and no buttons call the dialog's own OnApply and OnCancel through persistent
			// listeners, as the scene wires them.
			Ui.Button(d, "Panel/Frame/yesButton", dialog.OnApply);
			Ui.Button(d, "Panel/Frame/noButton", dialog.OnCancel);
			// This runs after every part above has been added, so it runs against the finished
			// hierarchy.
			dialog.SetControlComponents();
			d.SetActive(true);
			return dialog;
		}

		public static DialogControl DialogShown()
		{
			DialogControl d = DialogControl.Instance;
			// Being shown is not enough. The modal control must also list the dialog as active and
			// be back in Standby, so the answer is given only once the dialog is fully up.
			Assert.True(PlayerLoop.RunUntil(() => d.IsShow && Modal.IsActive(d.gameObject) && Modal.ModalState == CoreModalControl.State.Standby, 120));
			return d;
		}

		/// <summary>Answers the dialog on screen with its yes (true) or no button, and waits until it has closed.</summary>
		public static string Answer(bool yes)
		{
			DialogControl d = DialogShown();
			// The question is read from the private _Text field before the click, because
			// answering may close and destroy the dialog.
			string text = Ui.Get<TextMeshProUGUI>(d, "_Text").text;
			Ui.Click(Ui.Get<ButtonExpander>(d, yes ? "_yesButton" : "_noButton"));
			// (a load ends the scene, and its CoreSystem with it)
			PlayerLoop.RunUntil(() => !d || !Modal.IsActive(d.gameObject) && Modal.ModalState == CoreModalControl.State.Standby, 120);
			return text;
		}

		/// <summary>
		/// The shared wait for a screen: done must hold while the modal control is in Standby,
		/// within 300 frames, or the test fails.
		/// </summary>
		public static void Settle(Func<bool> done) { Assert.True(PlayerLoop.RunUntil(() => done() && Modal.ModalState == CoreModalControl.State.Standby, 300)); }

		/// <summary>A slider selector (SliderSelector over a Slider with its SliderExpander) sending its changes to handler.</summary>
		public static Slider Slider(GameObject root, string path, float max, UnityEngine.Events.UnityAction<string, float> handler)
		{
			// The selector goes on the path node, and the Slider and its SliderExpander go on the
			// node's Slider child. The selector's private fields are then filled by reflection, as
			// a scene file would fill them.
			var selector = Ui.Add<SliderSelector>(root, path);
			var slider = Ui.Add<Slider>(root, path + "/Slider");
			// maxValue sets the slider's range, for example 20 for text speed and 1 for the
			// volumes and the RootSearch switch.
			slider.maxValue = max;
			var expander = Ui.Add<SliderExpander>(root, path + "/Slider");
			expander.SetControlComponents();
			Ui.Set(selector, "_sliderButton", expander);
			Ui.Set(selector, "_HelpText", Ui.Add<TextMeshProUGUI>(root, path + "/Help"));
			// Two persistent links are made. A moved slider calls the selector's OnChanged, and
			// the selector's _OnChanged event passes a string and the value to handler. This is
			// how an option or a volume reaches its save set in the option tests.
			Ui.Persist(slider.onValueChanged, selector.OnChanged);
			Ui.Persist(Ui.Get<ButtonSelectorEvent>(selector, "_OnChanged"), handler);
			return slider;
		}

		/// <summary>
		/// OptionScene: OptionControl with its own items (text speed, battle wait, dungeon route search) and the
		/// volume page (OptionVolumeControl and its sliders).
		/// </summary>
		public static void OptionScene(GameObject root)
		{
			// The tests move sliders by these same paths through SliderOf. For example,
			// Page0/textSpeeds is expected to change advOption.textSpeeds and
			// Page0/battleOption.waitTime battleOption.waitTime.
			var option = root.AddComponent<OptionControl>();
			Ui.Add<CanvasGroup>(root, "");
			Slider(root, "Page0/textSpeeds", 20, option.OnSetParam);
			Slider(root, "Page0/battleOption.waitTime", 3, option.OnSetParam);
			Slider(root, "Page0/RootSearch", 1, option.OnSetParam);
			GameObject page = Ui.Node(root, "Volume");
			var volume = page.AddComponent<OptionVolumeControl>();
			// Six main volume sliders come first, then Voice0 to Voice19. The options test moves
			// Voice3 and expects subVoiceVolume[3] to follow.
			foreach (string s in new[] { "MasterVolume", "BgmVolume", "SystemVolume", "VoiceVolume", "VoiceBackVolume", "FxVolume" })
			{
				Slider(page, s, 1, volume.OnSetParam);
			}
			for (int n = 0; n < 20; n++)
			{
				Slider(page, "Voice" + n, 1, volume.OnSetParam);
			}
			// Called once all 26 sliders of the Volume page exist.
			volume.SetControlComponents();
		}

		/// <summary>A slot's or the info panel's texts and images (the paths SaveloadButtonHandler/SaveloadInfoHandler take).</summary>
		static void SlotParts(GameObject g, SaveLoadControl control, bool info)
		{
			// Thirteen text items (the slot number, title, date, time and the panel's details),
			// each a ValueTextControl on its own path.
			foreach (string s in new[] { "TextIndex", "TextTitle", "TextDate", "TextTime", "panel/Stage", "panel/Turn", "panel/Clear", "panel/Def", "panel/TextMemo", "panel/law", "panel/chaos", "panel/ruin", "panel/missionText" })
			{
				Ui.Text(g, s);
			}
			// resource0 to resource3 each hold a ValueControl whose text target is the text on the
			// same node. The save test reads resource0 and resource1 from the info panel.
			for (int i = 0; i < 4; i++)
			{
				Ui.Set(Ui.Add<ValueControl>(g, "panel/resource" + i), "m_TextTarget", Ui.Add<TextMeshProUGUI>(g, "panel/resource" + i));
			}
			Ui.Add<Image>(g, "panel/Turn/day");
			Ui.Add<Image>(g, "panel/Turn/week");
			Ui.Add<Image>(g, "NewImage");
			// Apart from the handler, this is the only difference: the info panel's snapshot sits
			// at panel/SnapImage and a slot's at RawImage.
			Ui.Add<RawImage>(g, info ? "panel/SnapImage" : "RawImage");
			// The info panel takes SaveloadInfoHandler and a slot takes SaveloadButtonHandler.
			// Either one is linked to the SaveLoadControl through its private _saveLoadControl
			// before SetControlComponents runs.
			StatusHandlerBase h = info ? (StatusHandlerBase)g.AddComponent<SaveloadInfoHandler>() : g.AddComponent<SaveloadButtonHandler>();
			Ui.Set(h, "_saveLoadControl", control);
			h.SetControlComponents();
		}

		/// <summary>
		/// SaveloadScene: SaveLoadControl, its info panel, the 11 slots of a page (each a button: save or load; and its
		/// delete button) and the 11 page tabs.
		/// </summary>
		public static void SaveloadScene(GameObject root)
		{
			var control = root.AddComponent<SaveLoadControl>();
			Ui.Add<CanvasGroup>(root, "");
			Ui.Add<Button>(root, "Panel/InfoBack/Home");
			Ui.Add<Button>(root, "Panel/InfoBack/Return");
			Ui.Add<TextMeshProUGUI>(root, "Panel/InfoBack/NowPlayTimes");
			Ui.Add<TextMeshProUGUI>(root, "Panel/InfoBack/TitleText");
			SlotParts(Ui.Node(root, "Panel/InfoBack/Info"), control, true);
			// Eleven rows, saveload_0 to saveload_10, and eleven tabs, ButtonP0 to ButtonP10. Each
			// button carries n as its buttonIndex, which tells the control's handlers which row or
			// page was clicked.
			for (int n = 0; n < 11; n++)
			{
				string slot = "Panel/ListPanel/saveload_" + n;
				Ui.Button(root, slot, control.OnSaveLoad, n);
				Ui.Button(root, slot + "/DeleteButton", control.OnDeletSaveLoad, n);
				// The slot's texts go on the node its button was just made on, so the slot object
				// is both the click target and the display.
				SlotParts(Ui.Node(root, slot), control, false);
				Ui.Button(root, "Panel/ListPanel/Tab/ButtonP" + n, control.OnPageMove, n);
			}
			control.SetControlComponents();
		}

		public static SaveLoadControl OpenSaveload(SaveLoadControl.ModeType mode)
		{
			// The builder must be registered before OnShow, since OnShow starts the SaveloadScene
			// load that the builder answers.
			Ui.OnSceneLoad("SaveloadScene", SaveloadScene);
			SaveLoadMode.OnShow(mode);
			SaveLoadControl control = null;
			// The lambda stores what it finds in control, so after the wait control holds the
			// shown SaveLoadControl that the modal control has made active.
			Settle(() => (control = UnityEngine.Object.FindObjectOfType<SaveLoadControl>()) != null && control.IsShow && Modal.IsActive(control.gameObject));
			return control;
		}

		public static void CloseSaveload(SaveLoadControl control)
		{
			// A default ButtonEventData stands for the close button's click. The wait then holds
			// until SaveLoadControl.isLoad is false and the modal control is in Standby.
			control.OnCloseWindow(new ButtonEventData());
			Settle(() => !SaveLoadControl.isLoad);
		}

		/// <summary>The shown texts of slot n of the page (title, date, time).</summary>
		public static string[] Slot(SaveLoadControl control, int n)
		{
			// This reads a row of the current page, not a save number, so the same n shows
			// different saves after a page move.
			Transform t = control.transform.Find("Panel/ListPanel/saveload_" + n);
			return new[] { "TextTitle", "TextDate", "TextTime" }.Select(s => t.Find(s).GetComponent<TextMeshProUGUI>().text).ToArray();
		}

		/// <summary>HelpScene: HelpControl, its stage (page image) and the page counter on its cancel button.</summary>
		public static void HelpScene(GameObject root)
		{
			var help = root.AddComponent<HelpControl>();
			Ui.Add<RawImage>(root, "Stage");
			// The page counter is a ValueSetControl on the cancel button's text with the format
			// {0}/{1}, which gives the 1/3 to 3/3 that the help test reads.
			var counter = Ui.Add<ValueSetControl>(root, "Stage/panel/HelpCancelButton/Text");
			Ui.Set(counter, "m_TextTarget", Ui.Add<TextMeshProUGUI>(root, "Stage/panel/HelpCancelButton/Text"));
			Ui.Set(counter, "m_fix", "{0}/{1}");
			help.SetControlComponents();
		}

		public static float Mixer(string name)
		{
			float v;
			// GetFloat returns false when the mixer exposes no parameter of that name. The test
			// then fails instead of using the unset out value.
			Assert.True(SoundManager5.Instance.audioMixer.GetFloat(name, out v));
			return v;
		}
	}

	public class SystemTests
	{
		/// <summary>
		/// Sends a pointer click to the row's object, or to one of its parts when child is given,
		/// such as /DeleteButton.
		/// </summary>
		static void ClickSlot(SaveLoadControl control, int n, string child = "")
		{
			Ui.Click(control.transform.Find("Panel/ListPanel/saveload_" + n + child).gameObject);
		}

		static bool NoDialogAfter(Action act)
		{
			// Returns true after ten frames only if DialogControl.isDialog is false and the dialog
			// is not shown. The tests read this as the click having been ignored.
			act();
			PlayerLoop.RunFrames(10);
			return !DialogControl.isDialog && !DialogControl.Instance.IsShow;
		}

		[Fact]
		public void AnEmptySlotIsNotLoadedTheLastPageIsNotSavedAndPagesWrapAround()
		{
			// Row 5 of page 0 is emptied both in the list and on disk, and progress is set to 7
			// with isLoaded false. Any load would then show as a changed progress or a raised
			// flag.
			SystemScenes.Open<CreateSaveLoadControl>();
			OptionSaveSet.Save.currentUserPage = 0;
			GameDatas.Instance.savedataList[5] = null;
			BinaryLoad.DeleteSaveUser(5);
			UserDataSet.Save.gameData.progress = 7;
			GameDatas.isLoaded = false;

			SaveLoadControl control = SystemScenes.OpenSaveload(SaveLoadControl.ModeType.Load);
			// Clicking the empty row in load mode asks nothing. Calling LoadProcess(5) directly
			// still leaves the flag down and progress at 7.
			Assert.True(NoDialogAfter(() => ClickSlot(control, 5)));
			GameDatas.Instance.LoadProcess(5);
			PlayerLoop.RunFrames(10);
			Assert.False(GameDatas.isLoaded);
			Assert.Equal(7, UserDataSet.Save.gameData.progress);
			SystemScenes.CloseSaveload(control);

			// Back from the first page is the last (slots 101-110), where saving is not offered; on from there is the first.
			control = SystemScenes.OpenSaveload(SaveLoadControl.ModeType.Save);
			// Null is passed as the event. Going back from page 0 gives page 10, the last: its
			// second row reads No. 101, its tab ButtonP10 is not interactable, and clicking that
			// row in save mode opens no dialog.
			control.OnPageMoveCountSub(null);
			Assert.Equal(10, OptionSaveSet.Save.currentUserPage);
			Assert.Equal("No. 101", control.transform.Find("Panel/ListPanel/saveload_1/TextIndex").GetComponent<TextMeshProUGUI>().text);
			Assert.False(control.transform.Find("Panel/ListPanel/Tab/ButtonP10").GetComponent<Button>().interactable);
			Assert.True(NoDialogAfter(() => ClickSlot(control, 1)));
			// Going forward from page 10 wraps to page 0, whose second row reads No. 1.
			control.OnPageMoveCountAdd(null);
			Assert.Equal(0, OptionSaveSet.Save.currentUserPage);
			Assert.Equal("No. 1", control.transform.Find("Panel/ListPanel/saveload_1/TextIndex").GetComponent<TextMeshProUGUI>().text);
		}

		[Fact]
		public void DefaultsAreRestoredOnEveryPageOnlyWhenConfirmed()
		{
			SystemScenes.Open<CreateOptionControl>();
			OptionControl option = OpenOptions();
			GameObject root = option.gameObject;
			// Page 1 shows the volume page. A BGM volume, a text speed and one dialog flag are
			// moved off their values before defaults are asked for.
			option.OnPage(new ButtonEventData { buttonIndex = 1 });
			SliderOf(root, "Volume/BgmVolume").value = 0.2f;
			SliderOf(root, "Page0/textSpeeds").value = 3;
			OptionSaveSet.Save.defaultOption.Dialogs[4] = false;

			option.OnDefault(null);
			// Answer returns the question that was asked, and the no button leaves the changed
			// values as they were.
			Assert.Equal(TextResource.Get("system_option", "dialog_default"), SystemScenes.Answer(false));
			Assert.Equal(3f, OptionSaveSet.Save.advOption.textSpeeds);
			Assert.Equal(0.2f, SoundManager5.Save.BgmVolume);

			option.OnDefault(null);
			// Yes restores every page, not only the shown one. Text speed is 10 again and the
			// dialog flag is true. The BGM volume is 0.7 in the save set and on its slider, and it
			// reaches the mixer as par2db(0.7), compared to 3 decimal places.
			SystemScenes.Answer(true);
			Assert.Equal(10f, OptionSaveSet.Save.advOption.textSpeeds);
			Assert.True(OptionSaveSet.Save.defaultOption.Dialogs[4]);
			Assert.Equal(0.7f, SoundManager5.Save.BgmVolume);
			Assert.Equal(0.7f, SliderOf(root, "Volume/BgmVolume").value);
			Assert.Equal(SoundManager5.Instance.par2db(0.7f), SystemScenes.Mixer("BgmVolume"), 3);
		}

		[Fact]
		public void RankingOrdersTheJoinedUnitsThatScoredBestFirstAtMostTen()
		{
			TestEnvironment.NewGame();
			List<DataSet.UnitData> players = UserDataSet.Save.unitData.player;
			while (players.Count < 14)
			{
				players.Add(new DataSet.UnitData());
			}
			// Every unit is joined (release 0), with attack = (i*7)%5 + i and strike = i. For
			// example, i = 2 gives 4 + 2 = 6, i = 3 gives 1 + 3 = 4 and i = 4 gives 3 + 4 = 7, so
			// attack does not follow index order and the ranking has to sort it.
			for (int i = 0; i < players.Count; i++)
			{
				players[i].release = 0;
				players[i].ranking.attack = (i * 7) % 5 + i;
				players[i].ranking.strike = i;
			}
			players[players.Count - 1].release = -1;  // not joined
			players[1].ranking.attack = 0;            // never attacked

			// The expected attack order follows the rule in the test's name: joined, attack above
			// 0, highest first, at most 10. Unit 0 has 0 and unit 1 is set to 0, so with 14 units
			// that leaves units 2 to 12, eleven of them, cut to ten.
			List<int> expected = players.Where(u => u.release >= 0 && u.ranking.attack > 0).Select(u => u.ranking.attack).OrderByDescending(a => a).Take(10).ToList();
			var ranking = new FunctionSets.RankingFunction();
			Assert.Equal(expected, ranking.GetAttackRanking().Select(u => u.ranking.attack));
			List<DataSet.UnitData> strike = ranking.GetStrikeRanking();
			// The strike ranking is expected to hold two fewer units than the list, capped at 10.
			// With 14 units that is 12, cut to 10. Its top unit has strike players.Count - 2, the
			// highest joined index, because the last unit is not joined.
			Assert.Equal(Math.Min(10, players.Count - 2), strike.Count);
			Assert.Equal(players.Count - 2, strike[0].ranking.strike);
		}

		[Fact]
		public void ADialogAsksItsQuestionAndHandsBackTheAnswerChosenThenTheNextQueued()
		{
			SystemScenes.Open<DialogTestControl>();
			var answers = new List<string>();
			// Three dialogs are queued at once. They show one after another in queue order, and
			// each answer goes to its own callback, as the answers list records.
			DialogControl.QueueDialog("Title;", "Go on?;Really", b => answers.Add("yesno " + b), DialogControl.Mode.YesNo);
			DialogControl.QueueDialog(string.Empty, "Checked", b => answers.Add("check " + b), DialogControl.Mode.Check);
			DialogControl.QueueDialog(string.Empty, "Info", b => answers.Add("info " + b), 0.5f);

			DialogControl d = SystemScenes.DialogShown();
			var yes = Ui.Get<ButtonExpander>(d, "_yesButton");
			var no = Ui.Get<ButtonExpander>(d, "_noButton");
			// A ';' in the queued text becomes a line break, as the 'Go on?\nReally' returned by
			// Answer shows. The title's trailing ';' leaves just Title.
			Assert.Equal("Title", Ui.Get<TextMeshProUGUI>(d, "_Title").text);
			Assert.True(yes.gameObject.activeSelf && no.gameObject.activeSelf);
			// These are the labels the dialog itself sets on the two buttons for YesNo mode; the
			// scene's labels start empty.
			Assert.Equal(new[] { "はい", "いいえ" }, new[] { yes.MLabelTarget.text, no.MLabelTarget.text });
			Assert.Equal("Go on?\nReally", SystemScenes.Answer(false));
			Assert.Equal(new[] { "yesno False" }, answers);

			// Check: only its one button, labelled OK.
			d = SystemScenes.DialogShown();
			Assert.False(yes.gameObject.activeSelf);
			// The same ButtonExpander objects are reused. Check mode hides yes and relabels no,
			// and that button answers false.
			Assert.Equal("確認", no.MLabelTarget.text);
			Assert.Equal("Checked", SystemScenes.Answer(false));

			// Info: no button; it answers yes by itself and closes after its time.
			d = SystemScenes.DialogShown();
			// Info mode hides both buttons. The 0.5 second time passed to QueueDialog closes the
			// dialog with true, and isDialog then reads false.
			Assert.False(yes.gameObject.activeSelf || no.gameObject.activeSelf);
			Assert.True(PlayerLoop.RunUntil(() => !d.IsShow && !DialogControl.isDialog, 120));
			Assert.Equal(new[] { "yesno False", "check False", "info True" }, answers);
		}

		[Fact]
		public void HelpShowsItsPagesInOrderAndStopsAtBothEnds()
		{
			SystemScenes.Open<CreateHelpControl>();
			// SetDataResource picks the page set by name. The builder is registered before OnShow
			// loads HelpScene.
			HelpControl.SetDataResource("help_system");
			Ui.OnSceneLoad("HelpScene", SystemScenes.HelpScene);
			HelpControl.OnShow();
			HelpControl help = null;
			SystemScenes.Settle(() => (help = UnityEngine.Object.FindObjectOfType<HelpControl>()) != null && help.IsShow);
			var counter = help.transform.Find("Stage/panel/HelpCancelButton/Text").GetComponent<TextMeshProUGUI>();
			Assert.True(help.transform.Find("Stage").gameObject.activeSelf);

			// Counter trace: the start shows 1/3, going back on the first page stays at 1/3, and
			// three steps forward give 2/3, 3/3 and 3/3 again at the last page.
			var seen = new List<string> { counter.text };
			help.OnRevDone(null);
			seen.Add(counter.text);
			for (int i = 0; i < 3; i++)
			{
				help.OnNextDone(null);
				seen.Add(counter.text);
			}
			Assert.Equal(new[] { "1/3", "1/3", "2/3", "3/3", "3/3" }, seen);

			help.OnCloseDone(null);
			SystemScenes.Settle(() => !HelpControl.isLoad);

			// A name with no pages opens nothing.
			HelpControl.SetDataResource("help_none");
			HelpControl.OnShow();
			Assert.False(HelpControl.isLoad);
		}

		[Fact]
		public void TheDebugMonitorListsTheValuesItsFunctionSetRegisters()
		{
			Assert.True(TestEnvironment.Start());
			// Switch 1 and the monitor start off, so F12 opens the monitor and the switch's label
			// reads false.
			GameDatas.debugSwitch[1] = false;
			DebugWindowControl.show = false;
			// The panel stays inactive while the fourteen button labels and the monitor's private
			// fields are set. It is then activated, so the monitor starts with them in place.
			GameObject panel = Ui.Root("DebugCanvasPanel");
			var labels = new List<UnityEngine.UI.Text>();
			for (int i = 0; i < 14; i++)
			{
				labels.Add(Ui.Add<UnityEngine.UI.Text>(panel, "Posision/Button" + i + "/Text"));
			}
			var monitor = panel.AddComponent<DebugWindowControl>();
			Ui.Set(monitor, "_mainpanel", Ui.Node(panel, "Posision"));
			Ui.Set(monitor, "_debugLevel", Ui.Add<Dropdown>(panel, "Level"));
			Ui.Set(monitor, "_NodeID", Ui.Add<UnityEngine.UI.Text>(panel, "Posision/NodeID"));
			panel.SetActive(true);
			PlayerLoop.RunFrames(1);

			// F12 opens the monitor. Labels that stay empty are dropped before checking for the
			// registered entries.
			Input.Tap(KeyCode.F12);
			PlayerLoop.RunFrames(3);
			Assert.True(DebugWindowControl.show);
			List<string> shown = labels.Select(t => t.text).Where(t => t.Length > 0).ToList();
			Assert.Contains("デバグ表示= false", shown);
			Assert.Contains("テンプレート", shown);
			Assert.Contains("全アイテム+100", shown);

			// Its button calls the registered function: the switch turns, and the list shows it when next opened.
			monitor.SetDebugEvent(shown.IndexOf("デバグ表示= false"));
			Assert.True(GameDatas.debugSwitch[1]);
			// OnShow is called twice, and afterwards the labels are expected to show the switch as
			// true.
			monitor.OnShow();
			monitor.OnShow();
			Assert.Contains("デバグ表示= true", labels.Select(t => t.text));
		}

		[Fact]
		public void SaveIntoASlotListItLoadItBackAndDeleteIt()
		{
			SystemScenes.Open<CreateSaveLoadControl>();
			// Known save data is set: name Chapter1 with no sub name, progress 23, resources 4321
			// and 765, and the first mission. Row 3 of page 0 maps to slot through GetSaveNumber,
			// and that slot is emptied in memory and on disk first.
			OptionSaveSet.Save.currentUserPage = 0;
			GameDataSaveSet.Instance.rootManagerSaveSet.SaveName = "Chapter1";
			GameDataSaveSet.Instance.rootManagerSaveSet.SaveSubName = string.Empty;
			UserDataSet.Save.gameData.progress = 23;
			UserDataSet.Save.gameData.resource[0] = 4321;
			UserDataSet.Save.gameData.resource[1] = 765;
			UserDataSet.Save.gameData.missionData = DataSet.LDMissionDataSet.Instance[0];
			int slot = OptionSaveSet.Save.GetSaveNumber(3);
			GameDatas.Instance.savedataList[slot] = null;
			BinaryLoad.DeleteSaveUser(slot);

			SaveLoadControl control = SystemScenes.OpenSaveload(SaveLoadControl.ModeType.Save);
			// An empty row shows the nosave text as its title. Clicking it in save mode asks
			// dialog_save, and yes writes the file.
			Assert.Equal(TextResource.Get("system_saveload", "nosave"), SystemScenes.Slot(control, 3)[0]);
			ClickSlot(control, 3);
			Assert.Equal(TextResource.Get("system_saveload", "dialog_save"), SystemScenes.Answer(true));

			// The file is in this run's user folder, and the slot lists its saved info.
			string path = BinaryLoad.GetSaveUserPath(slot);
			// The save path lies under TestEnvironment.Folder, the run's own folder, where the
			// later Start of this run finds it.
			Assert.StartsWith(TestEnvironment.Folder, path);
			Assert.True(System.IO.File.Exists(path));
			string[] shown = SystemScenes.Slot(control, 3);
			// The title is expected as Chapter1 followed by a space while the sub name is empty.
			// The date is expected as yyyy/MM/dd HH:mm:ss, and the play time as hours of any
			// length, then minutes and seconds.
			Assert.Equal("Chapter1 ", shown[0]);
			Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d$", shown[1]);
			Assert.Matches(@"^\d+:\d\d:\d\d$", shown[2]);
			// A used slot asks to overwrite; no leaves it.
			ClickSlot(control, 3);
			// A used row asks dialog_overright instead, and no leaves all three texts unchanged.
			Assert.Equal(TextResource.Get("system_saveload", "dialog_overright"), SystemScenes.Answer(false));
			Assert.Equal(shown, SystemScenes.Slot(control, 3));
			// The info panel shows the slot's resources, its mission and the mission's comment.
			Transform info = control.transform.Find("Panel/InfoBack/Info/panel");
			// Resources 0 and 1 show as saved, followed by the mission name and comment texts of
			// LDMissionDataSet entry 0.
			Assert.Equal(new[] { "4321", "765", "始まりの村", "村を守れ" }, new[] { "resource0", "resource1", "missionText", "TextMemo" }.Select(p => info.Find(p).GetComponent<TextMeshProUGUI>().text));
			SystemScenes.CloseSaveload(control);

			// Played on: the slot still holds what was saved, and loading it brings it back.
			UserDataSet.Save.gameData.progress = 99;
			UserDataSet.Save.gameData.resource[0] = 1;
			control = SystemScenes.OpenSaveload(SaveLoadControl.ModeType.Load);
			ClickSlot(control, 3);
			Assert.Equal(TextResource.Get("system_saveload", "dialog_load"), SystemScenes.Answer(true));
			Assert.True(PlayerLoop.RunUntil(() => GameDatas.isLoaded, 300));
			Assert.Equal(23, UserDataSet.Save.gameData.progress);
			Assert.Equal(4321, UserDataSet.Save.gameData.resource[0]);
			// After loading, the save set and UserDataSet.Save refer to the same object, so later
			// writes through either one land in the loaded data.
			Assert.Same(GameDataSaveSet.Instance.userDataSet, UserDataSet.Save);

			// Delete: asked, then told, then the file and the listed info are gone.
			SystemScenes.Open<CreateSaveLoadControl>();
			control = SystemScenes.OpenSaveload(SaveLoadControl.ModeType.Save);
			// Delete asks dialog_clear. After yes, the list entry becomes null, the file is gone
			// and the row shows nosave again.
			ClickSlot(control, 3, "/DeleteButton");
			Assert.Equal(TextResource.Get("system_saveload", "dialog_clear"), SystemScenes.Answer(true));
			Assert.True(PlayerLoop.RunUntil(() => GameDatas.Instance.savedataList[slot] == null, 300));
			Assert.False(System.IO.File.Exists(path));
			Assert.Equal(TextResource.Get("system_saveload", "nosave"), SystemScenes.Slot(control, 3)[0]);
		}

		static Slider SliderOf(GameObject root, string path) { return root.transform.Find(path + "/Slider").GetComponent<Slider>(); }

		static OptionControl OpenOptions()
		{
			// Both option stores are reset first, so the asserted values start from what
			// ResetValue sets and not from an earlier test.
			OptionSaveSet.ResetValue();
			SoundManager5.Save.ResetValue();
			// The builder is registered under OptionControl.SceneName before OnShow loads that
			// scene.
			Ui.OnSceneLoad(OptionControl.SceneName, SystemScenes.OptionScene);
			OptionControl.OnShow();
			OptionControl option = null;
			SystemScenes.Settle(() => (option = UnityEngine.Object.FindObjectOfType<OptionControl>()) != null && option.IsShow);
			return option;
		}

		[Fact]
		public void OptionsChangedAreSavedReadBackAtTheNextStartAndTheVolumesReachTheMixer()
		{
			SystemScenes.Open<CreateOptionControl>();
			OptionControl option = OpenOptions();
			GameObject root = option.gameObject;
			Assert.Equal(0, option.page);

			// Each slider move reaches the save set at once through the persistent listeners: 14,
			// then 2.5, then 0, which turns RootSearch off.
			SliderOf(root, "Page0/textSpeeds").value = 14;
			SliderOf(root, "Page0/battleOption.waitTime").value = 2.5f;
			SliderOf(root, "Page0/RootSearch").value = 0;
			Assert.Equal(14f, OptionSaveSet.Save.advOption.textSpeeds);
			Assert.Equal(2.5f, OptionSaveSet.Save.battleOption.waitTime);
			Assert.False(OptionSaveSet.Save.dungeonOption.RootSearch);

			option.OnPage(new ButtonEventData { buttonIndex = 1 });
			// On the volume page, BGM 0.5 goes to the save set and to the mixer as par2db(0.5),
			// compared to 3 decimal places, and Voice3 goes to subVoiceVolume[3].
			SliderOf(root, "Volume/BgmVolume").value = 0.5f;
			SliderOf(root, "Volume/Voice3").value = 0.25f;
			Assert.Equal(0.5f, SoundManager5.Save.BgmVolume);
			Assert.Equal(0.25f, SoundManager5.Save.subVoiceVolume[3]);
			Assert.Equal(SoundManager5.Instance.par2db(0.5f), SystemScenes.Mixer("BgmVolume"), 3);

			option.OnCloseWindow(new ButtonEventData());
			SystemScenes.Settle(() => !OptionControl.isLoad);

			// The next start reads them back: the options when first used, the volumes into the new SoundManager5's mixer.
			Assert.True(TestEnvironment.Start());
			OptionSaveSet.Load();
			Assert.Equal(14f, OptionSaveSet.Save.advOption.textSpeeds);
			Assert.Equal(2.5f, OptionSaveSet.Save.battleOption.waitTime);
			Assert.False(OptionSaveSet.Save.dungeonOption.RootSearch);
			Assert.Equal(0.25f, SoundManager5.Save.subVoiceVolume[3]);
			Assert.Equal(SoundManager5.Instance.par2db(0.5f), SystemScenes.Mixer("BgmVolume"), 3);
		}
	}
}
