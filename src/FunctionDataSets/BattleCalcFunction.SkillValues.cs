/*
 * Adds precomputed skill-effect values from unit and party work data into integer lists used by
 * battle calculations. Most methods take a party, a division and a caller-owned list: val[0] gets
 * the sum of one work value over every non-null unit slot, val[1] gets a value from units[0] only
 * (marked 柱), and val[3] gets the party's own work value. None of these methods writes val[2], and
 * they add rather than assign, so the caller decides when the list is reset. The AG methods range
 * over every division that GetBattleMember(pdatk, true, false) returns instead of one division.
 * The SA009 to SA012 methods build and return a new list, merging each unit's two-element work
 * lists with SetList2List.
 */
namespace FunctionDataSets {
    using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;

    public partial class BattleCalcFunction : FunctionDataSetBase {

        /// <summary>
        /// 再起
        /// </summary>
        public void GetValueAvoid(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // Null slots are filtered out before summing, so empty slots add nothing and a
            // division with no units adds 0. Only element [0] of each CalcAC022 list is read.
            val[0] += def.units.Where(a => a != null).Sum(a=>a.work.CalcAC022[0]);
            val[1] += def.units[0].work.CalcSC013[0];   //柱

            // Both party-level terms go into the same slot; for example, AC022 = 5 and SC013 = 10
            // adds 15 to val[3].
            val[3] += (pddef.work.CalcAC022[0] + pddef.work.CalcSC013[0]);  //チーム
        }

        /// <summary>
        /// 潜伏
        /// </summary>
        public void GetValueHide(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // Same three-slot layout as GetValueAvoid, using AB003 for every unit and SC012 for
            // the leader and the party.
            val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAB003[0]);
            val[1] += def.units[0].work.CalcSC012[0];   //柱

            val[3] += (pddef.work.CalcAB003[0] + pddef.work.CalcSC012[0]);  //チーム
        // Debug output of each term that fed val. pddef and def were already dereferenced above
        // this line.
        Debug.Log("GetValueHide()    潜伏    " + (pddef == null ? "pddef = null    " + ((def == null) ? "def = null" : def.unique) : pddef.unique));
        Debug.Log("def.units[0].work.CalcAB003[0]=" + def.units[0].work.CalcAB003[0]);
        // Slots 1 to 5 are null-checked one by one here, so this logging expects the units
        // collection to have at least six slots.
        Debug.Log("def.units[1].work.CalcAB003[0]=" + ((def.units[1] == null)? "null" : def.units[1].work.CalcAB003[0].ToString()));
        Debug.Log("def.units[2].work.CalcAB003[0]=" + ((def.units[2] == null)? "null" : def.units[2].work.CalcAB003[0].ToString()));
        Debug.Log("def.units[3].work.CalcAB003[0]=" + ((def.units[3] == null)? "null" : def.units[3].work.CalcAB003[0].ToString()));
        Debug.Log("def.units[4].work.CalcAB003[0]=" + ((def.units[4] == null)? "null" : def.units[4].work.CalcAB003[0].ToString()));
        Debug.Log("def.units[5].work.CalcAB003[0]=" + ((def.units[5] == null)? "null" : def.units[5].work.CalcAB003[0].ToString()));
        Debug.Log("def.units[0].work.CalcSC012[0]=" + def.units[0].work.CalcSC012[0]);
        Debug.Log("pddef.work.CalcAB003[0]=" + pddef.work.CalcAB003[0]);
        Debug.Log("pddef.work.CalcSC012[0]=" + pddef.work.CalcSC012[0]);
        }

        /// <summary>
        /// 必殺
        /// </summary>
        public void GetValueDeadly(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            // Attack-side variant of the same pattern: AC001 is summed over the attacking
            // division's units, and SC005 comes from its leader and the party.
            val[0] += atk.units.Where(a => a != null).Sum(a => a.work.CalcAC001[0]);
            val[1] += atk.units[0].work.CalcSC005[0];   //柱

            val[3] += (pdatk.work.CalcAC001[0] + pdatk.work.CalcSC005[0]);  //チーム
        }

