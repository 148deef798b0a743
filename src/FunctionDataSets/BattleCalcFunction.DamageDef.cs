/*
 * Computes a defender's damage-reduction values for one hit of a battle command and stores them on
 * the first unit of the defending division. The defense list is cleared, then built up in two
 * passes: a physical or magic block chosen by attack type, then an elemental block chosen by the
 * hit's attribute. A separate damage-cut list is then rebuilt from scratch. Both lists live in
 * def.units[0].work, so later damage steps read them from there after this method runs.
 */
using DataSet;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static BattleUtil;

namespace FunctionDataSets
{
    /// <summary>バトル計算ファンクションデータセットクラス</summary>
    public partial class BattleCalcFunction : FunctionDataSetBase
    {
        /// <summary>
        /// effIndex selects the effect entry in com.defDataList and defIndex the defender within
        /// it; both are used as direct indexes, so they must be in range for the command.
        /// </summary>
        public void CalcDamageDef(BattleSkillWork.BTLCommand com, int effIndex, int defIndex)
        {
            DivisionData def = com.defDataList[effIndex].defData[defIndex].def;
            // The skill is taken only for active-skill commands; for every other attack type skl
            // stays null.
            ActiveSkillData skl = com.attackType != OTHER_LST_TYP.ACTIVE_SKILL ? null : com.asd;
            PartyData defPdd = com.pddef;
            Debug.Log("CalcDamageDef()    atk = " + com.atk.unique + "  def = " + def.unique);

            // A missed hit returns before anything is cleared, so the defender's work lists keep
            // whatever values they already held.
            if (!com.defDataList[effIndex].defData[defIndex].hit)
            {
                return;
            }

            //--------------------------------
            //物理防御
            //--------------------------------
            def.units[0].work.ClearValDefDamage();
            // val refers to the stored list itself, so each += below writes straight into the
            // defender's values; the clear above is needed because every slot is added to rather
            // than assigned.
            List<int> val = def.units[0].work.valDefDamage;

            // Normal attacks are tested first, so the skill's category is read only when the
            // attack is not a normal attack.
            if (com.attackType == OTHER_LST_TYP.NORMAL_ATTACK || skl.datas.category == CATEGORY.PHYSICS)
            {
                //物理攻撃
                val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC039[0]);
                val[1] += def.units[0].work.CalcSC052[0];
                // Slot 2 is the status value reduced by resist[9] and floored at zero: a value of
                // 30 with resist 10 adds 20, while resist 40 adds 0. Only this block and its magic
                // counterpart write slot 2.
                val[2] += def.units[0].work.CalcSE025[0] <= def.resist[9] ? 0 : def.units[0].work.CalcSE025[0] - def.resist[9];
                // Slot layout used throughout: slot 0 sums a value over every non-null unit, slot
                // 1 takes the first unit only, and slot 3 takes the party's combined value.
                val[3] += defPdd.work.CalcAC039[0] + defPdd.work.CalcSC052[0];
                Debug.Log("物理防御    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
            }
            else
            {
                //術式攻撃
                val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC040[0]);
                val[1] += def.units[0].work.CalcSC052[0];
                val[2] += def.units[0].work.CalcSE026[0] <= def.resist[9] ? 0 : def.units[0].work.CalcSE026[0] - def.resist[9];
                val[3] += defPdd.work.CalcAC040[0] + defPdd.work.CalcSC052[0];
                Debug.Log("術式防御    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
            }

            // Attributes 0 to 5 each add their own element-specific terms, and every branch also
            // adds the AC048 and SC061 terms they all share.
            switch (com.defDataList[effIndex].defData[defIndex].attri)
            {
                //0:火 1:水 2:風 3:土 4:光 5:闇 99:無
                case 0:
                    //火
                    val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC042[0] + a.work.CalcAC048[0]);
                    val[1] += def.units[0].work.CalcSC055[0] + def.units[0].work.CalcSC061[0];
                    val[3] += (defPdd.work.CalcAC042[0] + defPdd.work.CalcAC048[0] + defPdd.work.CalcSC055[0] + defPdd.work.CalcSC061[0]);
                    Debug.Log("火    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    break;
                case 1:
                    //水
                    val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC043[0] + a.work.CalcAC048[0]);
                    val[1] += def.units[0].work.CalcSC056[0] + def.units[0].work.CalcSC061[0];
                    val[3] += (defPdd.work.CalcAC043[0] + defPdd.work.CalcAC048[0] + defPdd.work.CalcSC056[0] + defPdd.work.CalcSC061[0]);
                    Debug.Log("水    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    break;
                case 2:
                    //風
                    val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC044[0] + a.work.CalcAC048[0]);
                    val[1] += def.units[0].work.CalcSC057[0] + def.units[0].work.CalcSC061[0];
                    val[3] += (defPdd.work.CalcAC044[0] + defPdd.work.CalcAC048[0] + defPdd.work.CalcSC057[0] + defPdd.work.CalcSC061[0]);
                    Debug.Log("風    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    break;
                case 3:
                    //土
                    val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC045[0] + a.work.CalcAC048[0]);
                    val[1] += def.units[0].work.CalcSC058[0] + def.units[0].work.CalcSC061[0];
                    val[3] += (defPdd.work.CalcAC045[0] + defPdd.work.CalcAC048[0] + defPdd.work.CalcSC058[0] + defPdd.work.CalcSC061[0]);
                    Debug.Log("土    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    break;
                case 4:
                    //光
                    val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC046[0] + a.work.CalcAC048[0]);
                    val[1] += def.units[0].work.CalcSC059[0] + def.units[0].work.CalcSC061[0];
                    val[3] += (defPdd.work.CalcAC046[0] + defPdd.work.CalcAC048[0] + defPdd.work.CalcSC059[0] + defPdd.work.CalcSC061[0]);
                    Debug.Log("光    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    break;
                case 5:
                    //闇
                    val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC047[0] + a.work.CalcAC048[0]);
                    val[1] += def.units[0].work.CalcSC060[0] + def.units[0].work.CalcSC061[0];
                    val[3] += (defPdd.work.CalcAC047[0] + defPdd.work.CalcAC048[0] + defPdd.work.CalcSC060[0] + defPdd.work.CalcSC061[0]);
                    Debug.Log("闇    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    break;
                // Any attribute other than 0 to 5 lands here, including 99 and any unlisted code.
                default:
                    //無
                    val[0] += def.units.Where(a => a != null).Sum(a => a.work.CalcAC041[0] + a.work.CalcAC048[0]);
                    val[1] += (def.units[0].work.CalcSC054[0] + def.units[0].work.CalcSC061[0]);
                    val[3] += (defPdd.work.CalcAC041[0] + defPdd.work.CalcAC048[0] + defPdd.work.CalcSC054[0] + defPdd.work.CalcSC061[0]);
                    Debug.Log("無    val" + string.Join(", val", val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    break;
            }

            //--------------------------------
            //ダメージカット
            //--------------------------------
            def.units[0].work.ClearValDefDamCut();
            // These are plain assignments after the clear, so damage cut is rebuilt on each call
            // rather than accumulated; slot 2 is never written and keeps its cleared value.
            def.units[0].work.valDefDamCut[0] = def.units.Where(a => a != null).Sum(a => a.work.CalcAB001[0]);
            def.units[0].work.valDefDamCut[1] = def.units[0].work.CalcSC001[0];
            def.units[0].work.valDefDamCut[3] = defPdd.work.CalcAB001[0] + defPdd.work.CalcSC001[0];

            // When condition flag 10 is set for this hit, SE018 is subtracted from the unit and
            // party slots, so those slots can fall below zero if SE018 exceeds them.
            if (com.defDataList[effIndex].defData[defIndex].condFlg[10])
            {
                def.units[0].work.valDefDamCut[1] -= def.units[0].work.CalcSE018[0];
                def.units[0].work.valDefDamCut[3] -= defPdd.work.CalcSE018[0];
            }
            Debug.Log("valDefDamCut" + string.Join(", valDefDamCut", def.units[0].work.valDefDamCut.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
        }
    }
}
