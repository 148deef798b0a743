using System.Collections.Generic;
using System.Linq;
using BattleSystem.Selnevex;
using DataSet;
using FunctionDataSets;
using UnityEngine;
using Xunit;
using Initiative = FunctionDataSets.BattleCalcFunction.BTLInitiative;

namespace GameTests
{
	/// <summary>
	/// One battle's rules as BattleControl calls them in a round: BattleCalc sets the two sides up, BattleCalcFunction
	/// computes the initiative, the attacks and the skills, on units and skills from the shipped tables.
	/// </summary>
	public class BattleRulesTests
	{
		static BattleCalcFunction Rules { get { return FunctionDataSet.Instance.battleCalcF; } }

		/// <summary>
		/// The battle calculator of the battle scene with the player's party (the given divisions) against an enemy party,
		/// after the battle-start skills (BattleExec.InitBattleUnit's part).
		/// </summary>
		static BattleCalc Battle(int enemyParty, params int[] members)
		{
			TestEnvironment.NewGame();
			UserDataSet save = UserDataSet.Save;
			for (int i = 0; i < members.Length; i++)
			{
				FunctionDataSet.Instance.partyDataF.SetPartyData(i, save.divisions.player[members[i]]);
			}
			FunctionSet.Instance.gameloop.SetEnemyData(enemyParty.ToString());
			var calc = new GameObject("BattleCalc").AddComponent<BattleCalc>();
			calc.InitBattleParty();
			FunctionDataSet.Instance.partyDataF.ActiveSkillBattleStart(calc.BTL_Player, calc.BTL_Enemy);
			calc.ExecCalcBattleInitSkillCalcAll();
			return calc;
		}

		/// <summary>
		/// A round's commands and its pre-round skills as BattleControl runs them: every living unit uses the given active
		/// skill on the first living unit of the other side; then the initiative list.
		/// </summary>
		static List<Initiative> Round(BattleCalc calc, string skill = "AS001", int seed = 1, int playerTarget = -1)
		{
			calc.InitInputData();
			ActiveSkillData asd = UserDataSet.Save.activeSkill.skills.First(a => a.datas.id == skill);
			for (int n = 0; n < 5; n++)
			{
				calc.playerInputSkills[n] = calc.enemyInputSkills[n] = asd;
				calc.playerInputSkillsLevel[n] = calc.enemyInputSkillsLevel[n] = 1;
				calc.p2eTargetList[n] = calc.BTL_Enemy.division.FindIndex(d => d != null && !d.DEATH);
				calc.e2pTargetList[n] = playerTarget > -1 ? playerTarget : calc.BTL_Player.division.FindIndex(d => d != null && !d.DEATH);
			}
			foreach (PartyData pd in calc.battleParty) { Rules.ClearBattleSkillWorkS(pd); }
			FunctionDataSet.Instance.calcStatusF.RefreshStatusBattle(calc.battleParty.ToArray());
			foreach (PartyData pd in calc.battleParty) { Rules.ClearBattlePre(pd); }
			Rules.ExecCalcBattlePreSkill(calc.BTL_Player, calc.BTL_Enemy);
			Rules.ExecCalcBattlePreSkill(calc.BTL_Enemy, calc.BTL_Player);
			Random.InitState(seed);
			calc.CreateInitiative();
			return Rules.initiativeData;
		}

		/// <summary>A condition a skill effect leaves on a unit (what BTLSetEffect does when an effect lands).</summary>
		static SkillConfig.SkillBase Condition(DivisionData dd, string id, int power, int value = 0)
		{
			var sd = new SkillData { id = id, power = power, value = value };
			SkillConfig.SkillBase skill = FunctionDataSet.Instance.calcStatusF.SetSkillData(dd.units[0], sd, 1, dd.dominion, -1, -1);
			skill.SetCountProc();
			return skill;
		}

		static int Value(List<Initiative> list, DivisionData dd) { return list.Single(i => i.atk == dd).val; }