        /// <summary>
        /// 必中
        /// </summary>
        public void GetValueAscertain(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // AC023 is summed over units, and SC014 comes from the leader and the party. val[3]
            // adds both party terms.
            val[0] += def.units.Where(a => a != null).Sum(a=>a.work.CalcAC023[0]);
            val[1] += def.units[0].work.CalcSC014[0];   //柱

            val[3] += (pddef.work.CalcAC023[0] + pddef.work.CalcSC014[0]);  //チーム
        }

        /// <summary>
        /// 特殊防御
        /// </summary>
        public void GetValueBlockSkill(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // AC019 is summed over units, and SC002 comes from the leader and the party. Slots are
            // laid out the same way as in GetValueAvoid.
            val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC019[0]);
            val[1] += def.units[0].work.CalcSC002[0];   //柱

            val[3] += (pddef.work.CalcAC019[0] + pddef.work.CalcSC002[0]);  //チーム
        }

        /// <summary>
        /// 特殊耐性
        /// </summary>
        public void GetValueResistSkill(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
        }

        /// <summary>
        /// 単体回復:折衷
        /// </summary>
        public void GetValueRecoverySkillSB001(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // Recovery variants have no per-unit term. Only the leader's SB001 goes into val[1],
            // and the party's SB001 goes into val[3].
            val[1] += def.units[0].work.CalcSB001[0];   //柱
            val[3] += pddef.work.CalcSB001[0];  //チーム
        }

        /// <summary>
        /// 単体回復:対象選択効果アップ
        /// </summary>
        public void GetValueRecoverySkillSB002(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // Same shape as SB001, using SB002.
            val[1] += def.units[0].work.CalcSB002[0];   //柱
            val[3] += pddef.work.CalcSB002[0];  //チーム
        }

        /// <summary>
        /// 単体回復:対象選択射程アップ
        /// </summary>
        public void GetValueRecoverySkillSB003(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // Same shape as SB001, using SB003.
            val[1] += def.units[0].work.CalcSB003[0];   //柱
            val[3] += pddef.work.CalcSB003[0];  //チーム
        }

        /// <summary>
        /// 範囲回復:チーム回復効果アップ
        /// </summary>
        public void GetValueRecoverySkillSC003(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // Range recovery uses SC003 from the leader and the party, with no unit sum.
            val[1] += def.units[0].work.CalcSC003[0];   //柱
            val[3] += pddef.work.CalcSC003[0];  //チーム
        }

        /// <summary>
        /// HP吸収回復:チーム回復効果アップ
        /// </summary>
        public void GetValueRecoverySkillSC004(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // HP-absorb recovery uses SC004 from the leader and the party.
            val[1] += def.units[0].work.CalcSC004[0];   //柱
            val[3] += pddef.work.CalcSC004[0];  //チーム
        }

        /// <summary>
        /// 命中アップ技:射程アップ
        /// </summary>
        public void GetValueAddAccuracyAC006(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            // Only val[0] is written: the sum of AC006 over the non-null units in atk.
            val[0] += atk.units.Where(a => a != null).Sum(a=>a.work.CalcAC006[0]); //柱スキル
        }

        /// <summary>
        /// 命中アップ技:命中アップ
        /// </summary>
        public void GetValueAddAccuracySC008(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            // No per-unit sum here. SC008 comes from the leader and the party only.
            val[1] += atk.units[0].work.CalcSC008[0];   //柱
            val[3] += pdatk.work.CalcSC008[0];  //チーム
        }

        /// <summary>
        /// 攻撃参照上昇技:射程アップ
        /// </summary>
        public void GetValueAddPowerSA021(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            // SA021, SA022 and SA023, along with SC017 and SC018 below, all follow this
            // leader-plus-party pattern without a val[0] term.
            val[1] += atk.units[0].work.CalcSA021[0];   //柱
            val[3] += pdatk.work.CalcSA021[0];  //チーム
        }

        /// <summary>
        /// 攻撃参照上昇技:命中アップ   
        /// </summary>
        public void GetValueAddAccuracySA022(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            val[1] += atk.units[0].work.CalcSA022[0];   //柱
            val[3] += pdatk.work.CalcSA022[0];  //チーム
        }

        /// <summary>
        /// 攻撃参照上昇技:攻撃パワーアップ
        /// </summary>
        public void GetValueAddPowerSA023(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            val[1] += atk.units[0].work.CalcSA023[0];   //柱
            val[3] += pdatk.work.CalcSA023[0];  //チーム
        }

        /// <summary>
        /// 攻撃防御上昇型複合:攻撃参照上昇技
        /// </summary>
        public void GetValueAddPowerSC017(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            val[1] += atk.units[0].work.CalcSC017[0];   //柱
            val[3] += pdatk.work.CalcSC017[0];  //チーム
        }

        /// <summary>
        /// 攻撃上昇:攻撃参照上昇技
        /// </summary>
        public void GetValueAddPowerSC018(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            val[1] += atk.units[0].work.CalcSC018[0];   //柱
            val[3] += pdatk.work.CalcSC018[0];  //チーム
        }

        /// <summary>
        /// 発動スキル:攻撃
        /// </summary>
        public void GetValueAddPowerSC019(DataSet.PartyData pdatk, DataSet.DivisionData atk, List<int> val) {
            // val[0] sums AB004 over the units, while val[1] and val[3] use SC019, so the unit
            // term and the leader/party terms come from different work lists.
            val[0] += atk.units.Where(a => a != null).Sum(a => a.work.CalcAB004[0]); //柱スキル
            val[1] += atk.units[0].work.CalcSC019[0];   //柱
            val[3] += pdatk.work.CalcSC019[0];  //チーム
        }

        /// <summary>
        /// 回避デバフ
        /// </summary>
        public void GetValueSubAccuracy(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // val[3] receives only the party's SC015. Unlike GetValueAvoid, no party-level value
            // for the per-unit AC024 is added.
            val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC024[0]); //柱スキル
            val[1] += def.units[0].work.CalcSC015[0];   //柱
            val[3] += pddef.work.CalcSC015[0];          //チーム
        }

        /// <summary>
        /// 防御デバフ
        /// </summary>
        public void GetValueSkillAD008(DataSet.PartyData pddef, DataSet.DivisionData def, List<int> val) {
            // Writes val[0] only. AB008 is the same per-unit value that GetValueSC024 adds.
            val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAB008[0]); //柱スキル
        }

        /// <summary>
        /// 物攻アップ
        /// </summary>
        public void GetValueAG001(DataSet.PartyData pdatk, List<int> val) {
            // Gets the party's divisions with flags (true, false). The number of divisions summed
            // depends on what GetBattleMember returns.
            var units = GetBattleMember(pdatk, true, false);

            for(int i = 0; i < units.Count; i++) {
                // Sums over every division in the list. For example, two divisions whose units'
                // AG001 values total 3 and 4 add 7 to val[0].
                val[0] += units[i].units.Where(a => a != null).Sum(a => a.work.CalcAG001[0]);
            }

            // Party-level AG001 goes into val[3]. val[1] is not touched by the AG methods.
            val[3] += pdatk.work.CalcAG001[0];
        }

        /// <summary>
        /// 魔攻アップ
        /// </summary>
        public void GetValueAG002(DataSet.PartyData pdatk, List<int> val) {
            // Same as GetValueAG001, using AG002 for both the unit total and the party term.
            var units = GetBattleMember(pdatk, true, false);

            for(int i = 0; i < units.Count; i++) {
                val[0] += units[i].units.Where(a => a != null).Sum(a => a.work.CalcAG002[0]);
            }

            val[3] += pdatk.work.CalcAG002[0];
        }

        /// <summary>
        /// 防御アップ
        /// </summary>
        public void GetValueAG003(DataSet.PartyData pdatk, List<int> val) {
            // Same as GetValueAG001, using AG003 for both the unit total and the party term.
            var units = GetBattleMember(pdatk, true, false);

            for(int i = 0; i < units.Count; i++) {
                val[0] += units[i].units.Where(a => a != null).Sum(a => a.work.CalcAG003[0]);
            }

            val[3] += pdatk.work.CalcAG003[0];
        }

        /// <summary>
        /// 追撃発動
        /// </summary>
        public List<int> GetValueSA009(DataSet.PartyData pdatk) {
            List<int> val = DataSetDef.SetInitialize<int>(2, 0);
            var units = GetBattleMember(pdatk, true, false);

            for (int p = 0; p < units.Count; p++) {
                Debug.Log("pdatk.division[" + p + "] = " + units[p].unique);
                for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++) {
                    // Skips empty slots and units whose index is at or below NONINDEX, so only
                    // units that pass both checks contribute.
                    if (units[p].units[i]==null || units[p].units[i].index <= DataSetDef.NONINDEX) { continue; }
                    Debug.Log("pdatk.division[" + p + "].units[" + i + "] = " + pdatk.division[p].units[i].unique);
                    Debug.Log("AC009(" + units[p].units[i].work.CalcAC009[0] + "/" + units[p].units[i].work.CalcAC009[1] + ")");
                    Debug.Log("SA009(" + units[p].units[i].work.CalcSA009[0] + "/" + units[p].units[i].work.CalcSA009[1] + ")");
                    // Each unit contributes both its AC009 and SA009 lists in 加算 mode. val is
                    // replaced by whatever SetList2List returns, so the reassignment must be kept.
                    val = DataSetDef.SetList2List(val, units[p].units[i].work.CalcAC009, DataSetDef.ENUM_SETPOWVAL.加算);
                    val = DataSetDef.SetList2List(val, units[p].units[i].work.CalcSA009, DataSetDef.ENUM_SETPOWVAL.加算);
                }
            }
            Debug.Log("pd SA009(" + pdatk.work.CalcSA009[0] + "/" + pdatk.work.CalcSA009[1] + ")");
            // The party's own SA009 is merged after all units, and the result goes back to the
            // caller.
            val = DataSetDef.SetList2List(val, pdatk.work.CalcSA009, DataSetDef.ENUM_SETPOWVAL.加算);
            Debug.Log("GetValueSA009()　最終値  val(" + val[0] + ", " + val[1] + ")");
            return val;
        }

        /// <summary>
        /// 反撃発動
        /// </summary>
        public List<int> GetValueSA010(DataSet.PartyData pdatk) {
            // Follow-up attack variant of GetValueSA009 with the same flow but no logging: AC010
            // and SA010 per unit, then the party's SA010.
            List<int> val = DataSetDef.SetInitialize<int>(2, 0);
            var units = GetBattleMember(pdatk, true, false);

            for (int p = 0; p < units.Count; p++) {
                for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++) {
                    // Uses the same slot filter as GetValueSA009: null slots and units with index
                    // at or below NONINDEX are skipped.
                    if (units[p].units[i]==null || units[p].units[i].index <= DataSetDef.NONINDEX) { continue; }
                    val = DataSetDef.SetList2List(val, units[p].units[i].work.CalcAC010, DataSetDef.ENUM_SETPOWVAL.加算);
                    val = DataSetDef.SetList2List(val, units[p].units[i].work.CalcSA010, DataSetDef.ENUM_SETPOWVAL.加算);
                }
            }
            // The party-level SA010 is merged last, after every division's units.
            val = DataSetDef.SetList2List(val, pdatk.work.CalcSA010, DataSetDef.ENUM_SETPOWVAL.加算);
            return val;
        }

        /// <summary>
        /// 連撃発動
        /// </summary>
        public List<int> GetValueSA011(DataSet.PartyData pdatk) {
            // Same flow as GetValueSA010, merging AC011 and SA011 per unit and then the party's
            // SA011.
            List<int> val = DataSetDef.SetInitialize<int>(2, 0);
            var units = GetBattleMember(pdatk, true, false);

            for (int p = 0; p < units.Count; p++) {
                for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++) {
                    if (units[p].units[i]==null || units[p].units[i].index <= DataSetDef.NONINDEX) { continue; }
                    val = DataSetDef.SetList2List(val, units[p].units[i].work.CalcAC011, DataSetDef.ENUM_SETPOWVAL.加算);
                    val = DataSetDef.SetList2List(val, units[p].units[i].work.CalcSA011, DataSetDef.ENUM_SETPOWVAL.加算);
                }
            }
            val = DataSetDef.SetList2List(val, pdatk.work.CalcSA011, DataSetDef.ENUM_SETPOWVAL.加算);
            return val;
        }

        /// <summary>
        /// 布石発動
        /// </summary>
        public List<int> GetValueSA012(DataSet.PartyData pdatk) {
            // Same flow as GetValueSA010, merging AC012 and SA012 per unit and then the party's
            // SA012.
            List<int> val = DataSetDef.SetInitialize<int>(2, 0);
            var units = GetBattleMember(pdatk, true, false);

            for (int p = 0; p < units.Count; p++) {
                for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++) {
                    if (units[p].units[i]==null || units[p].units[i].index <= DataSetDef.NONINDEX) { continue; }
                    val = DataSetDef.SetList2List(val, units[p].units[i].work.CalcAC012, DataSetDef.ENUM_SETPOWVAL.加算);
                    val = DataSetDef.SetList2List(val, units[p].units[i].work.CalcSA012, DataSetDef.ENUM_SETPOWVAL.加算);
                }
            }
            val = DataSetDef.SetList2List(val, pdatk.work.CalcSA012, DataSetDef.ENUM_SETPOWVAL.加算);
            return val;
        }

        /// <summary>
        /// 裁き:間接攻撃耐性デバフ骨皇以外
        /// </summary>
        public void GetValueSC023(DataSet.PartyData pd, DataSet.DivisionData dd, List<int> val) {
            // Takes generic pd/dd parameters so the same code serves either side. AB007 is summed
            // over units, and SC023 comes from the leader and the party.
            val[0] += dd.units.Where(a => a != null).Sum(a => a.work.CalcAB007[0]); //柱スキル
            val[1] += dd.units[0].work.CalcSC023[0];   //柱
            val[3] += pd.work.CalcSC023[0];         //チーム
        }

        /// <summary>
        /// 裁き:攻撃耐性デバフ
        /// </summary>
        public void GetValueSC024(DataSet.PartyData pd, DataSet.DivisionData dd, List<int> val) {
            // AB008 is summed over units, and SC024 comes from the leader and the party. units[0]
            // must be non-null.
            val[0] += dd.units.Where(a => a != null).Sum(a => a.work.CalcAB008[0]); //柱スキル
            val[1] += dd.units[0].work.CalcSC024[0];   //柱
            val[3] += pd.work.CalcSC024[0];         //チーム
        }

        /// <summary>
        /// 命中アップ技:射程アップ
        /// </summary>
        public void GetValueSC030(DataSet.PartyData pd, DataSet.DivisionData dd, List<int> val) {
            // AC027 is summed over units, and SC030 comes from the leader and the party, using the
            // same slot layout as the other three-term methods.
            val[0] += dd.units.Where(a => a != null).Sum(a => a.work.CalcAC027[0]); //柱スキル
            val[1] += dd.units[0].work.CalcSC030[0];   //柱
            val[3] += pd.work.CalcSC030[0];         //チーム
        }

    }
}
