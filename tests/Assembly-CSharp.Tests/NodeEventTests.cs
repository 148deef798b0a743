/*
 * Drives node jumps in the "chapter1" graph through RootManager and checks what the nodes' events
 * leave in the save data. NewChapter resets a new game to chapter 1 at progress 0, with the load
 * flag and recollection mode off. Enter jumps to a node and End finishes the current one, each
 * running five frames so the pre or post events can complete. Slot reads an auto-save slot so a
 * test can tell whether a node wrote it. Each test sets state, moves through nodes, then compares
 * unit, party, item, progress and slot values.
 */
using System.Linq;
using CoreSystem;
using CoreSystem.RootManager;
using DataSet;
using FunctionSets;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// DefaultNodeEventClass as RootManager calls it: the NCalc pre/post events of the nodes of "chapter1"
	/// (nodedatas) and OnNodePostEvent when a scenario node ends.
	/// </summary>
	public class NodeEventTests
	{
		static UserDataSet U { get { return UserDataSet.Save; } }
		static FunctionDataSet F { get { return FunctionDataSet.Instance; } }
		static RootManagerSaveSet Saves { get { return GameDataSaveSet.Instance.rootManagerSaveSet; } }

		/// <summary>
		/// Both flags are cleared because, as the recollection test shows, a true load flag
		/// suppresses the auto-save and recollection mode suppresses the scenario's unit events.
		/// </summary>
		static void NewChapter()
		{
			TestEnvironment.NewGame();
			GameDatas.isLoaded = false;
			GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = false;
			U.gameData.chapter = 1;
			U.gameData.progress = 0;
		}

		/// <summary>Enters the node as a jump does.</summary>
		static void Enter(string name)
		{
			RootManager.GoToNode(name, "chapter1");
			PlayerLoop.RunFrames(5);
			Assert.Equal(name, Saves.NodeName);
		}

		/// <summary>Ends the node as its scene does at its end.</summary>
		static void End()
		{
			RootManager.GoNode();
			PlayerLoop.RunFrames(5);
		}

		/// <summary>
		/// Returns null when the slot holds nothing. Tests null a slot first, so a non-null result
		/// later proves the node saved into it.
		/// </summary>
		static UserSavedataAttach Slot(int no)
		{
			GameDatas.SaveLoadAttach at = GameDatas.Instance.savedataList[no];
			return at == null ? null : (UserSavedataAttach)at.datas;
		}

		[Fact]
		public void ScenarioNodeSetsProgressAutoSavesAndItsEndAddsItsUnits()
		{
			NewChapter();
			// Clearing slot 101 means the name check below can pass only if the pre event's
			// ActAutoSave wrote the slot.
			GameDatas.Instance.savedataList[101] = null;

			// pre event "SetProgress(1);ActAutoSave()"
			Enter("s0002");
			// The pre event's SetProgress(1) is expected to leave progress at 10, not 1.
			Assert.Equal(10, U.gameData.progress);
			Assert.Equal("１章 入学編 ", Slot(101).name);

			// EndAdv("s0002"): the hero (x) and a join
			End();
			foreach (string id in new[] { "c1000", "c1002" })
			{
				UnitData ud = U.unitData.GetPlayerDic(id);
				Assert.Equal((1, 0), (ud.release, ud.standby));
			}
			Assert.True(U.heroineData.Find(h => h.advId == "a").joinedAdv);
			Assert.Equal(0, U.unitData.GetPlayerDic("c1001").release);
		}

		[Theory]
		[InlineData(true, 6)]
		[InlineData(false, 2)]
		public void MissionClearNodeAddsProgressForAMissionWithItsComment(bool mission, int progress)
		{
			NewChapter();
			// Slot 109 is cleared so the "Quest Clear" name can only come from MissionAutoSave.
			GameDatas.Instance.savedataList[109] = null;
			if (mission)
			{
				new MissionJunction().SetMission("M0001");
			}
			else
			{
				// With no mission data the MissionClear node adds nothing. Progress is then 0 + 2
				// = 2 from s0301 alone, against 0 + 4 + 2 = 6 with M0001 set.
				U.gameData.missionData = null;
			}

			// pre "MissionAutoSave()", no scene: the node ends at once (+4), then s0301's pre "PlusProgress(2)"
			RootManager.GoToNode("MissionClear", "chapter1");
			PlayerLoop.RunFrames(5);
			Assert.Equal("s0301", Saves.NodeName);
			Assert.Equal(progress, U.gameData.progress);
			Assert.Equal("Quest Clear", Slot(109).name);
		}

		[Fact]
		public void AUnitJoinsAtTheHerosLevelAndLeavesThePartyWithItsCrests()
		{
			NewChapter();
			// Setting the hero to level 5 lets the join's Lvset be checked: Albert is expected at
			// level 5 too.
			F.unitDataF.SetLevelPlayer("c1000", 5);
			UnitData albert = U.unitData.GetPlayerDic("c1011");
			DivisionData division = U.divisions.player[11];

			// EndAdv("s0301"): Lvset, party slot 5, AddSlgUnit("j")
			Enter("s0301");
			End();
			Assert.Equal((5, 1, 0), (albert.LEVEL, albert.release, albert.standby));
			Assert.Equal(11, U.partys.GetDivs(0)[5]);

			F.itemDataF.AddNumberDE("g0001", 1);
			F.divisionDataF.SetUnit(division, 0, 1, U.unitData.GetSoushinDic("g0001"));
			// EndAdv("s0113"): RemoveUnit(11), RemoveSlgUnit("j")
			Assert.Equal("s0113", Saves.NodeName);
			// The End above has moved the graph on to s0113, so this End runs its EndAdv, which
			// removes unit 11 and clears slot 5.
			End();
			Assert.Equal(-1, U.partys.GetDivs(0)[5]);
			Assert.Equal((-1, 2), (division.legion, albert.release));
			Assert.Null(division.units[1]);
		}

		[Theory]
		[InlineData(0, true)]
		[InlineData(1, false)]
		public void AnItemWithoutAScenarioIsGivenOutsideAdvMode(int gameMode, bool given)
		{
			NewChapter();
			U.gameData.gameMode = gameMode;
			// Progress starts at 10 so Exit(1) can be seen to drop it to 9 in both game modes.
			U.gameData.progress = 10;

			// EndAdv("zp0101h"): Getitemnotadv("p7029"); post event "Exit(1)"
			Enter("zp0101h");
			End();
			Assert.Equal(given, U.itemData.GetItemUDS("p7029").open);
			Assert.Equal(9, U.gameData.progress);
		}

		[Fact]
		public void NoAutoSaveRightAfterALoadAndNoScenarioEventsInRecollection()
		{
			NewChapter();
			GameDatas.Instance.savedataList[101] = null;
			GameDatas.isLoaded = true;
			GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = true;
			try
			{
				Enter("s0002");
				// The load flag set above blocks the auto-save, and the node's end resets the flag
				// to false.
				Assert.Null(Slot(101));
				End();
				Assert.Equal(0, U.unitData.GetPlayerDic("c1000").release);
				Assert.False(GameDatas.isLoaded);
			}
			finally
			{
				GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = false;
			}
		}

		[Fact]
		public void AnAutoSaveLoadsBackThePlayersData()
		{
			NewChapter();
			PartyData pd = U.partys.player;
			F.partyDataF.SetPartyData(pd, 0, U.divisions.player[0]);
			F.unitDataF.SetLevelPlayer("c1000", 7);
			F.itemDataF.AddNumber("i6000", 5);
			F.itemDataF.AddNumberDE("e0001", 1);
			F.divisionDataF.SetUnit(U.divisions.player[0], 0, 5, U.unitData.GetEquipDic("e0001"));
			int skills = U.unitData.player[0].skills.skills.skill.Count;
			Enter("s0002");

			// A fresh new game wipes the data set above. Level 1 here shows the later values can
			// only come from the load.
			TestEnvironment.NewGame();
			Assert.Equal(1, U.unitData.player[0].LEVEL);
			try
			{
				// Reads back the auto-save that entering s0002 wrote into slot 101.
				GameDatas.Instance.LoadProcess(101);
				PlayerLoop.RunFrames(5);
			}
			finally
			{
				// the loaded node has not ended yet
				GameDatas.isLoaded = false;
			}

			UnitData leon = U.unitData.player[0];
			Assert.Equal("s0002", Saves.NodeName);
			Assert.Equal((7, 10, 5), (leon.LEVEL, U.gameData.progress, U.itemData.GetItem("i6000").number));
			// Division 0 sits in the party's first slot and the second slot is empty, shown as -1.
			Assert.Equal(new[] { 0, -1 }, U.partys.GetDivs(0).Take(2));
			Assert.Equal("e0001", U.divisions.player[0].units[5].id);
			Assert.Equal(skills, leon.skills.skills.skill.Count);
		}
	}
}