		[Theory]
		[InlineData(500, 500)]      // half speed
		[InlineData(1000, 10)]      // capped: 99% slower, not stopped
		public void InitiativeOrdersBothSidesBySpeedAndTheSlowPenaltyStopsAt99Percent(int slow, int keptPerMille)
		{
			BattleCalc calc = Battle(0, 0, 1, 2);
			List<Initiative> order = Round(calc);
			Assert.Equal(6, order.Count);
			Assert.Equal(order.OrderByDescending(i => i.val).Select(i => i.val), order.Select(i => i.val));
			Assert.Equal(new[] { 0, 1, 2, 5, 6, 7 }, order.Select(i => i.index).OrderBy(i => i));
			DivisionData slime = calc.BTL_Enemy.division[0];
			int speed = Value(order, slime);

			Condition(slime, "SE019", slow);
			order = Round(calc);
			Assert.Equal((int)System.Math.Round(speed * keptPerMille / 1000.0, System.MidpointRounding.AwayFromZero), Value(order, slime));
			Assert.Equal(order.OrderByDescending(i => i.val).Select(i => i.val), order.Select(i => i.val));
		}

		/// <summary>The slimes attack セシル (ブロック付与) over many rounds: what each attack turned out to be.</summary>
		static List<(int atk, BattleSkillWork.BTLDefData def)> SlimeAttacks(bool unlucky)
		{
			var results = new List<(int, BattleSkillWork.BTLDefData)>();
			for (int seed = 1; seed <= 40; seed++)
			{
				BattleCalc calc = Battle(0, 0, 1, 2);
				if (unlucky) { foreach (DivisionData slime in calc.BTL_Enemy.division.Take(3)) { Condition(slime, "SE007", 1000); } }
				foreach (Initiative ini in Round(calc, playerTarget: 1).Where(i => i.index >= 5).ToList())
				{
					Random.InitState(seed * 10 + ini.index);
					Rules.BTLNegateInit(calc.BTL_Player, calc.BTL_Enemy);
					Rules.BTLSetEffectAll(ini);
					results.Add((ini.index, ini.atk.units[0].work.com.defDataList[0].defData[0]));
				}
			}
			return results;
		}

		[Fact]
		public void AnAttackHitsAndCriticalsAndBlocksScaleItsDamageAndAnUnluckyAttackerMisses()
		{
			foreach (var slime in SlimeAttacks(false).GroupBy(r => r.atk))
			{
				Assert.All(slime, r => Assert.True(r.def.hit));
				var plain = slime.Where(r => !r.def.critical && !r.def.block).Select(r => r.def.damageHP[0]).ToList();
				int base_ = plain.Min();
				Assert.True(plain.Max() - base_ <= 9, "a plain hit adds 0..9 to the damage");
				foreach (var r in slime.Where(r => r.def.block)) { Assert.InRange(r.def.damageHP[0], base_ / 2, base_ / 2 + 10); }
				foreach (var r in slime.Where(r => r.def.critical)) { Assert.InRange(r.def.damageHP[0], base_ * 5 / 2, base_ * 5 / 2 + 12); }
				Assert.DoesNotContain(slime, r => r.def.critical && r.def.block);
			}
			var all = SlimeAttacks(false);
			Assert.Contains(all, r => r.def.block);
			Assert.Contains(all, r => r.def.critical);

			// 運 (SE007): a quarter of the attacks miss, and a miss does no damage
			var unlucky = SlimeAttacks(true);
			Assert.Contains(unlucky, r => !r.def.hit);
			Assert.All(unlucky.Where(r => !r.def.hit), r => Assert.Equal(0, r.def.damageHP[0]));
		}

