/*
 * Runs the unit recovery scene. It prices and performs healing of all active units, all led
 * divisions, one unit or one division at a chosen rate, paying from resource[3] of the force data.
 * The cost methods sum GetHealthCost over units picked with the same filters the heal methods use.
 * CostCheck and ErrorCheck report whether the balance suffices, while the recovery methods
 * subtract without checking it. The class also computes an enemy heal amount that grows with the
 * turn count, and applies flat heal and experience bonuses to player units.
 */
using System;
using UnityEngine;
using CoreSystem;
using DataSet;
using FunctionSets;

namespace FunctionSets {
    /// <summary>
    /// ユニット回復シーンとのやりとり
    /// </summary>
    public class RecoveryFunction : FunctionSetBase {
        /// <summary>
        /// parIndex selects the rate from parVal and its label from parStr, so it must stay within
        /// 0 to 2; index 1 gives 0.5 and "50%".
        /// </summary>
        public Int32 parIndex = 0;
        public Single[] parVal = new Single[] { 1.0f, 0.5f, 0.25f };
        public String[] parStr = new String[] { "100%", "50%", "25%" };

        public RecoveryFunction() : base() {
        }

        public float par { get { return parVal[parIndex]; } }

        // 全ユニットの回復コスト取得
        public Int32 GetAllUnitCost() {
            return GetHealthCostUnit(par);
        }

        // 全分隊の回復コスト取得
        public Int32 GetAllDivisionCost() {
            return GetHealthCostDivision(par);
        }

        // ユニットの回復コスト取得
        public Int32 GetUnitCost(UnitData ud) {
            return GetHealthCostUnit(ud, par);
        }

        // 分隊の回復コスト取得
        public Int32 GetDivisionCost(DivisionData dd) {
            return GetHealthCostDivision(dd, par);
        }

