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
	public class MissionTests
	{
		/// <summary>A new game whose story has reached the given last main scenario (none played before it is logged).</summary>
		public static void NewGameAt(string last)
		{
			TestEnvironment.NewGame();
			GameDataSaveSet.Instance.advDataControlUser.ClearSceneLog();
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
			PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "MissionResultScene" || SceneManager.GetActiveScene().name == "FrontScene", 600);
			if (SceneManager.GetActiveScene().name == "MissionResultScene")
			{
				var result = new GameObject("MissionResultScene");
				result.SetActive(false);
				result.AddComponent<OrderScene.MissionResultSceneControl>();
				MapScene2Objects.CreateCoreSystem();
				result.SetActive(true);
			}
			return PlayerLoop.RunUntil(() => Node.currentNode.guid == "town" && SceneManager.GetActiveScene().name == "FrontScene", 600);
		}

		[Fact]
		public void PlayingTheMissionToItsGoalPaysItsRewardAndReturnsToTown()
		{
			MapScene2Objects map = MapScene2Objects.Open(() => UserDataSet.Save.itemData.GetItem("K01-01").number = 1);
			Assert.NotNull(map);
			GameData g = UserDataSet.Save.gameData;
			int chaos = g.resource[0], law = g.resource[1], cleared = g.missionClear;
			int herbs = UserDataSet.Save.itemData.GetItem("i6000").number;

			foreach (int town in new[] { 2, 4, 5 })		// the bridge (a box: 2 herbs), the gate (opened by the key), the camp
			{
				map.Move(town);
			}
			Assert.True(map.ClickTown(7));				// the castle: the mission's goal
			Assert.True(BackToTown());

			// M0001's reward: resources 100/50, at difficulty 1 two herbs (i6000;2;), one more mission cleared
			Assert.Equal(1, g.difficulty);
			Assert.Equal((chaos + 100, law + 50), (g.resource[0], g.resource[1]));
			Assert.Equal(herbs + 2 + 2, UserDataSet.Save.itemData.GetItem("i6000").number);
			Assert.Equal(cleared + 1, g.missionClear);
			Assert.Equal(UIMapState.end, UserDataSet.Save.mapData.mapstate);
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
			MissionJunction.MissionsList list = new MissionJunctionFunction().GetItemDataList();
			Assert.Equal(offered, list.Select(m => m.id).ToArray());
		}
	}
}