		[Fact]
		public void AStunCountsDownItsRoundsAndEndsAndDeathClearsTheConditions()
		{
			BattleCalc calc = Battle(0, 0, 1, 2);
			DivisionData slime = calc.BTL_Enemy.division[0];
			SkillConfig.SkillBase stun = Condition(slime, "SE021", 2);
			Assert.Equal(2, stun.count);

			// stunned, it takes no turn; each round's end takes one off; then it acts again
			for (int round = 2; round > 0; round--)
			{
				Assert.True(slime.INABILITY);
				Assert.DoesNotContain(Round(calc), i => i.atk == slime);
				foreach (PartyData pd in calc.battleParty) { Rules.BattleSkillTurnEnd(pd); }
			}
			Assert.False(slime.INABILITY);
			Assert.Contains(Round(calc), i => i.atk == slime);

			// felled: the kill and the death are counted and its conditions go (its ether stays)
			DivisionData leon = calc.BTL_Player.division[0];
			Condition(slime, "SE021", 3);
			Rules.DeathUnitProc(slime, leon);
			Assert.True(slime.DEATH);
			Assert.False(slime.INABILITY);
			Assert.True(slime.units[0].skills.skills.CheckSkillId("SC062"));
			Assert.Equal(1, leon.units[0].ranking.kill);
			Assert.Equal(1, slime.units[0].ranking.dead);
			Assert.DoesNotContain(Round(calc), i => i.atk == slime);
		}

		[Fact]
		public void TheRewardsFollowTheDropTableAndTheDifficultyAndAnEnemyWithoutARowGivesNothing()
		{
			BattleCalc calc = Battle(0, 0, 1, 2);     // three slimes, drop row m1001: exp 50, gold 30, resources 10/5
			PartyData player = calc.BTL_Player;
			Rules.CheckDropItem(player, calc.BTL_Enemy);
			Rules.CalcBTLExp(player, calc.BTL_Enemy);
			Rules.CalcBTLGold(player, calc.BTL_Enemy);
			Rules.CalcBTLResource(player, calc.BTL_Enemy);
			Assert.Equal(90, player.work.addGold);
			Assert.Equal(30, player.work.addResource[0]);
			// enemy level 2 against level 1: +5%
			Assert.Equal(new[] { 157, 157, 157 }, player.work.addExp.Take(3));
			Assert.All(player.work.com.drop, d => Assert.Contains(d.id, new[] { "i6000", "i6001" }));

			// the passive AG002 of a member (an opening skill, computed at the battle's start) adds its power to the gold
			Condition(player.division[0], "AG002", 500);
			Rules.ExecCalcBattleInitSkillCalcAll(player);
			Rules.CalcBTLGold(player, calc.BTL_Enemy);
			Assert.Equal(135, player.work.addGold);

			// a harder difficulty pays half as much again; a dead member earns no experience
			calc = Battle(0, 0, 1, 2);
			player = calc.BTL_Player;
			UserDataSet.Save.gameData.difficulty = 3;
			player.division[2].hp.now = 0;
			Rules.CheckDropItem(player, calc.BTL_Enemy);
			Rules.CalcBTLExp(player, calc.BTL_Enemy);
			Rules.CalcBTLGold(player, calc.BTL_Enemy);
			Assert.Equal(135, player.work.addGold);
			Assert.Equal(new[] { 235, 235, 0 }, player.work.addExp.Take(3));

			// the dragon has no drop row: nothing at all
			calc = Battle(3, 0, 1, 2);
			Rules.CheckDropItem(calc.BTL_Player, calc.BTL_Enemy);
			Rules.CalcBTLExp(calc.BTL_Player, calc.BTL_Enemy);
			Rules.CalcBTLGold(calc.BTL_Player, calc.BTL_Enemy);
			Assert.Empty(calc.BTL_Player.work.com.drop);
			Assert.Equal(0, calc.BTL_Player.work.addGold);
			Assert.All(calc.BTL_Player.work.addExp, e => Assert.Equal(0, e));
		}

		/// <summary>
		/// The dragon uses AS902 (プレスターン: SE001 on the whole party) in a round of each seed, its effects set as
		/// BattleControl sets them: how many times SE001 landed on セシル, who may hold the given passive (an ability of hers).
		/// </summary>
		static int PressTurnsOnCecil(string resistance = null)
		{
			int landed = 0;
			for (int seed = 1; seed <= 10; seed++)
			{
				BattleCalc calc = Battle(3, 0, 1, 2);
				DivisionData cecil = calc.BTL_Player.division[1];
				if (resistance != null)
				{
					List<SkillData> ability = cecil.units[0].unitDatas.ability;
					int slot = ability.FindIndex(a => string.IsNullOrEmpty(a.id));
					SkillData kept = ability[slot];
					ability[slot] = new SkillData { id = resistance, power = 9999 };
					try { calc.ExecCalcBattleInitSkillCalcAll(); }
					finally { ability[slot] = kept; }
				}
				Initiative dragon = Round(calc, "AS902", seed).Single(i => i.index == 5);
				Random.InitState(seed);
				Rules.BTLNegateInit(calc.BTL_Player, calc.BTL_Enemy);
				Rules.BTLSetEffectAll(dragon);
				if (cecil.units[0].skills.skills.CheckSkillId("SE001")) { landed++; }
			}
			return landed;
		}

