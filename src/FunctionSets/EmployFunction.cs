/*
 * Drives unit creation from a heroine, in which a selected player unit is copied into a new one
 * with a parent, bonus and titles. It also reverses that step and unlocks items and units from
 * recipe data. Every method shares the employData field, which holds the chosen unit, heroine,
 * medals, titles and the computed cost, status and rank. UpdateEmployData fills cost and then
 * status, which previews the result by running the create steps on a copy of the unit. ErrorCheck
 * then compares that stored cost against the saved resources, and CreatePayed deducts the same
 * amounts. OnCreateUnit or OnRejectUnit then changes the selected unit in place and recomputes the
 * data.
 */
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using Function;

namespace FunctionSets
{
    public class EmployFunction : FunctionSetBase
    {
        /// <summary>
        /// Shared state read and written by nearly every method: selectUnit, heroineData, medal,
        /// titles, cost, status, rank and unique all live here.
        /// </summary>
        public EmployData employData = new EmployData();

        public string OnRejectUnitDialog = "退役させますか？";

        public EmployFunction()
        {
        }

        /// <summary>
        /// Runs two unlock passes over save data, using lookup tables built first: an item id to
        /// item map that skips empty ids, and a recipe index to recipe map that keeps the first
        /// recipe for each index.
        /// </summary>
        public void OnOpenCheck()
        {
            Debug.Log("LDRecipeDataSet.Instance = " + LDRecipeDataSet.Instance);

            Dictionary<string, ItemData> dictionary = new Dictionary<string, ItemData>();
            for (int i = 0; i < UserDataSet.Save.itemData.Count; i++)
            {
                ItemData itemData = UserDataSet.Save.itemData[i];
                if (!itemData.id.IsEmpty())
                {
                    dictionary.Add(itemData.id, itemData);
                }
            }

            Dictionary<int, RecipeDataSet> dictionary2 = new Dictionary<int, RecipeDataSet>();
            for (int i = 0; i < LDRecipeDataSet.Instance.Count; i++)
            {
                RecipeDataSet itemData2 = LDRecipeDataSet.Instance[i];
                if (!dictionary2.ContainsKey(itemData2.index))
                {
                    dictionary2.Add(itemData2.index, itemData2);
                }
            }

            // One pass in list order, so chains resolve only forward: if item B needs A and C
            // needs B, C opens in this call only when B comes before C in the list.
            for (int i = 0; i < UserDataSet.Save.itemData.Count; i++)
            {
                ItemData itemData3 = UserDataSet.Save.itemData[i];
                if (!itemData3.open && !itemData3.openItem.IsEmpty() && dictionary[itemData3.openItem].open)
                {
                    itemData3.open = true;
                }
            }

            // Units still at release -1 become 0 once their recipe's openItem is open; this reads
            // the flags just updated above, so the item pass must come first.
            for (int i = 0; i < UserDataSet.Save.unitData.player.Count; i++)
            {
                UnitData unitData = UserDataSet.Save.unitData.player[i];
                if (unitData.release == -1 && dictionary2.ContainsKey(unitData.index))
                {
                    RecipeDataSet recipeDataSet = dictionary2[unitData.index];
                    if (!recipeDataSet.openItem.IsEmpty() && dictionary[recipeDataSet.openItem].open)
                    {
                        unitData.release = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when the unit, the heroine or the unit's recipe is missing, otherwise the
        /// recipe's mother-table entry at the heroine's mother index.
        /// </summary>
        public int GetEvaluation(UnitData ud)
        {
            int result = -1;
            if (ud != null && this.employData.heroineData != null)
            {
                RecipeDataSet recipeDataSet = LDRecipeDataSet.Instance.Find((RecipeDataSet a) => a.index == ud.index);
                if (recipeDataSet != null)
                {
                    result = recipeDataSet.mother[this.employData.heroineData.mother];
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the full cost of creating from ud into a new EmployCost; a null ud returns it
        /// with default values.
        /// </summary>
        public EmployData.EmployCost GetCost(UnitData ud)
        {
            EmployData.EmployCost employCost = new EmployData.EmployCost();
            if (ud != null)
            {
                // Slot 0 collects the overflow count; slots 1 and up stand for the save items at
                // position 579 plus the slot number.
                int[] array5 = new int[43];
                for (int i = 0; i < 2; i++)
                {
                    if (this.employData.medal[i] != null)
                    {
                        // Each selected medal adds one to the slot found by subtracting 579 from
                        // its index.
                        int num10 = this.employData.medal[i].index - 579;
                        array5[num10]++;
                    }
                }

                RecipeDataSet recipeDataSet = LDRecipeDataSet.Instance.Find((RecipeDataSet a) => a.index == ud.index);
                if (recipeDataSet != null)
                {
                    // The recipe's magna counts are added slot by slot at the same positions;
                    // entries of zero or less are ignored.
                    for (int i = 0; i < recipeDataSet.magna.Count; i++)
                    {
                        if (recipeDataSet.magna[i] > 0)
                        {
                            array5[i] += recipeDataSet.magna[i];
                        }
                    }
                }

                int num5 = 0;
                // For each slot beyond what the player holds, the excess moves into slot 0 and is
                // charged at the item's price; for example, needing 3 while holding 1 at price 50
                // adds 2 to slot 0 and 100 to the material cost. The slot itself keeps the full 3.
                for (int i = 1; i < array5.Length; i++)
                {
                    ItemData itemData4 = UserDataSet.Save.itemData[579 + i];
                    if (array5[i] > itemData4.max)
                    {
                        int num11 = array5[i] - itemData4.max;
                        array5[0] += num11;
                        num5 += num11 * itemData4.price;
                    }
                }

                for (int i = 1; i < array5.Length; i++)
                {
                    if (array5[i] > 0)
                    {
                        ItemData itemData4 = UserDataSet.Save.itemData[579 + i];
                        // Each needed item is recorded with its full required amount and the
                        // amount owned; every needed item that is not yet open raises submedal,
                        // which ErrorCheck rejects.
                        employCost.AddMedalCost(itemData4.id, array5[i], itemData4.max);
                        if (!itemData4.open)
                        {
                            employCost.submedal++;
                        }
                    }
                }

                employCost.addmedal = array5[0];
                employCost.addcost = num5;
                // A unit whose pay is -1 costs nothing here; otherwise EmployCost runs, which also
                // stores a new employData.rank as a side effect.
                employCost.addpay = ((ud.pay != -1) ? this.EmployCost() : 0);
                employCost.addpaytype = ud.unitDatas.pay;
                employCost.addlp = ud.cost;

                Debug.Log("ret.addpaytype=" + employCost.addpaytype);
            }
            return employCost;
        }

        /// <summary>
        /// Maps the unit's growth letter to the highest item rarity it accepts, for example D
        /// accepts rare up to 3 and S anything below 10; a null growth or any other letter accepts
        /// every item.
        /// </summary>
        public bool GetEmployGrowth(UnitData ud, ItemData im)
        {
            bool result = false;
            string growth = ud.unitDatas.growth;
            if (growth != null)
            {
                switch (growth)
                {
                    case "E":
                        result = (im.rare <= 2);
                        return result;
                    case "D":
                        result = (im.rare <= 3);
                        return result;
                    case "C":
                        result = (im.rare <= 4);
                        return result;
                    case "B":
                        result = (im.rare <= 5);
                        return result;
                    case "A":
                        result = (im.rare <= 6);
                        return result;
                    case "S":
                        result = (im.rare < 10);
                        return result;
                }
            }
            result = true;
            return result;
        }

        /// <summary>
        /// Tiers a heroine by spawn history: chaos gives 5, and otherwise the count sets the tier,
        /// with 21 or more giving 4, 16 to 20 giving 3, 11 to 15 giving 2, 5 to 10 giving 1 and
        /// below 5 giving 0. A count of 12 yields 2. This overload indexes _user.heroineData by n.
        /// </summary>
        public int GetEmployState(int n)
        {
            int ret = 0;
            if (_user.heroineData[n].spawns.chaos == true)
            {
                ret = 5;
            }
            else if (_user.heroineData[n].spawns.count >= 21)
            {
                ret = 4;
            }
            else if (_user.heroineData[n].spawns.count >= 16)
            {
                ret = 3;
            }
            else if (_user.heroineData[n].spawns.count >= 11)
            {
                ret = 2;
            }
            else if (_user.heroineData[n].spawns.count >= 5)
            {
                ret = 1;
            }
            return ret;
        }

        /// <summary>
        /// Same tiers as the index overload, read straight from the given heroine.
        /// </summary>
        public int GetEmployState(HeroineData hd)
        {
            int ret = 0;
            if (hd.spawns.chaos == true)
            {
                ret = 5;
            }
            else if (hd.spawns.count >= 21)
            {
                ret = 4;
            }
            else if (hd.spawns.count >= 16)
            {
                ret = 3;
            }
            else if (hd.spawns.count >= 11)
            {
                ret = 2;
            }
            else if (hd.spawns.count >= 5)
            {
                ret = 1;
            }
            return ret;
        }

        /// <summary>
        /// Rank starts at 10 and adds each non-null title's rank, then the price is (rank + 5) *
        /// (selectUnit.cost + 2)^2. Titles of rank 3 and 2 with a unit cost of 4 give rank 15, then
        /// 20 * 6 * 6 = 720. It always uses selectUnit's cost, even when GetCost was called for
        /// another unit.
        /// </summary>
        public int EmployCost()
        {
            int num = 10;
            for (int i = 0; i < this.employData.titles.Length; i++)
            {
                if (this.employData.titles[i] != null)
                {
                    num += this.employData.titles[i].rank;
                }
            }

            this.employData.rank = num;
            Debug.Log("産卵ユニットの等級値：" + this.employData.rank);

            int num2 = num + 5;
            int num3 = this.employData.selectUnit.cost + 2;

            Debug.Log("雇用コスト：" + num2 * num3 * num3);
            return num2 * num3 * num3;
        }

        public void CalcStatus(UnitData ud)
        {
            ud.GetStatusRefresh(ud.dominion);
        }

        /// <summary>
        /// Uses the current heroine's mother index; employData.heroineData must be set before
        /// calling this overload.
        /// </summary>
        private int GetMotherIndex(UnitData ud)
        {
            return GetMotherIndex(ud, this.employData.heroineData.mother);
        }

        /// <summary>
        /// Gives NONINDEX for a null unit or a missing recipe, otherwise the raw recipe entry,
        /// which may itself be -1.
        /// </summary>
        private int GetMotherIndex(UnitData ud, int heroinIndex)
        {
            int result = DataSetDef.NONINDEX;
            if (ud != null)
            {
                RecipeDataSet recipeDataSet = LDRecipeDataSet.Instance.Find((RecipeDataSet a) => a.index == ud.index);
                if (recipeDataSet != null)
                {
                    result = recipeDataSet.mother[heroinIndex];
                }
            }
            return result;
        }

        /// <summary>
        /// The bonus is written only for an index above NONINDEX and is looked up in
        /// EMPLOY_ADD_COMP by that index; the index is returned either way so callers can test it.
        /// </summary>
        public int SetMotherBonus(UnitData ud)
        {
            int motherIndex = GetMotherIndex(ud);
            if (motherIndex > DataSetDef.NONINDEX)
            {
                ud.motherBonus = ExtraConstants.EMPLOY_ADD_COMP[motherIndex];
            }
            return motherIndex;
        }

        /// <summary>
        /// Like the one-argument form, but with an explicit heroine index; when that index is not
        /// above NONINDEX the unit is left unchanged and NONINDEX is returned.
        /// </summary>
        public int SetMotherBonus(UnitData ud, int heroinIndex)
        {
            int motherIndex = DataSetDef.NONINDEX;
            if (heroinIndex > DataSetDef.NONINDEX)
            {
                motherIndex = GetMotherIndex(ud, heroinIndex);

                if (motherIndex > DataSetDef.NONINDEX)
                {
                    ud.motherBonus = ExtraConstants.EMPLOY_ADD_COMP[motherIndex];
                }
            }
            return motherIndex;
        }
        
        /// <summary>
        /// Undoes what creation sets: the mother bonus goes to 0 and the parent back to NONINDEX.
        /// </summary>
        private void ResetMotherBonus()
        {
            this.employData.selectUnit.motherBonus = 0;
            this.employData.selectUnit.parent = DataSetDef.NONINDEX;
        }

        private void ResetMotherBonus(UnitData ud)
        {
            ud.motherBonus = 0;
            ud.parent = DataSetDef.NONINDEX;
        }

        /// <summary>
        /// All title skills are cleared first so titles from an earlier pass do not persist; new
        /// ones are applied only when the titles array exists and has at most two entries. Each
        /// title goes into the slot matching its array position, and a null entry leaves that slot
        /// empty.
        /// </summary>
        private void SetTitle(UnitData ud)
        {            
            ud.DelSkillTitleAll();
            if (this.employData.titles != null && this.employData.titles.Length <= 2)
            {
                for (int i = 0; i < this.employData.titles.Length; i++)
                {                    
                    if (this.employData.titles[i] != null)
                    {                        
                        ud.SetSkillTitleSkill(i, this.employData.titles[i].index, this.employData.titles[i]);
                    }
                }
            }
        }

        private void ResetTitle()
        {
            this.employData.selectUnit.DelSkillTitleAll();
        }

        private void ResetTitle(UnitData ud)
        {
            ud.DelSkillTitleAll();
        }

        /// <summary>
        /// Applies creation to the selected unit itself, then recomputes cost and status, since the
        /// unit's state has changed.
        /// </summary>
        public void OnCreateUnit()
        {
            Debug.Log("産卵");
            this.OnCreateUnitProc(this.employData.selectUnit);
            this.UpdateEmployData();
        }

        /// <summary>
        /// Runs creation on a new UnitData built from ud and returns it; SetEmployStatus uses this
        /// to preview the result.
        /// </summary>
        public UnitData OnCreateUnit(UnitData ud)
        {
            Debug.Log("産卵チェック  " + ud.unique);
            UnitData unitData = new UnitData(ud);
            this.OnCreateUnitProc(unitData);
            return unitData;
        }

        /// <summary>
        /// Creation steps whose order matters: parent and unique are set first, the first-employ
        /// check comes before employ is incremented, and the status refresh runs last so it
        /// includes the mother bonus, titles and valor.
        /// </summary>
        private void OnCreateUnitProc(UnitData ud)
        {
            ud.SetRelease(1);
            ud.SetParent(this.employData.heroineData.mother);
            ud.unique = this.employData.unique;
            this.employData.unique = ud.unique;
            // True only on the unit's first creation, because employ is incremented further down
            // in this same method.
            if (ud.employ == DataSetDef.INIT_EMPLOY)
            {
                ud.loyalty = ExtraConstants.INIT_VALOR;
            }
            ud.SetValor();
            this.SetMotherBonus(ud);
            this.SetTitle(ud);
            ud.employ++;
            // The unit starts at full HP before stats are recalculated.
            ud.hp.SetNow1();
            CalcStatus(ud);
            Debug.Log("standby = " + ud.standby + "    release = " + ud.release);
        }

        /// <summary>
        /// Reverses creation on the selected unit in place and then recomputes the screen data.
        /// </summary>
        public void OnRejectUnit()
        {
            Debug.Log("退役");
            this.OnRejectUnitProc(this.employData.selectUnit);
            this.UpdateEmployData();
        }

        /// <summary>
        /// Returns a processed new UnitData built from ud, leaving the reverse step's result for
        /// the caller to inspect.
        /// </summary>
        public UnitData OnRejectUnit(UnitData ud)
        {
            Debug.Log("退役チェック");
            UnitData unitData = new UnitData(ud);
            this.OnRejectUnitProc(unitData);
            return unitData;
        }

        /// <summary>
        /// Clears battle max HP, sets release to 0, removes the mother bonus, parent and titles,
        /// then refreshes stats so they no longer include them.
        /// </summary>
        public void OnRejectUnitProc(UnitData ud)
        {
            ud.hp.ClearBattleMax();
            ud.SetRelease(0);
            this.ResetMotherBonus(ud);
            this.ResetTitle(ud);
            ud.GetStatusRefresh(ud.dominion);
        }

        public void UpdateEmployDataCost()
        {
            this.employData.cost = this.GetCost(this.employData.selectUnit);
        }

        /// <summary>
        /// Drops the selection when the heroine's mother cannot produce this unit, meaning the
        /// recipe entry is -1; the cost is then computed for null and comes back as a default
        /// EmployCost.
        /// </summary>
        public void UpdateEmployData()
        {
            if (this.employData.heroineData != null && this.employData.selectUnit != null)
            {
                RecipeDataSet recipeDataSet = LDRecipeDataSet.Instance.Find((RecipeDataSet a) => a.index == this.employData.selectUnit.index);
                if (recipeDataSet.mother[this.employData.heroineData.mother] == -1)
                {
                    this.employData.selectUnit = null;
                }
            }
            this.UpdateEmployDataProc(this.employData.selectUnit);
        }

        /// <summary>
        /// Cost always comes first; status is computed only when a heroine is chosen, and
        /// SetEmployStatus reads the rank that GetCost's call to EmployCost has just stored.
        /// </summary>
        private void UpdateEmployDataProc(UnitData ud)
        {
            this.employData.cost = this.GetCost(ud);
            if (this.employData.heroineData != null)
            {
                this.employData.status = this.SetEmployStatus(ud);
            }
        }

        /// <summary>
        /// Previews creation on a copy, so the selected unit keeps its current stats while the
        /// screen shows the would-be values.
        /// </summary>
        private EmployData.EmployStatus SetEmployStatus(UnitData ud)
        {
            EmployData.EmployStatus result = new EmployData.EmployStatus();
            if (ud != null)
            {
                UnitData unitData = this.OnCreateUnit(ud);
                if (unitData != null)
                {
                    result.state = this.GetMotherIndex(unitData);
                    result.divine = unitData.divine.ToArray();
                    // This reads the rank stored by an earlier EmployCost call, before the call at
                    // the cost line below recomputes it.
                    result.rank = this.employData.rank;
                    result.pow = unitData.POW;
                    result.def = unitData.DEF;
                    result.spd = unitData.SPD;
                    result.wis = unitData.WIS;
                    result.special = unitData.special;
                    result.cost = this.EmployCost();
                    Debug.Log("ud = " + ud.unique + "(" + ud.POW + ", " + ud.DEF + ", " + ud.SPD + ", " + ud.WIS + ")");
                    Debug.Log("ud2 = " + unitData.unique + "(" + unitData.POW + ", " + unitData.DEF + ", " + unitData.SPD + ", " + unitData.WIS + ")");
                    Debug.Log("ud2 = " + this._user.unitData.player[unitData.index].unique + "(" + this._user.unitData.player[unitData.index].POW + ", " + this._user.unitData.player[unitData.index].DEF + ", " + this._user.unitData.player[unitData.index].SPD + ", " + this._user.unitData.player[unitData.index].WIS + ")");
                }
            }
            return result;
        }

        public bool ErrorCheckParentMother()
        {
            // True only when both a unit and a heroine are chosen and the unit's parent is not yet
            // this mother; after creation the parent equals the mother, so this becomes false.
            return this.employData.selectUnit != null && this.employData.heroineData != null && this.employData.selectUnit.parent != this.employData.heroineData.mother;
        }

        public bool ErrorPreCheck()
        {
            // True when ErrorCheck finds nothing, meaning it returned an empty string.
            return ErrorCheck().IsEmpty();
        }

        /// <summary>
        /// Returns the message for the first failing check, or string.Empty when all pass; it reads
        /// employData.cost, so UpdateEmployData must run first. The mother-compatibility flag is
        /// computed first but reported only after all the resource checks.
        /// </summary>
        public string ErrorCheck()
        {
            bool flag = false;
            if (this.employData.heroineData != null && this.employData.selectUnit != null)
            {
                RecipeDataSet recipeDataSet = LDRecipeDataSet.Instance.Find((RecipeDataSet a) => a.index == this.employData.selectUnit.index);
                flag = (recipeDataSet.mother[this.employData.heroineData.mother] == -1);
            }
            if (!this.ErrorCheckParentMother())
            {
                return "すでに産卵済みです。";
            }
            if (this.employData.cost.addlp > this.employData.heroineData.spawns.pointNow)
            {
                return "LPが足りません。";
            }
            if (this.employData.cost.submedal > 0)
            {
                return "ラグナが足りません。";
            }
            // The overflow medal count from slot 0 is paid from the item whose id is E15-01, so
            // its owned max must cover addmedal.
            if (UserDataSet.Save.itemData.Find((ItemData a) => a.id == "E15-01").max < this.employData.cost.addmedal)
            {
                return "ラグナが足りません。";
            }
            if (UserDataSet.Save.forceData.resource[2].now < this.employData.cost.addcost)
            {
                return "素材が足りません。";
            }
            // GetTotal's four entries are compared one by one with resources 0 to 3; resource 2 is
            // also checked separately against the material cost above.
            int[] total = this.employData.cost.GetTotal();
            if (UserDataSet.Save.forceData.resource[0].now < total[0])
            {
                return "コストが足りません。";
            }
            if (UserDataSet.Save.forceData.resource[1].now < total[1])
            {
                return "コストが足りません。";
            }
            if (UserDataSet.Save.forceData.resource[2].now < total[2])
            {
                return "コストが足りません。";
            }
            if (UserDataSet.Save.forceData.resource[3].now < total[3])
            {
                return "コストが足りません。";
            }
            if (flag)
            {
                return "この母体では産卵できません。";
            }
            return string.Empty;
        }

        /// <summary>
        /// Overwrites the LP of every heroine returned by GetHeroine(false), whether or not its
        /// spawns are open.
        /// </summary>
        public void SetPointNow(int lp)
        {
            List<HeroineData> heroine = UserDataSet.Save.heroineData.GetHeroine(false);
            foreach (HeroineData heroineData in heroine)
            {
                heroineData.spawns.pointNow = lp;
            }
        }

        /// <summary>
        /// Adds per-turn LP only to heroines whose spawns are open.
        /// </summary>
        public void TurnPointNowAdd(int lp)
        {
            List<HeroineData> heroine = UserDataSet.Save.heroineData.GetHeroine(false);
            foreach (HeroineData heroineData in heroine)
            {
                if (heroineData.spawns.open)
                {
                    heroineData.spawns.TurnPointNowAdd(lp);
                }
            }
        }

        /// <summary>
        /// Deducts the amounts that ErrorCheck compared: each medal's owned max is lowered and
        /// floored at 0, the E15-01 overflow item is lowered, and the four resources are reduced.
        /// </summary>
        public void CreatePayed()
        {
            for (int i = 0; i < this.employData.cost.medals.Count; i++)
            {
                ItemData itemData = UserDataSet.Save.itemData.Find((ItemData a) => a.id == this.employData.cost.medals[i].id);
                itemData.max = ((itemData.max >= this.employData.cost.medals[i].pay) ? (itemData.max - this.employData.cost.medals[i].pay) : 0);
            }

            UserDataSet.Save.itemData.Find((ItemData a) => a.id == "E15-01").max -= this.employData.cost.addmedal;
            int[] total = this.employData.cost.GetTotal();
            for (int j = 0; j < 4; j++)
            {
                UserDataSet.Save.forceData.resource[j].now -= total[j];
            }

            // Spends the heroine's LP and raises her spawn count, which moves her up the
            // GetEmployState tiers as it grows.
            this.employData.heroineData.spawns.pointNow -= this.employData.cost.addlp;
            this.employData.heroineData.spawns.count++;
        }

        /// <summary>
        /// Gives the listed unit ids parent 0 and an employ count of 1, if they still qualify.
        /// </summary>
        public void UpdataEmployParent()
        {
            this.UpdataEmployParent(0, new string[]
			{
				"m0006",
				"m0021",
				"m0056",
				"m0176",
				"m0284",
				"m0354",
				"m0365",
				"m0014",
				"m0067",
				"m0036",
				"m0013",
				"m0000",
				"m0043",
				"m0044",             
                "m0028",
                "m0037"
			});
        }

        /// <summary>
        /// Changes only units that are found, have release above -1, employ 0 and no parent; since
        /// the update sets employ to 1, calling this again leaves them unchanged.
        /// </summary>
        private void UpdataEmployParent(int parent, params string[] upid)
        {
            int i = 0;
            while (i < upid.Length)
            {
                UnitData unitData = UserDataSet.Save.unitData.player.Find((UnitData a) => a.id == upid[i]);

                if (unitData != null && unitData.release > -1 && unitData.employ == 0 && unitData.parent == DataSetDef.NONINDEX)
                {
                    unitData.employ = 1;
                    unitData.parent = parent;
                }
                i++;
            }
        }
    }
}
