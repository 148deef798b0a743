using System.Linq;
using BattleSystem.Selnevex;
using CoreSystem;
using CoreSystem.RootManager;
using DataSet;
using FunctionSets;
using OrderScene;
using BattleSystem_DORREZO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;
using Proc = BattleSystem.Selnevex.BattleControl.BattleProc;

namespace GameTests
{
	/// <summary>
	/// The battle scene run by BattleControl (BattleView, BattleCalc, BattleExec as the scene holds them), its result and
	/// the screens after it.
	/// </summary>
	public class BattleScreensTests
	{
		readonly ITestOutputHelper _out;

		public BattleScreensTests(ITestOutputHelper output) { _out = output; }

		/// <summary>A new game whose party (formation page 0) holds the given divisions of the player's, and an enemy party.</summary>
		static UserDataSet NewBattle(int enemyParty, bool eventBattle, params int[] members)
		{
			TestEnvironment.NewGame();
			Random.InitState(7);
			UserDataSet save = UserDataSet.Save;
			for (int i = 0; i < members.Length; i++)
			{
				FunctionDataSet.Instance.partyDataF.SetPartyData(i, save.divisions.player[members[i]]);
			}
			FunctionSet.Instance.gameloop.SetEnemyData(enemyParty.ToString(), eventBattle);
			return save;
		}

		void Check(BattleScene battle, bool ok)
		{
			foreach (string e in battle.errors) { _out.WriteLine(e); }
			Assert.True(ok, "proc " + battle.ctrl.battleProc);
		}

		[Fact]
		public void ABattleRunsRoundsUntilTheEnemyFallsAndTheViewFollowsEachRound()
		{
			UserDataSet save = NewBattle(0, false, 0, 1, 2);
			using (BattleScene battle = BattleScene.Open())
			{
				Check(battle, battle.Auto());
				Check(battle, battle.RunUntil(() => battle.ctrl.battleProc == Proc.ラウンド終了判定));
				PartyData player = battle.calc.BTL_Player, enemy = battle.calc.BTL_Enemy;

				// after the first round: the bars show each side's HP, the turn order lists every unit that acted
				Check(battle, battle.RunUntil(() => battle.ctrl.battleProc == Proc.コマンド入力 || battle.ctrl.battleProc == Proc.戦闘結果));
				PlayerLoop.RunFrames(60);
				for (int i = 0; i < 3; i++)
				{
					var hp = battle.playerStatus[i].transform.Find("HP").GetComponent<GaugeControl>();
					Assert.Equal(player.division[i].hp.now, hp.value);
					Assert.Equal(player.division[i].hp.max, hp.max);
					var enemyHp = battle.enemyStatus[i].transform.Find("HP").GetComponent<GaugeControl>();
					Assert.Equal(enemy.division[i].hp.now, enemyHp.value);
				}
				Assert.Contains(enemy.division.Take(3), d => d.hp.now < d.hp.max);
				string order = battle.initiative.text.text;
				Assert.Contains("レオン", order);
				Assert.Contains("スライム", order);

				Check(battle, battle.RunUntil(() => battle.ctrl.battleProc == Proc.戦闘結果));
				Assert.True(enemy.DEATH);
				Assert.False(player.DEATH);
				Assert.Equal(-1, battle.ctrl.battleResult);
				Assert.Equal(-1, save.gameData.battleData.result);
				Assert.All(battle.enemySprites.Take(3), u => Assert.False(u.sprite.enabled));
			}
		}

		[Fact]
		public void CancellingACommandPastAFallenMemberGoesBackToTheLastOneWhoCanAct()
		{
			UserDataSet save = NewBattle(0, false, 0, 1, 2);
			save.divisions.player[1].hp.now = 0;       // セシル fell before the battle
			using (BattleScene battle = BattleScene.Open())
			{
				Check(battle, battle.RunUntil(() => battle.ctrl.isInputMenu && battle.ctrl.procWaitSwitch == 1));
				Assert.Equal(2, battle.ui.commandMode);
				Object.FindObjectsOfType<CardCommandControl>().First().OnClick();     // a card of レオン
				Check(battle, battle.RunUntil(() => battle.ctrl.currentCommander == 2 && battle.ctrl.isInputMenu));
				battle.ctrl.InputCancel();
				Assert.Equal(0, battle.ctrl.currentCommander);
				Assert.Equal(2, battle.ui.commandMode);
			}
		}

		[Fact]
		public void ABattleOfTheGoblinStartsAndEnds()
		{
			// ゴブリン (m0006) alone: the battle's start and its result take the talk of a living member of the party
			NewBattle(0, false, 10);
			using (BattleScene battle = BattleScene.Open())
			{
				Check(battle, battle.Auto());
				Check(battle, battle.RunUntil(() => battle.ctrl.battleProc == Proc.戦闘結果));
				Assert.True(battle.calc.BTL_Enemy.DEATH);
				Assert.Equal(-1, battle.ctrl.battleResult);
			}
		}

		static string Node { get { return GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid; } }

		static bool RunToScene(string scene)
		{
			return PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == scene, 600);
		}

		/// <summary>The mission M0001 ordered, then its event battle node entered: BattleScene with the mission's enemy party.</summary>
		static UserDataSet EventBattle(params int[] members)
		{
			TestEnvironment.NewGame();
			Random.InitState(7);
			UserDataSet save = UserDataSet.Save;
			for (int i = 0; i < members.Length; i++)
			{
				FunctionDataSet.Instance.partyDataF.SetPartyData(i, save.divisions.player[members[i]]);
			}
			new MissionJunction().SetMission("M0001");
			RootManager.GoToNode("Battle", "rootnode");
			Assert.True(RunToScene("BattleScene"));
			return save;
		}

