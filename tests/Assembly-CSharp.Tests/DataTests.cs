/*
 * Tests the game's data layer by running it through the function sets: the CSV tables and their
 * row pre-processors at start, party formation, equipping and items, recovery and levelling,
 * divisions, domestic investment and hiring. Every test except the start, pre-processor and gauge
 * tests begins with TestEnvironment.NewGame, so the shared singletons UserDataSet.Save and
 * FunctionDataSet.Instance hold a fresh save before anything acts on them. The helpers U and F
 * read those singletons on each access. Expected numbers are traced from the shipped table rows,
 * and several are worked out in the comments beside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataSet;
using FunctionSets;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// The game's tables and the player's data, run through the function sets as the game calls them.
	/// </summary>
	public class DataTests
	{
		/// <summary>
		/// Properties rather than cached fields, so each access sees the save installed by the
		/// latest Start or NewGame.
		/// </summary>
		static UserDataSet U { get { return UserDataSet.Save; } }
		static FunctionDataSet F { get { return FunctionDataSet.Instance; } }

		/// <summary>
		/// Slot contents of party 0, the player's (enemy tests read GetDivs(1)), as division
		/// indices with -1 for an empty slot. For example, after divisions 0 and 2 fill slots 0 and
		/// 1, Party(3) gives {0, 2, -1}.
		/// </summary>
		static int[] Party(int n) { return U.partys.GetDivs(0).Take(n).ToArray(); }
		/// <summary>
		/// Lists a division's unit places as ids, with "-" for an empty place, so a whole layout
		/// can be compared in one assertion. Place 0 is the leader, and the crest and weapon below
		/// go into places 1 and 5.
		/// </summary>
		static string[] Units(DivisionData d) { return d.units.Select(u => u == null ? "-" : u.id).ToArray(); }

		// ---- 1. tables at start ----

		[Fact]
		public void StartReadsTheTablesAndThePreProcessorsRefuseABadRow()
		{
			// Keeps only the condition text (the callback's first argument), which is what the
			// error and skip check below searches.
			var log = new List<string>();
			Application.LogCallback keep = (c, s, t) => log.Add(c);
			// With the set cleared, the Find below can only succeed if Start fills the unit table
			// again in this run.
			UserDataSet.unitDataSet = null;
			// Subscribed before Start so the load's messages are caught. The finally block
			// unsubscribes even if Start throws, so the handler never outlives the test.
			Application.logMessageReceived += keep;
			try
			{
				Assert.True(TestEnvironment.Start());
			}
			finally
			{
				Application.logMessageReceived -= keep;
			}

			UnitDataSet leon = UserDataSet.unitDataSet.Find(a => a.id == "c1000");
			// Leon's row: type, base pow 100, base hp 500 and his second active skill. Later
			// status and level tests build on these numbers.
			Assert.Equal(("キャラクター", 100, 500, "AS201"), (leon.type, leon.basic.pow, leon.basic.hp, leon.active[1].id));
			// Same checks reference identity: the save's item table is the loader's own instance,
			// not a copy of it.
			Assert.Same(UserDataSet.itemDataSet, LDItemDataSet.Instance);
			Assert.Contains(LDRecipeDataSet.Instance, a => a.id == "R0012");
			Assert.Equal(new[] { "m1001", "m1002" }, LDDropDataSet.Instance.Select(a => a.id));
			// the shipped rows are all good: none reported or skipped
			Assert.DoesNotContain(log, l => l.Contains("エラー") || l.Contains("読み飛ばします"));
			// a drop row without its id: the pre-processor reports it and hands it back as it was (LDDataSetBase skips it)
			string noId = "0,2,,1";
			// A refusal is signalled by handing back the very same string, so a reference check
			// tells it apart from a repaired row.
			Assert.Same(noId, new DropDataSetPreProcess().OnProcess(noId));
		}

		/// <summary>
		/// The second field is the index. A negative, empty or 100000 index gets the row back
		/// untouched. Otherwise an empty id becomes "Id" + index, an empty name "Name" + index, and
		/// empty final fields become -1; with index 7 that gives Id7 and Name7.
		/// </summary>
		[Theory]
		[InlineData("0,-5,c2000,名前,,,キャラクター,,,,,,,0,1", null)]
		[InlineData("0,,c2000,名前,,,キャラクター,,,,,,,0,1", null)]
		[InlineData("0,100000,c2000,名前,,,キャラクター,,,,,,,0,1", null)]
		[InlineData("0,7,,名前,,,キャラクター,,,,,,,0,1", "0,7,Id7,名前,,,キャラクター,,,,,,,0,1")]
		[InlineData("0,7,c2000,,,,キャラクター,,,,,,,0,1", "0,7,c2000,Name7,,,キャラクター,,,,,,,0,1")]
		[InlineData("0,7,c2000,名前,,,ドラゴン,,,,,,,,", "0,7,c2000,名前,,,ドラゴン,,,,,,,-1,-1")]
		public void UnitPreProcessorDropsABadIndexAndFillsEmptyFields(string row, string loaded)
		{
			object ret = new UnitDataSetPreProcess().OnProcess(row);
			if (loaded == null)
			{
				// the row comes back as it was: LDDataSetBase skips it
				Assert.Same(row, ret);
			}
			else
			{
				// A repaired row is a new string, so it is compared by value, not by reference.
				Assert.Equal(loaded, ret);
			}
		}

		// ---- 2. party formation ----

		[Fact]
		public void PartyFormationPlacesSwapsAndRemovesDivisions()
		{
			TestEnvironment.NewGame();
			PartyData pd = U.partys.player;
			List<DivisionData> divs = U.divisions.player;

			// Each placed division takes its slot number as legion, and its leader's release is
			// set to 1.
			F.partyDataF.SetPartyData(pd, 0, divs[0]);
			F.partyDataF.SetPartyData(pd, 1, divs[2]);
			Assert.Equal(new[] { 0, 2, -1 }, Party(3));
			Assert.Same(divs[2], pd.division[1]);
			Assert.Equal((1, 1), (divs[2].legion, divs[2].units[0].release));

			// The overload taking two slot numbers swaps slots 0 and 1 of the player's party, and
			// the legions follow: division 2 goes to 0, division 0 to 1.
			F.partyDataF.SetPartyData(0, 1);
			Assert.Equal(new[] { 2, 0, -1 }, Party(3));
			Assert.Equal((0, 1), (divs[2].legion, divs[0].legion));

			// Removal empties the slot without shifting the others, so division 0 stays in slot 1.
			// The removed division's legion becomes -1 and its leader's release becomes 2.
			F.partyDataF.RemovePartyData(pd, divs[2]);
			Assert.Equal(new[] { -1, 0, -1 }, Party(3));
			Assert.Equal((-1, 2), (divs[2].legion, divs[2].units[0].release));
		}

		[Fact]
		public void PlacingOnATakenSlotMovesItsDivisionToAFreeOne()
		{
			TestEnvironment.NewGame();
			PartyData pd = U.partys.player;
			List<DivisionData> divs = U.divisions.player;
			F.partyDataF.SetPartyData(pd, 0, divs[0]);
			F.partyDataF.SetPartyData(pd, 1, divs[2]);

			// a division from outside takes slot 0: its holder goes to the first free slot
			F.partyDataF.SetPartyData(pd, 0, divs[5]);
			// Division 5 takes slot 0, and its previous holder, division 0, moves to slot 2, the
			// first free one, because division 2 holds slot 1.
			Assert.Equal(new[] { 5, 2, 0, -1, -1 }, Party(5));
			Assert.Equal((0, 2), (divs[5].legion, divs[0].legion));

			// a division of the party moved to an empty slot leaves its old one
			F.partyDataF.SetPartyData(pd, 4, divs[2]);
			// Slot 1 is left at -1 rather than refilled.
			Assert.Equal(new[] { 5, -1, 0, -1, 2 }, Party(5));
			Assert.Equal(4, divs[2].legion);
		}

		[Fact]
		public void EnemyPartyIsBuiltFromItsRowAndFallsWhenItsMarkedDivisionsFall()
		{
			TestEnvironment.NewGame();
			// Fills the first enemy party (party 1) with three divisions led by drop-table
			// monsters.
			F.partyDataF.CreatePartyDataEnemy(1);
			PartyData enemy = U.partys.enemy[0];

			Assert.Equal(new[] { 0, 1, 2, -1 }, U.partys.GetDivs(1).Take(4));
			Assert.Equal(new[] { "m1002", "m1001", "m1001" }, enemy.division.Take(3).Select(d => d.units[0].id));
			Assert.Equal(new[] { 8, 5, 5 }, enemy.division.Take(3).Select(d => d.units[0].LEVEL));
			Assert.All(enemy.division.Take(3), d => Assert.False(d.PLAYER));
			// Max 8, min 5, and average (8 + 5 + 5) / 3 = 6.
			Assert.Equal((8, 5, 6), (F.partyDataF.GetLevelMax(enemy), F.partyDataF.GetLevelMin(enemy), F.partyDataF.GetLevelAverage(enemy)));

			// With one marked division down, the party still stands.
			enemy.division[0].hp.now = 0;
			Assert.False(enemy.DEATH);
			// the third division is not marked: the party falls without it
			enemy.division[1].hp.now = 0;
			Assert.True(enemy.DEATH);
		}

		/// <summary>
		/// Gauge and stock behave as one total of stock × 1000 + gauge, from 0 up to 2 stocks with
		/// a full gauge of 1000. 0 + 2500 gives 2 stocks and 500. 2500 + 1000 stops at 2 and 1000.
		/// 2500 − 1800 leaves 700 and 0 stocks. 300 − 500 stops at 0.
		/// </summary>
		[Theory]
		[InlineData(0, 0, 2500, 500, 2)]
		[InlineData(500, 2, 1000, 1000, 2)]
		[InlineData(500, 2, -1800, 700, 0)]
		[InlineData(300, 0, -500, 0, 0)]
		public void SpecialGaugeFillsStocksUpToTheMaxAndEmptiesThem(int gauge, int stock, int add, int gaugeAfter, int stockAfter)
		{
			var pd = new PartyData(0);
			pd.SetGauge(gauge, stock);
			pd.CalcGauge(add);
			Assert.Equal((gaugeAfter, stockAfter), (pd.gauge, pd.stock));
			// CheckGauge(1) holds exactly when at least one stock is left.
			Assert.Equal(stockAfter >= 1, pd.CheckGauge(1));
		}

		// ---- 3. equipping, item use, item junction ----

		[Fact]
		public void EquippingSetsTheItemsUnitInTheDivisionAndItsStatus()
		{
			TestEnvironment.NewGame();
			DivisionData d = U.divisions.player[0];
			// AddNumberDE returns the item record, so its equipped-aside count can be followed
			// below.
			ItemData sword = F.itemDataF.AddNumberDE("e0001", 1);

			// Placing the sword in place 5 takes it out of the free count, 1 to 0.
			F.divisionDataF.SetUnit(d, 0, 5, U.unitData.GetEquipDic("e0001"));
			Assert.Equal(new[] { "c1000", "-", "-", "-", "-", "e0001" }, Units(d));
			Assert.Same(sword, F.divisionDataF.GetEquip(d, 5));
			Assert.Equal(0, sword.COUNTDE);
			// pow, def, tec, mnd, hp, max hp: the sword's base values are added
			Assert.Equal(new[] { 130, 90, 85, 70, 550, 550 }, F.divisionDataF.GetStatus(d).Take(6));

			// Removing it gives the sword back (count 1) and drops its +30 pow and +5 tec.
			F.divisionDataF.RemoveUnit(d, 0, 5);
			Assert.Null(d.units[5]);
			Assert.Equal(1, sword.COUNTDE);
			Assert.Equal(new[] { 100, 90, 80, 70, 500, 500 }, F.divisionDataF.GetStatus(d).Take(6));
		}

		[Fact]
		public void EquipFunctionTakesOnlyItemsOfTheSlotsTypeAndGivesThemBack()
		{
			TestEnvironment.NewGame();
			var ef = new EquipFunction();
			UnitData leon = U.unitData.player[0];
			ItemData sword = U.itemData.GetItem("e0001");
			ItemData armor = U.itemData.GetItem("a0001");
			leon.DIVISION.enable = true;

			// Armour is refused in slot 0: the slot stays at -1 and the armour's equip count stays
			// 0.
			ef.SetEquipItem(leon, 0, armor);
			Assert.Equal((-1, 0), (leon.equips[0].index, armor.equips));
			ef.SetEquipItem(leon, 0, sword);
			ef.SetEquipItem(leon, 1, armor);
			Assert.Equal(new[] { sword.index, armor.index }, leon.equips.Select(e => e.index));
			Assert.Equal(("鉄の剣", 1, 1), (leon.equips[0].name, sword.equips, armor.equips));

			// Rejecting clears both slot indices but keeps each slot's equipID (0 and 1), and
			// returns every item's equip count to 0.
			ef.OnRejectUnitEquip(leon);
			Assert.Equal(new[] { -1, -1 }, leon.equips.Select(e => e.index));
			Assert.Equal(new[] { 0, 1 }, leon.equips.Select(e => e.equipID));
			Assert.Equal((0, 0), (sword.equips, armor.equips));

			// the equipment of a unit in a locked division stays
			ef.SetEquipItem(leon, 0, sword);
			// With the division disabled, the reject leaves the sword in place and its count at 1.
			leon.DIVISION.enable = false;
			ef.OnRejectUnitEquip(leon);
			Assert.Equal((sword.index, 1), (leon.equips[0].index, sword.equips));
		}

		[Fact]
		public void UsingAnItemHealsTheUnitAndSpendsOne()
		{
			TestEnvironment.NewGame();
			DivisionData d = U.divisions.player[0];
			// AddNumber returns the record, so the spent herb shows as 3 to 2.
			ItemData herb = F.itemDataF.AddNumber("i6000", 3);
			d.hp.now = 100;

			Assert.True(FunctionSet.Instance.itemUse.OnExecUsed("i6000", 1, "c1000"));
			// power 100, raised by the user's mind, plus 0..9
			Assert.InRange(d.hp.now - 100, 100, 150);
			Assert.Equal(2, herb.number);
		}

		/// <summary>
		/// An hp of -1 stands for full health (see below). The herb needs stock and a hurt, living
		/// unit. i6011 is usable at hp 0 because it revives.
		/// </summary>
		[Theory]
		[InlineData("i6000", 100, 1, true)]
		[InlineData("i6000", -1, 1, false)]
		[InlineData("i6000", 100, 0, false)]
		[InlineData("i6000", 0, 1, false)]
		[InlineData("i6011", 0, 1, true)]
		public void AnItemIsUsableOnlyInStockOnAHurtLivingUnitOrToRevive(string id, int hp, int count, bool usable)
		{
			TestEnvironment.NewGame();
			DivisionData d = U.divisions.player[0];
			// Full hp is taken from the division's own max, so the case does not depend on its
			// value.
			d.hp.now = hp < 0 ? d.hp.max : hp;
			U.itemData.GetItem(id).number = count;
			Assert.Equal(usable, F.itemDataF.CheckUseItem(id, d));
		}

		[Fact]
		public void ItemJunctionCraftsAnItemFromItsRecipe()
		{
			TestEnvironment.NewGame();
			var junction = new ItemsJunctionFunction();
			// Five R0001 are held, and both resources are set to 1000 so the craft can be paid
			// for.
			F.itemDataF.AddNumber("R0001", 5);
			U.gameData.resource[0] = 1000;
			U.gameData.resource[1] = 1000;

			ItemsData sword = junction.GetItemDataFind("e0001");
			Assert.Equal(new[] { 20, 10 }, sword.cost.Take(2));
			// now is the count held (5), against 2 needed per item.
			Assert.Equal(("R0001", 2, 5), (sword.materials[0].material, sword.materials[0].cost, sword.materials[0].now));

			// Crafting two costs 2 × 20 and 2 × 10 of the resources (1000 to 960 and 980) and 2 ×
			// 2 R0001 (5 to 1).
			junction.OnItemCreate(sword, 2);
			Assert.Equal((960, 980), (U.gameData.resource[0], U.gameData.resource[1]));
			Assert.Equal(1, U.itemData.GetItem("R0001").number);
			Assert.Contains(junction.GetItemDataList(ItemsJunction.FindType.equip), a => a.id == "e0001" && a.count == 2);
		}

		// ---- 4. recovery, unit status and growth ----

		[Fact]
		public void RecoveryHealsTheUnitForItsCost()
		{
			TestEnvironment.NewGame();
			var recovery = new RecoveryFunction();
			UnitData leon = U.unitData.player[0];
			leon.hp.now = leon.hp.max - 200;
			// Resource 3 pays for recovery.
			U.forceData.resource[3].now = 1000;

			// 200 hp x unit cost 3 / 10
			Assert.Equal(60, recovery.GetUnitCost(leon));
			recovery.UnitRecovery(leon);
			// 1000 − 60 = 940.
			Assert.Equal((leon.hp.max, 940), (leon.hp.now, U.forceData.resource[3].now));

			// his division (he leads it alone) costs and heals the same, alone and among all divisions
			leon.hp.now = leon.hp.max - 200;
			Assert.Equal((60, 60), (recovery.GetDivisionCost(U.divisions.player[0]), recovery.GetAllDivisionCost()));
			recovery.DivisionRecovery(U.divisions.player[0]);
			// A second charge of 60: 940 − 60 = 880.
			Assert.Equal((leon.hp.max, 880), (leon.hp.now, U.forceData.resource[3].now));
		}

		[Fact]
		public void RecoveryHealsItsShareOfHiredUnitsAndNeedsTheCost()
		{
			TestEnvironment.NewGame();
			// parIndex 1 restores only part of the missing hp. Leon's 200 missing gives 100 healed
			// for 30 cost.
			var recovery = new RecoveryFunction { parIndex = 1 };
			UnitData leon = U.unitData.player[0];
			UnitData cecil = U.unitData.player[1];
			leon.release = 1;
			leon.hp.now = leon.hp.max - 200;
			cecil.hp.now = cecil.hp.max - 200;
			// 29 is one short of the 30 cost; 30 is then just enough, and recovery spends it all.
			U.forceData.resource[3].now = 29;

			Assert.Equal(30, recovery.GetAllUnitCost());
			Assert.Equal("コストが足りません。", recovery.ErrorCheck(0, null, null));
			U.forceData.resource[3].now = 30;
			Assert.Equal(string.Empty, recovery.ErrorCheck(0, null, null));

			recovery.AllUnitRecovery();
			// Cecil is not marked hired here (Leon's release is set to 1, hers is not), so she
			// stays at max − 200.
			Assert.Equal((leon.hp.max - 100, cecil.hp.max - 200, 0), (leon.hp.now, cecil.hp.now, U.forceData.resource[3].now));
		}

		[Fact]
		public void LevelsRaiseTheStatusByTheUnitsGrowthUpToItsCap()
		{
			TestEnvironment.NewGame();
			UnitData leon = U.unitData.GetPlayerDic("c1000");

			F.unitDataF.SetLevelPlayer("c1000", 5);
			// The status is refreshed by hand after the level is set. Level 5 is 4 growth steps:
			// 100 + 4 × 10 pow and 500 + 4 × 40 hp.
			leon.GetStatusRefresh(leon.dominion);
			// base 100 pow / 500 hp, growth 10 / 40 a level
			Assert.Equal((5, 140, 660), (leon.LEVEL, leon.POW, leon.MAXHP));

			// the bonus of a recovery levels the hired units and refreshes them
			leon.release = 1;
			// Grants exactly the experience missing to reach level 7, so pow becomes 100 + 6 × 10
			// = 160.
			new RecoveryFunction().HealExp(0, F.unitDataF.GetLeveExp(7) - leon.levelData.exp);
			Assert.Equal((7, 160), (leon.LEVEL, leon.POW));

			// growth "60" caps the level
			F.unitDataF.AddExpPlayer("c1000", 100000000);
			Assert.Equal((60, 60), (leon.LEVEL, leon.levelData.MaxLevel));
			// Setting a level above the cap also stops at 60.
			F.unitDataF.SetLevelPlayer("c1000", 99);
			Assert.Equal(60, leon.LEVEL);
		}

		// ---- 5. divisions and tactics, domestic affairs, hiring, recipes ----

		[Fact]
		public void DivisionTakesCrestAndWeaponWhoseTacticsItUsesAndRestoresItsBackup()
		{
			TestEnvironment.NewGame();
			DivisionData d = U.divisions.player[8];
			List<int> level;
			// level receives each tactic's level in step with the returned skill indices.
			List<int> tactics = F.divisionDataF.GetActiveSkillIndex(d, out level);
			Assert.Equal(new[] { "AS001" }, tactics.Select(i => U.activeSkill.skills[i].datas.id));
			Assert.Equal(new[] { 1 }, level);

			var junction = new ItemsJunctionFunction();
			// The backup is taken before the crest and weapon go in, so RestoreDivs later brings
			// back the bare division.
			junction.BackUpDivsAll();
			F.itemDataF.AddNumberDE("g0001", 1);
			F.itemDataF.AddNumberDE("e0001", 1);
			F.divisionDataF.SetUnit(d, 0, 1, U.unitData.GetSoushinDic("g0001"));
			F.divisionDataF.SetUnit(d, 0, 5, U.unitData.GetEquipDic("e0001"));
			Assert.Equal(new[] { "c1008", "g0001", "-", "-", "-", "e0001" }, Units(d));
			Assert.Equal(new[] { "g0001" }, F.divisionDataF.GetCrest(d).Select(u => u.id));
			// its life is its units' (660 + 200 + 50); only the leader is paid: cost 1 x level 1 in money (pay 3)
			Assert.Equal((910, 910), (d.HP, d.MAXHP));
			Assert.Equal(new[] { 0, 0, 0, 1 }, new DivisionFunction().GetDivisionCost(d));
			// its production: the leader's 工業 skill X003 (power 10) x the division's WIS 146 x difficulty 1's 1.2
			Assert.Equal((146, 1752), (d.WIS, new DomesticFunction().GetDivisionPproduction(d)));
			// the weapon's tactics replace the leader's
			tactics = F.divisionDataF.GetActiveSkillIndex(d, out level);
			Assert.Equal(new[] { "AS001", "AS201" }, tactics.Select(i => U.activeSkill.skills[i].datas.id));
			Assert.Equal(new[] { 2, 3 }, level);

			junction.RestoreDivs(d);
			Assert.Equal(new[] { "c1008", "-", "-", "-", "-", "-" }, Units(d));

			var divisionF = new DivisionFunction();
			// Each call moves the target on one step: two calls from the start give 2, and a third
			// wraps it back to 0.
			divisionF.SetDivisionTarget(8);
			divisionF.SetDivisionTarget(8);
			Assert.Equal(2, d.target);
			divisionF.SetDivisionTarget(8);
			Assert.Equal(0, d.target);
			// AllDivisionTarget sets the given target on every division, including this one.
			divisionF.AllDivisionTarget(2);
			Assert.Equal(2, d.target);
		}

		[Fact]
		public void DivisionFunctionMovesUnitsBetweenTheDivisionsPlaces()
		{
			TestEnvironment.NewGame();
			DivisionData leon = U.divisions.player[0];
			// Leon's division gets crest g0001 in place 1 before the moves, so it can be followed
			// through them.
			F.itemDataF.AddNumberDE("g0001", 1);
			F.divisionDataF.SetUnit(leon, 0, 1, U.unitData.GetSoushinDic("g0001"));
			var divisionF = new DivisionFunction();

			divisionF.SetDivision(0, 1, 0, 2);		// in one division: the places exchanged
			Assert.Equal(new[] { "c1000", "-", "g0001", "-", "-", "-" }, Units(leon));
			F.itemDataF.AddNumberDE("a0001", 1);	// the armour is equipment 1, as Cecil is unit 1
			F.divisionDataF.SetUnit(U.divisions.player[2], 0, 5, U.unitData.GetEquipDic("a0001"));

			divisionF.SetUnitDivision(1, 0, 0);		// Cecil leaves her division for Leon's place
			Assert.Equal(new[] { "c1001", "-", "g0001", "-", "-", "-" }, Units(leon));
			Assert.Equal(new[] { "-", "-", "-", "-", "-", "-" }, Units(U.divisions.player[1]));
			Assert.Equal(-1, U.divisions.player[1].leader);		// her emptied division has no leader left
			new DomesticFunction().GetAllPproduction();			// so the turn's production passes it by
			// 10 × 132 × 1.2 = 1584.
			Assert.Equal((132, 1584), (leon.WIS, leon.work.CalcX002[0]));	// and counts her 魔術 skill X002 (power 10 x WIS 132 x 1.2) for Leon's division
			Assert.Same(leon, U.divisions.GetDivisionData(U.unitData.player[1]));
			// Cecil's 520 plus the crest's 200.
			Assert.Equal(520 + 200, leon.MAXHP);

			divisionF.SetUnitDivision(0, 1, 0);		// Leon (unit 0) into her emptied division: the crest g0001 (crest 0) stays
			Assert.Equal(new[] { "c1001", "-", "g0001", "-", "-", "-" }, Units(leon));
			Assert.Equal(new[] { "c1002", "-", "-", "-", "-", "a0001" }, Units(U.divisions.player[2]));
			// Both items still show 1 held and 0 free, so none went back to stock during the
			// moves.
			Assert.Equal(new[] { (1, 0), (1, 0) }, new[] { "g0001", "a0001" }.Select(id => (U.itemData.GetItemUDS(id).number, U.itemData.GetItemUDS(id).COUNTDE)));
		}

		[Fact]
		public void InvestmentRaisesTheCitysRankAndTheTurnsProduction()
		{
			TestEnvironment.NewGame();
			var domestic = new DomesticFunction();
			int difficulty = U.gameData.difficulty;
			U.forceData.resource[0].now = 1000;
			// Production is read before investing, so the difference isolates the rank bonus.
			int before = domestic.GetAllPproduction()[0];

			Assert.Equal(string.Empty, domestic.ErrorCheck(0));
			domestic.Investment(0);
			// Rank 1 to 2 costs 100 (1000 to 900), and the next rank costs 200.
			Assert.Equal((2, 900, 200), (domestic.GetAllRank()[0], U.forceData.resource[0].now, domestic.GetNextCost()[0]));
			int production = domestic.GetAllPproduction()[0];
			Assert.Equal(ExtraConstants.RANKBOUNUS_DOMESTIC[difficulty][0], production - before);

			// The time is captured before the turn ends, and the expected sum uses the week rate
			// for that time.
			List<int> time = U.gameData.GetTime.Select(t => (int)t).ToList();
			domestic.TurnEndProc();
			Assert.Equal(900 + production * ExtraConstants.WEEK_RATE[time[0]][time[1]], U.forceData.resource[0].now);
		}

		[Fact]
		public void InvestmentNeedsItsCostAndStopsAtTheRankLimit()
		{
			TestEnvironment.NewGame();
			var domestic = new DomesticFunction();
			// 99 is one short of city 0's cost of 100.
			U.forceData.resource[0].now = 99;
			U.forceData.resource[1].now = 100;
			Assert.Equal("コストが足りません。", domestic.ErrorCheck(0));
			// cities 4 and 5 are paid with magic
			Assert.Equal(string.Empty, domestic.ErrorCheck(4));

			int limit = ExtraConstants.BASEINFO_RANKLIMIT[U.gameData.difficulty];
			// Starting one rank below the limit, so a single investment reaches it and the next
			// check refuses.
			U.forceData.domestic.city[0].rank = limit - 1;
			U.forceData.resource[0].now = 100000;
			domestic.Investment(0);
			Assert.Equal(limit, domestic.GetAllRank()[0]);
			Assert.Equal("この難易度でのランクが上限です。", domestic.ErrorCheck(0));
		}

		/// <summary>
		/// Sets every input the cost needs: LP 100, 1000 of each of the four resources and five
		/// E15-01. UpdateEmployData runs last, so the costs are computed from these values.
		/// </summary>
		static EmployFunction Hire(UnitData unit, HeroineData mother)
		{
			var employ = new EmployFunction();
			employ.employData.selectUnit = unit;
			employ.employData.heroineData = mother;
			employ.employData.unique = "新兵";
			mother.spawns.pointNow = 100;
			for (int i = 0; i < 4; i++)
			{
				U.forceData.resource[i].now = 1000;
			}
			U.itemData.GetItem("E15-01").number = 5;
			employ.UpdateEmployData();
			return employ;
		}

		[Fact]
		public void HiringPaysTheRecipesCostAndReleasesTheUnit()
		{
			TestEnvironment.NewGame();
			UnitData mirei = U.unitData.player[4];
			HeroineData mother = U.heroineData[0];
			EmployFunction employ = Hire(mirei, mother);
			MedalDataSet title = LDMedalDataSet.Instance.Find(m => m.symbol == "SC002");
			employ.employData.titles[0] = title;
			// Called again after the title is set, so the cost includes the title's rank.
			employ.UpdateEmployData();

			EmployData.EmployCost cost = employ.employData.cost;
			// LP = unit cost; pay (type 3) = (10 + title rank 2 + 5) x (cost + 2)^2; recipe R0004 needs one medal nobody has: one ragna
			Assert.Equal((2, 272, 3, 1), (cost.addlp, cost.addpay, cost.addpaytype, cost.addmedal));
			Assert.Equal(LDRecipeDataSet.Instance[4].mother[mother.mother], employ.employData.status.state);
			Assert.Equal(string.Empty, employ.ErrorCheck());

			// Payment comes before creation. Afterwards LP drops by addlp (100 to 98), resource 3
			// by 272, and E15-01 from 5 to 4.
			employ.CreatePayed();
			employ.OnCreateUnit();
			Assert.Equal((1, mother.mother, 1, "新兵"), (mirei.release, mirei.parent, mirei.employ, mirei.unique));
			Assert.Equal((1000 - 272, 98, 1, 4), (U.forceData.resource[3].now, mother.spawns.pointNow, mother.spawns.count, U.itemData.GetItem("E15-01").number));
			// the hired unit bears the title and its skill
			Assert.Equal((title.index, 1), (mirei.titles[0], mirei.skills.skills.skill.Count(s => s.id == "SC002")));
		}

		[Theory]
		[InlineData("lp", "LPが足りません。")]
		[InlineData("ragna", "ラグナが足りません。")]
		[InlineData("pay", "コストが足りません。")]
		[InlineData("hired", "すでに産卵済みです。")]
		public void HiringIsRefusedWithoutWhatItCosts(string lack, string message)
		{
			TestEnvironment.NewGame();
			UnitData mirei = U.unitData.player[4];
			HeroineData mother = U.heroineData[0];
			EmployFunction employ = Hire(mirei, mother);
			switch (lack)
			{
			// 1 LP is below the unit cost of 2.
			case "lp": mother.spawns.pointNow = 1; break;
			case "ragna": U.itemData.GetItem("E15-01").number = 0; break;
			// 239 is one below (10 + 5) × (2 + 2)^2 = 240, the pay without a title.
			case "pay": U.forceData.resource[3].now = 239; break;
			// Creating the unit once makes the next check refuse it as already spawned.
			case "hired": employ.OnCreateUnit(); break;
			}
			Assert.Equal(message, employ.ErrorCheck());
		}
	}
}
