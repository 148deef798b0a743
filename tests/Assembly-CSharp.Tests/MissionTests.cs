using System.Linq;
using CoreSystem;
using CoreSystem.RootManager;
using DataSet;
using FunctionSets;
using MapScene;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// The MissionScene scene's objects: the mission control with its list (five lines of list buttons), the mission's
	/// info, the start button, the bottom menu and the heroines' panel.
	/// </summary>
	public sealed class MissionSceneObjects
	{
		public GameObject Root;
		public MissionScene.MissionControl Control;
		public CoreSystem.Expander.SimpleListBaseExpander List;
		public CoreSystem.Expander.ButtonExpander Start;
		public MissionScene.MissionInfoHandler Info;

		public static MissionSceneObjects Create()
		{
			var s = new MissionSceneObjects();
			var prefabs = new GameObject("prefabs");
			prefabs.SetActive(false);
			// The list's line template, built under an inactive parent like the map's prefabs.
			GameObject item = SceneObjects.Child(prefabs, "item");
			item.AddComponent<RectTransform>();
			SceneObjects.Set(SceneObjects.Add<MissionScene.ListButtonHandler>(item), "_cates", new Sprite[4]);

			s.Root = new GameObject("MissionScene");
			s.Root.SetActive(false);
			s.Control = SceneObjects.Add<MissionScene.MissionControl>(s.Root);
			s.List = SceneObjects.Get<CoreSystem.Expander.SimpleListBaseExpander>(s.Control, "_lists");
			s.List.gameObject.AddComponent<RectTransform>();
			SceneObjects.Set(s.List, "_Prefab", item);
			// One column and five lines of list buttons.
			SceneObjects.Set(s.List, "_ListCounts", new Vector2(1f, 5f));
			s.Start = SceneObjects.Get<CoreSystem.Expander.ButtonExpander>(s.Control, "_startbutton");
			s.Info = SceneObjects.Get<MissionScene.MissionInfoHandler>(s.Control, "_info");
			SceneObjects.Set(s.Info, "_cates", new Sprite[4]);
			foreach (CoreSystem.Expander.ValueControl v in SceneObjects.Get<CoreSystem.Expander.ValueControl[]>(s.Info, "_special"))
			{
				// Each special value gets an Image of its own to drive.
				SceneObjects.Set(v, "m_targetImage", v.gameObject.AddComponent<UnityEngine.UI.Image>());
			}
			return s;
		}

		public string[] Names()
		{
			// Only lines whose panel is shown count; unused buttons of the five stay in buff.
			return List.buff.Select(b => b.GetComponent<MissionScene.ListButtonHandler>())
				.Where(h => SceneObjects.Get<GameObject>(h, "_panel").activeSelf)
				.Select(h => SceneObjects.Get<TMPro.TextMeshProUGUI>(h, "_name").text).ToArray();
		}

		/// <summary>The list's line clicked (the list button's select event, as the scene wires it), then the start button.</summary>
		public void Select(int line)
		{
			// Goes through the control's handler directly, with the line's button as the event's
			// target.
			Control.OnSelectSet(new CoreSystem.Expander.ButtonEventData { selectTarget = List.buff[line] });
		}

		public void ClickStart()
		{
			Control.OnDone(new CoreSystem.Expander.ButtonEventData { selectTarget = Start.gameObject });
		}
	}

	public class MissionTests
	{
		/// <summary>A new game whose story has reached the given last main scenario (none played before it is logged).</summary>
		public static void NewGameAt(string last)
		{
			// The scene log is cleared so no scenario counts as played unless a test logs it.
			TestEnvironment.NewGame();
			GameDataSaveSet.Instance.advDataControlUser.ClearSceneLog();
			// Null leaves "lastMainScenario" unset, the state before the prologue.
			if (last != null)
			{
				GameDataSaveSet.Instance.userControlDataSet.Flg["lastMainScenario"] = last;
			}
		}

		static RootManagerSaveSet Node { get { return GameDataSaveSet.Instance.rootManagerSaveSet; } }

		/// <summary>
		/// After the map's end: the node it goes to; on "win" the MissionResultScene's control (built as the scene holds
		/// it) closes the mission and goes on. True when the game is back at the town node.
		/// </summary>
		static bool BackToTown()
		{
			// The map's end can land on the result scene or straight on the town's FrontScene;
			// either ends the wait.
			PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "MissionResultScene" || SceneManager.GetActiveScene().name == "FrontScene", 600);
			if (SceneManager.GetActiveScene().name == "MissionResultScene")
			{
				var result = new GameObject("MissionResultScene");
				// Inactive until the core system exists, so the result control starts with its
				// dialog and cut-in in place.
				result.SetActive(false);
				result.AddComponent<OrderScene.MissionResultSceneControl>();
				MapScene2Objects.CreateCoreSystem();
				result.SetActive(true);
			}
			// Both the node and the scene must be back at town.
			return PlayerLoop.RunUntil(() => Node.currentNode.guid == "town" && SceneManager.GetActiveScene().name == "FrontScene", 600);
		}

		/// <summary>
		/// The map's end reaching the MissionResultScene (the node "result"), then back to town: M0001's reward paid
		/// there (resources 100/50, at difficulty 1 two herbs (i6000;2;), one more mission cleared), the map ended.
		/// </summary>
		public static void BackToTownWithM0001sReward()
		{
			GameData g = UserDataSet.Save.gameData;
			Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "MissionResultScene", 3000));
			Assert.Equal("result", Node.currentNode.guid);
			// Read before returning to town, so the reward is checked as a difference.
			int chaos = g.resource[0], law = g.resource[1], cleared = g.missionClear;
			int herbs = UserDataSet.Save.itemData.GetItem("i6000").number;
			Assert.True(BackToTown());

			// Two herbs are the reward at difficulty 1, so the difficulty is checked too.
			Assert.Equal(1, g.difficulty);
			Assert.Equal((chaos + 100, law + 50), (g.resource[0], g.resource[1]));
			Assert.Equal(herbs + 2, UserDataSet.Save.itemData.GetItem("i6000").number);
			Assert.Equal(cleared + 1, g.missionClear);
			Assert.Equal(UIMapState.end, UserDataSet.Save.mapData.mapstate);
		}

		[Fact]
		public void WinningTheMissionsEventBattleAtTheFortPaysItsRewardAndReturnsToTown()
		{
			MapScene2Objects map = MapScene2Objects.Open(() =>
			{
				UserDataSet.Save.itemData.GetItem("K01-01").number = 1;
				for (int i = 0; i < 3; i++) { FunctionDataSet.Instance.partyDataF.SetPartyData(i, UserDataSet.Save.divisions.player[i]); }
			});
			Assert.NotNull(map);

			// Each Move asserts that input returns before the next click.
			foreach (int town in new[] { 2, 4, 5 })		// the bridge (a box: 2 herbs), the gate (opened by the key), the camp
			{
				map.Move(town);
			}
			// the fort (its option "battle"): the mission node's out "battle", the mission's event battle; its win is the node's "win"
			Assert.True(map.ClickTown(9));
			Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "BattleScene", 3000));
			Assert.Equal("battle", Node.currentNode.guid);
			Assert.True(UserDataSet.Save.gameData.battleData.events);
			using (BattleScene battle = BattleScene.Open())
			{
				Assert.True(battle.Auto());
				Assert.True(battle.CloseResult());
				Assert.True(battle.RunUntil(() => SceneManager.GetActiveScene().name == "MissionResultScene", 3000));
			}
			BackToTownWithM0001sReward();
		}

		[Fact]
		public void WinningTheMissionOnTheMapGoesToItsResultWithTheReward()
		{
			MapScene2Objects map = MapScene2Objects.Open();
			Assert.NotNull(map);
			map.Control.OnWin();
			BackToTownWithM0001sReward();
			Assert.Equal(1, UserDataSet.Save.mapData.result);
		}

		[Fact]
		public void GivingUpTheMissionReturnsToTownWithoutAReward()
		{
			MapScene2Objects map = MapScene2Objects.Open();
			Assert.NotNull(map);
			GameData g = UserDataSet.Save.gameData;
			int chaos = g.resource[0], cleared = g.missionClear;

			map.Control.OnLoseFunction();
			Assert.True(BackToTown());

			Assert.Equal(2, UserDataSet.Save.mapData.result);
			Assert.Equal(chaos, g.resource[0]);
			Assert.Equal(cleared, g.missionClear);
		}

		/// <summary>
		/// The missions offered follow the story: none before the prologue has set the last main scenario; M0001 (shown by
		/// the system) always after it; M0002 (scenario s0300) only right after s0204 and while s0300 is not played.
		/// </summary>
		[Theory]
		[InlineData(null, false, new string[0])]
		[InlineData("s0006", false, new[] { "M0001" })]
		[InlineData("s0204", false, new[] { "M0001", "M0002" })]
		[InlineData("s0204", true, new[] { "M0001" })]
		public void TheMissionsOfferedFollowTheStory(string last, bool played, string[] offered)
		{
			NewGameAt(last);
			if (played)
			{
				GameDataSaveSet.Instance.advDataControlUser.SetSceneLog("S_s0300;saveTagControl;");
			}
			// Built straight from the save, without any scene.
			MissionJunction.MissionsList list = new MissionJunctionFunction().GetItemDataList();
			Assert.Equal(offered, list.Select(m => m.id).ToArray());
		}

		[Fact]
		public void TheMissionSceneListsTheOpenMissionsAndTakingOnePaysItsMoves()
		{
			NewGameAt("s0204");
			RootManager.GoToNode("Mission", "rootnode");
			Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "MissionScene", 30));
			MissionSceneObjects ms = MissionSceneObjects.Create();
			MapScene2Objects.CreateCoreSystem();
			ms.Root.SetActive(true);
			Assert.True(PlayerLoop.RunUntil(() => ms.Control.IsShow && CoreModalControl.Instance.ModalState == CoreModalControl.State.Standby, 600));

			Assert.Equal(new[] { "始まりの村", "東の砦" }, ms.Names());
			Assert.False(ms.Start.interactable);

			// M0002: its info; it costs 2 moves, the player has none: not taken, the player is told
			ms.Select(1);
			Assert.True(ms.Start.interactable);
			Assert.Equal("東の砦", SceneObjects.Get<CoreSystem.Expander.ValueControl>(ms.Info, "_name").text);
			Assert.Equal("K01-01", SceneObjects.Get<CoreSystem.Expander.ValueControl>(ms.Info, "_loseConditions").text);
			Assert.Equal(0, UserDataSet.Save.gameData.moved);
			ms.ClickStart();
			// The lack of moves is reported in a dialog; the mission node does not change.
			Assert.True(PlayerLoop.RunUntil(() => DialogControl.Instance.execQueue != null, 30));
			Assert.Equal("行動力が足りません。", DialogControl.Instance.execQueue.text);
			DialogControl.Instance.OnCancel(null);		// its button (done)
			Assert.True(PlayerLoop.RunUntil(() => !DialogControl.Instance.IsShow && CoreModalControl.Instance.ModalState == CoreModalControl.State.Standby, 60));
			Assert.Equal("mission", Node.currentNode.guid);
			Assert.Equal(0, UserDataSet.Save.gameData.moved);

			// with 3 moves it is taken: 2 paid, the mission's node and its map
			UserDataSet.Save.gameData.moved = 3;
			ms.ClickStart();
			Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "MapScene2", 600));
			Assert.Equal("m0002", Node.currentNode.guid);
			Assert.Equal(1, UserDataSet.Save.gameData.moved);
			Assert.Equal("M0002", UserDataSet.Save.gameData.missionData.uid);
			Assert.Equal("map01", UserDataSet.Save.mapData.headData.name);
		}
	}
}