		[Fact]
		public void ASkillsConditionLandsThroughItsEffectsAndAResistanceHoldsItOff()
		{
			Assert.InRange(PressTurnsOnCecil(), 1, 10);
			// 燃焼耐性 (AD001) raises her resistance to SE001 past the dragon's chance
			Assert.Equal(0, PressTurnsOnCecil("AD001"));
		}

		/// <summary>レオン's ファイア (AS201) on the first slime, its effects set as BattleControl sets them.</summary>
		[Fact]
		public void FireDealsFireDamage()
		{
			BattleCalc calc = Battle(0, 0, 1, 2);
			Initiative leon = Round(calc, "AS201").Single(i => i.index == 0);
			Rules.BTLNegateInit(calc.BTL_Player, calc.BTL_Enemy);
			Rules.BTLSetEffectAll(leon);
			BattleSkillWork.BTLDefData slime = leon.atk.units[0].work.com.defDataList[0].defData[0];
			Assert.True(slime.hit);
			Assert.True(slime.damageHP[0] > 0);
			Assert.Equal("火", DataSetDef.STR_ATTRIBUTE[slime.attri]);
		}

		/// <summary>レオン's normal attack (AS001, no attribute of its own) with a 無属性 affinity of his own (his skills' part, not his items'): the attack's attribute value is his.</summary>
		[Fact]
		public void ANormalAttackCarriesTheAttackersOwnAffinity()
		{
			BattleCalc calc = Battle(0, 0, 1, 2);
			Initiative leon = Round(calc).Single(i => i.index == 0);
			leon.atk.units[0].work.attribute1[6] = 200;
			Rules.BTLNegateInit(calc.BTL_Player, calc.BTL_Enemy);
			Rules.BTLSetEffectAll(leon);
			BattleSkillWork.BTLDefData slime = leon.atk.units[0].work.com.defDataList[0].defData[0];
			Assert.Equal(6, slime.attri);
			Assert.Equal(200, (int)(double)slime.attriAtkVal);
		}

		/// <summary>A slime with 反撃付与 (SC030) strikes back when レオン's attack hits it: the counter, a normal attack with no skill of its own, does damage.</summary>
		[Fact]
		public void AUnitWithCounterStrikesBackWhenItIsHit()
		{
			BattleCalc calc = Battle(0, 0, 1, 2);
			Condition(calc.BTL_Enemy.division[0], "SC030", 300, 5);
			Initiative leon = Round(calc).Single(i => i.index == 0);
			Rules.BTLNegateInit(calc.BTL_Player, calc.BTL_Enemy);
			Rules.BTLSetEffectAll(leon);
			BattleSkillWork.BTLDefData slime = leon.atk.units[0].work.com.defDataList[0].defData[0];
			Assert.True(slime.hit);
			Assert.True(slime.damageCounter[0] > 0);
		}

		[Theory]
		[InlineData(0, 250, 350)]    // slimes (level 2) against level 1: 10%
		[InlineData(1, 0, 0)]        // the orcs' party starts a quest: no escape
		[InlineData(3, 0, 0)]        // a dragon of more than twice the level: no escape
		public void AnEscapeSucceedsByTheLevelsAndNeverFromAQuestParty(int enemyParty, int min, int max)
		{
			BattleCalc calc = Battle(enemyParty, 0, 1, 2);
			Random.InitState(11);
			int escaped = Enumerable.Range(0, 3000).Count(_ => Rules.CheckEscape(calc.BTL_Player, calc.BTL_Enemy));
			Assert.InRange(escaped, min, max);
		}
	}
}
