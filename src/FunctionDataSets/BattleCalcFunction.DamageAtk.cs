/*
 * Builds the attack-side damage bonus totals for one attacker against one defender entry of a
 * battle command. The totals are written into the lead unit's work lists rather than returned.
 * After a hit check it records a condition flag, then adds attack-up values by attack kind
 * (physical or the other path), by the defender's attribute and by the defender's tribe, and
 * finally fills the damage-cut list. Each list keeps four slots: slot 0 sums a value over every
 * non-null unit of the attacking division, slots 1 and 2 read the lead unit only, and slot 3 reads
 * the party data.
 */
using DataSet;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static DataSet.BattleSkillWork;

namespace FunctionDataSets
{
    /// <summary>
    /// バトル計算をする関数を格納したスクリプト
    /// </summary>
    public partial class BattleCalcFunction : FunctionDataSetBase
    {
        /// <summary>
        /// 与ダメージ計算を各攻撃属性ごとに行う
        /// </summary>
        public void CalcDamageAtk(DataSet.BattleSkillWork.BTLCommand com, int effIndex, int defIndex, int swCounter = 0)
        {
            // The attacking division. Every later read goes through units[0], so its first unit
            // must be non-null even though the sums below skip null units.
            DivisionData divAtk = com.atk;
            // asd is filled only when attackType is 0. For attackType 1 it stays null, and the
            // branch test below never reaches asd because its first operand short-circuits.
            ActiveSkillData asd = com.attackType == 0 ? divAtk.units[0].work.com.asd : null;
            // Party-level data taken from the lead unit's command work; its values feed slot 3 of
            // each list.
            PartyData pdatk = divAtk.units[0].work.com.pdatk;

            Debug.Log("CalcDamageAtk()    atk = " + divAtk.unique
                + "  def = " + divAtk.units[0].work.com.defDataList[effIndex].defData[defIndex].def.unique);

            // effIndex picks the effect entry and defIndex the defender inside it. On a miss the
            // method returns before either clear call, so valAtkDamage, valAtkDamCut, atkType and
            // condFlg[11] keep what they held before.
            if (!divAtk.units[0].work.com.defDataList[effIndex].defData[defIndex].hit) return;

            // Must run before the += steps below, because every slot of valAtkDamage is
            // accumulated onto whatever this clear leaves.
            divAtk.units[0].work.ClearValAtkDamage();
            // valAtkDam refers to the unit's own list, so the indexed += writes below land
            // directly in divAtk.units[0].work.valAtkDamage.
            List<int> valAtkDam = divAtk.units[0].work.valAtkDamage;

            // The SE008 check result is stored on the defender entry at index 11 so that the rate
            // choice near the end can read it.
            divAtk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[11] = _funcDS.skillsControlF.CheckSE008(pdatk, divAtk);

            /// 通常攻撃は「戦闘スキルワーク」と「通常攻撃ワーク」に格納されている数値を合算する
            if (com.attackType == 1 || asd.datas.category == 0)
            {
                // Physical path, taken for attackType 1 or for a skill whose category is 0. Slot 0
                // adds the first element of CalcAC029 from each non-null unit; units giving 5 and
                // 3 plus a null slot add 8.
                valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC029[0]);    // 物理攻撃購入レベル(攻撃力UP)
                valAtkDam[1] += divAtk.units[0].work.CalcSC042[0];                                  // 戦闘スキル Lv5
                // Slot 2 adds only the part of CalcSE023[0] above divAtk.resist[9] and never goes
                // negative. For example, 30 against a resist of 10 adds 20, while 30 against 40
                // adds 0.
                valAtkDam[2] += divAtk.units[0].work.CalcSE023[0] <= divAtk.resist[9] ? 0 : divAtk.units[0].work.CalcSE023[0] - divAtk.resist[9];     // 通常攻撃強化加算
                // Slot 3 uses the same AC and SC keys as slots 0 and 1, but reads them from the
                // party work.
                valAtkDam[3] += pdatk.work.CalcAC029[0] + pdatk.work.CalcSC042[0];                  // 通常攻撃加算

                // atkType 0 marks the physical path here; the attribute switch below may raise it
                // to 1.
                divAtk.units[0].work.atkType = 0;   // 判定用の攻撃タイプの格納
                Debug.Log($"物理攻撃 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
            }
            else
            {
                // Non-physical path. It mirrors the physical one with AC030, SC043 and SE024 in
                // place of AC029, SC042 and SE023, and applies the same resist[9] floor to slot 2.
                valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC030[0]);    // 術式攻撃購入レベル(攻撃力UP)
                valAtkDam[1] += divAtk.units[0].work.CalcSC043[0];                                  // 戦闘スキル Lv5
                valAtkDam[2] += divAtk.units[0].work.CalcSE024[0] <= divAtk.resist[9] ? 0 : divAtk.units[0].work.CalcSE024[0] - divAtk.resist[9];     // 通常攻撃強化加算
                valAtkDam[3] += pdatk.work.CalcAC030[0] + pdatk.work.CalcSC043[0];                  // 通常攻撃加算

                // atkType 2 marks this path. The attribute switch never changes it, since that
                // switch only replaces a 0.
                divAtk.units[0].work.atkType = 2;   // 判定用の攻撃タイプの格納
                Debug.Log($"術式攻撃 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
            }

            /// 各属性用の判定を設ける
            int atriDef = divAtk.units[0].work.com.defDataList[effIndex].defData[defIndex].attri;    // 被ダメ計算に使用する防御側の属性
            // The switch keys on the defender's attribute, not the attacker's. Each of cases 0 to
            // 5 adds its own AC and SC pair, plus AC038 and SC051, which every attributed case
            // shares.
            switch (atriDef)
            {
                case 0: // 火
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC032[0] + a.work.CalcAC038[0]);    // 火属性武器攻撃力UP + 属性攻撃購入レベル(攻撃力UP)
                    valAtkDam[1] += divAtk.units[0].work.CalcSC045[0] + divAtk.units[0].work.CalcSC051[0];  // 戦闘スキル Lv8 + 戦闘スキル Lv10
                    valAtkDam[3] += pdatk.work.CalcAC032[0] + pdatk.work.CalcAC038[0]
                                  + pdatk.work.CalcSC045[0] + pdatk.work.CalcSC051[0];                      // 通常攻撃加算
                    // The ternary turns a physical atkType 0 into 1 and leaves 2 unchanged. After
                    // this switch, physical against an attributed defender is 1 and the other path
                    // stays 2.
                    divAtk.units[0].work.atkType = divAtk.units[0].work.atkType != 0 ? divAtk.units[0].work.atkType : 1;   // 判定用の攻撃タイプの格納
                    Debug.Log($"火 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case 1: // 水
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC033[0] + a.work.CalcAC038[0]);    // 水属性武器攻撃力UP + 属性攻撃購入レベル(攻撃力UP)
                    valAtkDam[1] += divAtk.units[0].work.CalcSC046[0] + divAtk.units[0].work.CalcSC051[0];  // 戦闘スキル Lv8 + 戦闘スキル Lv10
                    valAtkDam[3] += pdatk.work.CalcAC033[0] + pdatk.work.CalcAC038[0]
                                  + pdatk.work.CalcSC046[0] + pdatk.work.CalcSC051[0];                      // 通常攻撃加算
                    divAtk.units[0].work.atkType = divAtk.units[0].work.atkType != 0 ? divAtk.units[0].work.atkType : 1;   // 判定用の攻撃タイプの格納
                    Debug.Log($"水 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case 2: // 風
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC034[0] + a.work.CalcAC038[0]);    // 風属性武器攻撃力UP + 属性攻撃購入レベル(攻撃力UP)
                    valAtkDam[1] += divAtk.units[0].work.CalcSC047[0] + divAtk.units[0].work.CalcSC051[0];  // 戦闘スキル Lv8 + 戦闘スキル Lv10
                    valAtkDam[3] += pdatk.work.CalcAC034[0] + pdatk.work.CalcAC038[0]
                                  + pdatk.work.CalcSC047[0] + pdatk.work.CalcSC051[0];                      // 通常攻撃加算
                    divAtk.units[0].work.atkType = divAtk.units[0].work.atkType != 0 ? divAtk.units[0].work.atkType : 1;   // 判定用の攻撃タイプの格納
                    Debug.Log($"風 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case 3: // 土
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC035[0] + a.work.CalcAC038[0]);    // 土属性武器攻撃力UP + 属性攻撃購入レベル(攻撃力UP)
                    valAtkDam[1] += divAtk.units[0].work.CalcSC048[0] + divAtk.units[0].work.CalcSC051[0];  // 戦闘スキル Lv8 + 戦闘スキル Lv10
                    valAtkDam[3] += pdatk.work.CalcAC035[0] + pdatk.work.CalcAC038[0]
                                  + pdatk.work.CalcSC048[0] + pdatk.work.CalcSC051[0];                      // 通常攻撃加算
                    divAtk.units[0].work.atkType = divAtk.units[0].work.atkType != 0 ? divAtk.units[0].work.atkType : 1;   // 判定用の攻撃タイプの格納
                    Debug.Log($"土 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case 4: // 光
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC036[0] + a.work.CalcAC038[0]);    // 光属性武器攻撃力UP + 属性攻撃購入レベル(攻撃力UP)
                    valAtkDam[1] += divAtk.units[0].work.CalcSC049[0] + divAtk.units[0].work.CalcSC051[0];  // 戦闘スキル Lv8 + 戦闘スキル Lv10
                    valAtkDam[3] += pdatk.work.CalcAC036[0] + pdatk.work.CalcAC038[0]
                                  + pdatk.work.CalcSC049[0] + pdatk.work.CalcSC051[0];                      // 通常攻撃加算
                    divAtk.units[0].work.atkType = divAtk.units[0].work.atkType != 0 ? divAtk.units[0].work.atkType : 1;   // 判定用の攻撃タイプの格納
                    Debug.Log($"光 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case 5: // 闇
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC037[0] + a.work.CalcAC038[0]);    // 闇属性武器攻撃力UP + 属性攻撃購入レベル(攻撃力UP)
                    valAtkDam[1] += divAtk.units[0].work.CalcSC050[0] + divAtk.units[0].work.CalcSC051[0];  // 戦闘スキル Lv8 + 戦闘スキル Lv10
                    valAtkDam[3] += pdatk.work.CalcAC037[0] + pdatk.work.CalcAC038[0]
                                  + pdatk.work.CalcSC050[0] + pdatk.work.CalcSC051[0];                      // 通常攻撃加算
                    divAtk.units[0].work.atkType = divAtk.units[0].work.atkType != 0 ? divAtk.units[0].work.atkType : 1;   // 判定用の攻撃タイプの格納
                    Debug.Log($"闇 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                // Any attribute outside 0 to 5, including negative values, lands here. This case
                // adds AC031 and SC044 with the shared AC038 and SC051, but leaves atkType as the
                // attack-kind branch set it.
                default:    // 無
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC031[0] + a.work.CalcAC038[0]);    // 無属性武器攻撃力UP + 属性攻撃購入レベル(攻撃力UP)
                    valAtkDam[1] += divAtk.units[0].work.CalcSC044[0] + divAtk.units[0].work.CalcSC051[0];  // 戦闘スキル Lv8 + 戦闘スキル Lv10
                    valAtkDam[3] += pdatk.work.CalcAC031[0] + pdatk.work.CalcAC038[0]
                                  + pdatk.work.CalcSC044[0] + pdatk.work.CalcSC051[0];                      // 通常攻撃加算
                    Debug.Log($"無 atkType = {divAtk.units[0].work.atkType}    val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
            }

            /// 各種族用の判定を設ける
            string tribeDef = divAtk.units[0].work.com.defDataList[effIndex].defData[defIndex].def.units[0].tribe;    // 被ダメ計算に使用する防御側の種族
            // The tribe comes from the defender division's first unit and is matched as an exact
            // string. Each match adds its AC value to slot 0, its SA value from the lead unit to
            // slot 1, and both values from the party work to slot 3, leaving slot 2 and atkType
            // untouched.
            switch (tribeDef)
            {
                case "自然":
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC013[0]);   // 対自然攻撃力UP
                    valAtkDam[1] += divAtk.units[0].work.CalcSA014[0];
                    valAtkDam[3] += pdatk.work.CalcAC013[0] + pdatk.work.CalcSA014[0];
                    Debug.Log($"自然(AC013, SA014)      val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case "水棲":
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC014[0]);   // 対水棲攻撃力UP
                    valAtkDam[1] += divAtk.units[0].work.CalcSA015[0];
                    valAtkDam[3] += pdatk.work.CalcAC014[0] + pdatk.work.CalcSA015[0];
                    Debug.Log($"水棲(AC014, SA015)      val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case "不死":
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC015[0]);   // 対不死攻撃力UP
                    valAtkDam[1] += divAtk.units[0].work.CalcSA016[0];
                    valAtkDam[3] += pdatk.work.CalcAC015[0] + pdatk.work.CalcSA016[0];
                    Debug.Log($"不死(AC015, SA016)      val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case "変異":
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC016[0]);   // 対変異攻撃力UP
                    valAtkDam[1] += divAtk.units[0].work.CalcSA017[0];
                    valAtkDam[3] += pdatk.work.CalcAC016[0] + pdatk.work.CalcSA017[0];
                    Debug.Log($"変異(AC016, SA017)      val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case "器物":
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC017[0]);   // 対器物攻撃力UP
                    valAtkDam[1] += divAtk.units[0].work.CalcSA018[0];
                    valAtkDam[3] += pdatk.work.CalcAC017[0] + pdatk.work.CalcSA018[0];
                    Debug.Log($"器物(AC017, SA018)      val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                case "竜族":
                    valAtkDam[0] += divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC018[0]);   // 対竜族攻撃力UP
                    valAtkDam[1] += divAtk.units[0].work.CalcSA019[0];
                    valAtkDam[3] += pdatk.work.CalcAC018[0] + pdatk.work.CalcSA019[0];
                    Debug.Log($"竜族(AC018, SA019)      val" + string.Join(", val", valAtkDam.Select((value, index) => $"[{index}]{value}").ToArray()));
                    break;
                // A tribe string with no matching case, or null, adds nothing.
                default:
                    break;
            }