		[Fact]
		public void TheWonBattlesResultAddsItsRewardsRaisesLevelsAndTheMissionResultReturnsToTheNode()
		{
			UserDataSet save = EventBattle(0, 1, 2);
			UnitData leon = save.divisions.player[0].units[0];
			int herbs = save.itemData.GetItem("i6000").number;
			int herbsAfterBattle;
			using (BattleScene battle = BattleScene.Open())
			{
				Assert.True(save.gameData.battleData.events);
				Assert.Equal("E0001", save.partys.enemy[0].EnemyPartyData.id);
				Check(battle, battle.Auto());
				Check(battle, battle.RunUntil(() => battle.result.isShow));

				// experience, gold and ether of the three slimes (drop rows m1001) for each survivor; the levels rise
				Assert.Equal(90, save.gameData.resource[0]);
				Assert.Equal(30, save.gameData.resource[1]);
				Assert.True(leon.levelData.exp > 0);
				Assert.True(leon.levelData.level > 1);
				int dropped = battle.calc.BTL_Player.work.com.drop.Where(d => d.id == "i6000").Sum(d => d.number);
				herbsAfterBattle = save.itemData.GetItem("i6000").number;
				Assert.Equal(herbs + dropped, herbsAfterBattle);

				// the window closes and the event battle goes to the node's "win" out
				Check(battle, battle.CloseResult());
				Check(battle, battle.RunUntil(() => Node == "result" && SceneManager.GetActiveScene().name == "MissionResultScene", 3000));
			}

			// the mission result scene ends the mission: its clear count, its rewards, then the node's "next" out
			StartScene.CreateSceneCoreSystem();
			new GameObject("MissionResult").AddComponent<MissionResultSceneControl>();
			Assert.True(PlayerLoop.RunUntil(() => Node == "town", 300));
			Assert.Equal(1, save.gameData.missionClear);
			Assert.Equal(190, save.gameData.resource[0]);
			Assert.Equal(herbsAfterBattle + 2, save.itemData.GetItem("i6000").number);
		}

		[Fact]
		public void ALostBattleGivesNothingAndGoesToTheLoseNode()
		{
			UserDataSet save = EventBattle(0);
			DivisionData leon = save.divisions.player[0];
			leon.hp.now = 1;
			using (BattleScene battle = BattleScene.Open())
			{
				Check(battle, battle.Auto());
				Check(battle, battle.RunUntil(() => Node == "town", 30000));
				Assert.True(leon.DEATH);
				Assert.Equal(1, battle.ctrl.battleResult);
				Assert.False(battle.result.isShow);
			}
			Assert.Equal(0, save.gameData.resource[0]);
			Assert.Equal(0, save.divisions.player[0].units[0].levelData.exp);
			Assert.Equal(0, save.gameData.missionClear);
		}

		[Fact]
		public void AnEscapeEndsTheBattleWithoutRewardsAndReturnsToTheMap()
		{
			UserDataSet save = NewBattle(0, false, 0, 1, 2);
			bool dialog = OptionSaveSet.Save.defaultOption.optionDialog;
			OptionSaveSet.Save.defaultOption.optionDialog = false;     // the player's option: no confirmation
			try
			{
				using (BattleScene battle = BattleScene.Open())
				{
					Check(battle, battle.RunUntil(() => battle.ctrl.isInputMenu && battle.ctrl.procWaitSwitch == 1));
					battle.ui.Escape(null);
					Check(battle, battle.RunUntil(() => SceneManager.GetActiveScene().name == "MapScene2", 3000));
					Assert.Equal(2, battle.ctrl.battleResult);
					Assert.All(battle.calc.BTL_Enemy.division.Take(3), d => Assert.Equal(d.hp.max, d.hp.now));
				}
			}
			finally { OptionSaveSet.Save.defaultOption.optionDialog = dialog; }
			Assert.Equal(0, save.gameData.resource[0]);
			Assert.Equal(0, save.divisions.player[0].units[0].levelData.exp);
		}

		/// <summary>The final result's view runs a cue sequence whose end callback queues the next one and starts it: the next one runs to its end too.</summary>
		[Fact]
		public void ACueSequenceStartedWhenTheLastOneEndsRunsToo()
		{
			TestEnvironment.Fresh();
			var view = new GameObject("FinalResultView").AddComponent<FinalResultView>();
			bool chained = false;
			view.AddCue("wait 0.1");
			view.ExecCue(() =>
			{
				view.AddCue("wait 0.1");
				view.ExecCue(() => chained = true);
			});
			Assert.True(PlayerLoop.RunUntil(() => chained, 120));
		}

		[Theory]
		[InlineData(0, 1, "MapScene", "battle")]              // no result yet: back to the map scene
		[InlineData(1, 0, "MissionClearScene", "battle")]     // a mission map ended: the mission clear scene
		[InlineData(1, 1, "MissionResultScene", "result")]   // an event map won: the node's "win"
		[InlineData(2, 1, "FrontScene", "town")]              // an event map lost: the node's "lose"
		public void TheFinalResultGoesOnByTheMapsResult(int result, int mode, string scene, string node)
		{
			EventBattle(0);
			SceneManager.LoadScene("FinalResultScene");
			PlayerLoop.RunFrames(1);
			UserDataSet.Save.mapData.result = result;
			UserDataSet.Save.mapData.headData.mode = mode;
			StartScene.CreateSceneCoreSystem();
			new GameObject("FinalResult").AddComponent<FinalResultControl>();
			Assert.True(RunToScene(scene));
			Assert.Equal(node, Node);
		}
	}
}