using System.Linq;
using BattleSystem.Selnevex;
using CoreSystem;
using CoreSystem.RootManager;
using DataSet;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;
using Proc = BattleSystem.Selnevex.BattleControl.BattleProc;

namespace GameTests
{
	/// <summary>
	/// The battle scene run by BattleControl (BattleView, BattleCalc, BattleExec as the scene holds them), its result and
	/// the screens after it (issue 7).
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
				Assert.True(enemy.division.Take(3).Any(d => d.hp.now < d.hp.max));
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
	}
}