            // ---------------------------------------------
            // S008 - 殲撃
            int slpDamRate = divAtk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[11] ? 1250 : 1000;    // 眠りダメージ増加率%
            Debug.Log($"slpDamRate = {slpDamRate}");

            // Clears the cut list before its slots are set. Slots 0, 1 and 3 are assigned
            // outright, so slot 2 keeps whatever this clear leaves.
            divAtk.units[0].work.ClearValAtkDamCut();

            // 与ダメージカットLv(通常攻撃)
            divAtk.units[0].work.valAtkDamCut[0] = divAtk.units.Where(a => a != null).Sum(a => a.work.CalcAC003[0]);    // ダメージカットUP
            // Lead unit only: SA004 plus SC007.
            divAtk.units[0].work.valAtkDamCut[1] = divAtk.units[0].work.CalcSA004[0] + divAtk.units[0].work.CalcSC007[0];         // 戦闘スキル Lv2 + 粉砕
            // Party work: the same three keys added together in one slot.
            divAtk.units[0].work.valAtkDamCut[3] = pdatk.work.CalcAC003[0] + pdatk.work.CalcSA004[0] + pdatk.work.CalcSC007[0];

            Debug.Log($"valAtkDamCut" + string.Join(", valAtkDamCut", divAtk.units[0].work.valAtkDamCut.Select((value, index) => $"[{index}]{value}").ToArray()));
        }
    }
}