        // 全ユニットの回復
        public void AllUnitRecovery() {
            // The cost is computed and subtracted before healing, so it reflects the units' state
            // before Heal changes them. The same order holds in the three methods below.
            UserDataSet.Save.forceData.resource[3].now -= GetAllUnitCost();
            HealUnit(par);
        }
        // 全分隊の回復
        public void AllDivisionRecovery() {
            UserDataSet.Save.forceData.resource[3].now -= GetAllDivisionCost();
            HealDivision(par);
        }
        // ユニットの回復
        public void UnitRecovery(UnitData ud) {
            Debug.Log("UnitRecovery".Field(ud.id));
            UserDataSet.Save.forceData.resource[3].now -= GetHealthCostUnit(ud, par);
            HealUnit(ud, par);
        }
        // 分隊の回復
        public void DivisionRecovery(DivisionData dd) {
            Debug.Log("DivisionRecovery".Field(dd.id));
            UserDataSet.Save.forceData.resource[3].now -= GetDivisionCost(dd);
            HealDivision(dd, par);
        }
        /// <summary>
        /// Returns true when the cost exceeds the balance, meaning the recovery cannot be paid. An
        /// ix of 0 is all units, 1 all divisions, 2 the unit ud, 3 the division dd, and any other
        /// ix returns false. A cost of 120 against a balance of 100 gives true, and equal amounts
        /// give false.
        /// </summary>
        public Boolean CostCheck(Int32 ix, UnitData ud, DivisionData dd) {
            Boolean ret = false;
            switch (ix) {
                case 0:
                    ret = (GetAllUnitCost() > _user.forceData.resource[3].now);
                    break;
                case 1:
                    ret = (GetAllDivisionCost() > _user.forceData.resource[3].now);
                    break;
                case 2:
                    ret = (GetUnitCost(ud) > _user.forceData.resource[3].now);
                    break;
                case 3:
                    ret = (GetDivisionCost(dd) > _user.forceData.resource[3].now);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// An empty string means the chosen recovery is affordable.
        /// </summary>
        public String ErrorCheck(Int32 ix, UnitData ud, DivisionData dd) {
            if (CostCheck(ix, ud, dd)) {
                return "コストが足りません。";
            }
            return String.Empty;
        }
        public Int32 GetHealthCostUnit(UnitData ud, DOUBLE per) {
            // A null unit costs nothing.
            return (ud == null) ? 0 : ud.GetHealthCost(per);
        }
        public Int32 GetHealthCostUnit(DOUBLE per) {
            var val = 0;
            for (int i = 0; i < _user.unitData.player.Count; i++) {
                // Only units whose release equals 1 are priced and healed in the all-unit paths.
                if (_user.unitData.player[i].release == 1) {
                    val += GetHealthCostUnit(_user.unitData.player[i], per);
                }
            }
            return val;
        }
        public Int32 GetHealthCostDivision(DivisionData dd, DOUBLE per) {
            if (dd == null) return 0;

            Int32 val = 0;
            for (Int32 i = 0; i < dd.unit.Count; i++) {
                // Slots for which CheckUnit(i) is false add no cost.
                if (!dd.CheckUnit(i)) {
                    continue;
                }
                val += GetHealthCostUnit(dd.unit[i], per);
            }
            return val;
        }
        public Int32 GetHealthCostDivision(DOUBLE per) {
            var val = 0;
            for (Int32 i = 0; i < _user.divisions.player.Count; i++) {
                // Only divisions whose leader is above NONINDEX are counted.
                if (_user.divisions.player[i].leader > DataSetDef.NONINDEX) {
                    val += GetHealthCostDivision(_user.divisions.player[i], per);
                }
            }
            return val;
        }

        public void HealUnit(UnitData ud, DOUBLE per) {
            if (ud != null) ud.Heal(per);
        }
        /// <summary>
        /// This integer overload heals by a fixed amount rather than by a rate.
        /// </summary>
        public void HealUnit(UnitData ud, Int32 val) {
            if (ud != null) ud.Heal(val);
        }
        public void HealUnit(DOUBLE per) {
            for (Int32 i = 0; i < _user.unitData.player.Count; i++) {
                if (_user.unitData.player[i].release == 1) {
                    HealUnit(_user.unitData.player[i], per);
                }
            }
        }
        public void HealUnitEnemy(Int32 val) {
            // Every enemy unit is healed by the same fixed amount, with no release filter.
            for (Int32 i = 0; i < _user.unitData.enemy.Count; i++) {
                HealUnit(_user.unitData.enemy[i], val);
            }
        }
        public void HealDivision(DivisionData dd, DOUBLE per) {
            // A division is healed only when CheckUnit() reports more than zero. It is then healed
            // slot by slot, with the same slot test as the cost calculation.
            if (dd != null && dd.CheckUnit() > 0) {
                for (Int32 i = 0; i < dd.unit.Count; i++) {
                    if (dd.CheckUnit(i)) {
                        HealUnit(dd.unit[i], per);
                    }
                }
            }
        }
        public void HealDivision(DOUBLE per) {
            for (Int32 i = 0; i < _user.divisions.player.Count; i++) {
                if (_user.divisions.player[i].leader > DataSetDef.NONINDEX) {
                    HealDivision(_user.divisions.player[i], per);
                }
            }
        }
        public int HealEnemy {
            get {
                DOUBLE turn = (DOUBLE)_user.gameData.turn;
                // The amount is the base for the current difficulty plus the square root of the
                // turn times that difficulty's coefficient, truncated to int. At turn 10 a
                // coefficient of 2.5 adds (int)(3.16 × 2.5) = 7. The difficulty must index both
                // tables.
                return ExtraConstants.AUTOHEAL_BASE_ENEMY[_user.gameData.difficulty] + (int)(turn.Sqrt * ExtraConstants.AUTOHEAL_COEF_ENEMY[_user.gameData.difficulty]);
            }
        }
        public void ExpUnit(UnitData ud, Int32 val) {
            if (ud != null) ud.AddExp(val);
        }
        // ユニット回復・回復ボーナス処理
        public void HealExp(Int32 hpadd, Int32 expadd) {
            for (Int32 i = 0; i < _user.unitData.player.Count; i++) {
                if (_user.unitData.player[i].release == 1) {
                    HealUnit(_user.unitData.player[i], hpadd);
                    // The level is read before AddExp so that a level-up can be detected, and
                    // GetStatusRefresh with the unit's dominion runs only then.
                    var level = _user.unitData.player[i].LEVEL;
                    ExpUnit(_user.unitData.player[i], expadd);
                    if (_user.unitData.player[i].LEVEL > level) {
                        _user.unitData.player[i].GetStatusRefresh(_user.unitData.player[i].dominion);
                    }
                    Debug.Log(_user.unitData.player[i].unique + "：産卵回数＝" + _user.unitData.player[i].employ);
                }
            }
        }
    }
}
