/*
 * Gives battle-calculation helpers for turn order and battle members: integer aliases for attack
 * types and enums tied to the active-skill definitions, a per-action record (BTLInitiative) and a
 * record of skills that fired (RunActiveSkill). GetBattleMember is the common filter for a party's
 * divisions, and ExecCalcPassiveSkillCalcAll uses it to compute passives for every unit, reserves
 * included. DeathUnitProc zeroes HP, updates kill and death counts, and strips SC/SE skills and
 * barriers. Skill and recast work is passed on to the _funcDS and _user members this class
 * inherits.
 */
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using SkillConfig;

namespace FunctionDataSets
{
    // BattleCalcFunction: 行動順（イニシアティブ）・戦闘メンバー関係の型と補助処理
    public partial class BattleCalcFunction : FunctionDataSetBase
    {
        /// <summary>攻撃の種類（BTLCommand.attackType） 0:アクティブスキル 1:反撃</summary>
        public static class ATKTYPE
        {
            /// <summary>
            /// ATKTYPE and AttackType hold the same two values, so either can be compared with
            /// BTLCommand.attackType.
            /// </summary>
            public const int ACTIVE = (int)SkillConfig.AttackType.Normal;
            public const int COUNTER = (int)SkillConfig.AttackType.Counter;
        }

        /// <summary>攻撃の種類（BTLCommand.attackType）</summary>
        public static class AttackType
        {
            public const int NORMAL = (int)SkillConfig.AttackType.Normal;
            public const int COUNTER = (int)SkillConfig.AttackType.Counter;
        }

        /// <summary>アクティブスキルの区分（ActiveSkillDataSet.category）</summary>
        public enum SKILLCATEGORY
        {
            /// <summary>
            /// The members take their values from DataSetDef's category enum, so a stored category
            /// number compares directly against these names.
            /// </summary>
            GENERAL = DataSetDef.ENUM_ACTIVESKILLDATASET_CATEGORY.物理,
            MAGIC = DataSetDef.ENUM_ACTIVESKILLDATASET_CATEGORY.魔法,
        }

        /// <summary>アクティブスキルの効果（ActiveSkillDataSet.type）</summary>
        public enum TARGDEFALL
        {
            OTHER = DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.他,
            DAMAGE = DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.攻撃,
            HEAL = DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.回復,
            ASSIST = DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.支援,
            ABNORMAL = DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.異常,
        }

        /// <summary>BOOL型リストの比較演算モード</summary>
        public enum CalcBoolListMode
        {
            /// <summary>
            /// These are the combine modes for bool lists: OR, AND and XOR, numbered from 0.
            /// </summary>
            論理和 = 0,
            論理積,
            排他的論理和,
        }

        /// <summary>
        /// 行動順データ（1回の行動：攻撃部隊、対象、使用するアクティブスキル）
        /// </summary>
        public class BTLInitiative
        {
            public DivisionData atk;        // 行動する部隊
            /// <summary>
            /// An action has separate ally and enemy target slots, so healing or support can aim at
            /// atkdef while damage aims at def.
            /// </summary>
            public DivisionData atkdef;     // 味方の対象部隊
            public DivisionData def;        // 敵の対象部隊
            public ActiveSkillData asd;     // 使用するアクティブスキル
            public int asdLevel;            // スキルレベル
            public int val;                 // イニシアティブ値（高い順に行動）
            /// <summary>
            /// For example, the second enemy division gets index PARTYDATA_BATTLEMEMBER + 1, while
            /// the second ally gets 1.
            /// </summary>
            public int index;               // 陣営込みの位置（味方 0～、敵 PARTYDATA_BATTLEMEMBER～）
            public int sw;                  // 並べ替え状態 0:計算 1:スキルで移動 2:追加行動
            public List<int> recastList;    // 行動後の再詠唱

            /// <summary>
            /// A new action starts with val 0, index NONINDEX and sw 0 until ordering fills them
            /// in, and it gets its own empty recast list.
            /// </summary>
            public BTLInitiative(DivisionData atkDiv, DivisionData atkdefDiv, DivisionData defDiv, ActiveSkillData useSkill, int useSkillLevel)
            {
                atk = atkDiv;
                atkdef = atkdefDiv;
                def = defDiv;
                asd = useSkill;
                asdLevel = useSkillLevel;
                val = 0;
                index = DataSetDef.NONINDEX;
                sw = 0;
                recastList = new List<int>();
            }

            /// <summary>
            /// The divisions and the skill are shared by reference, but recastList is copied into a
            /// new list, so editing the copy's recasts leaves the source unchanged.
            /// </summary>
            public BTLInitiative(BTLInitiative dat)
            {
                atk = dat.atk;
                atkdef = dat.atkdef;
                def = dat.def;
                asd = dat.asd;
                asdLevel = dat.asdLevel;
                val = dat.val;
                index = dat.index;
                sw = dat.sw;
                recastList = new List<int>(dat.recastList);
            }
        }

        /// <summary>
        /// 実行後に発動したアクティブスキル（リザルト・再詠唱用）
        /// </summary>
        public class RunActiveSkill
        {
            public ActiveSkillData asd;     // 発動したアクティブスキル
            public DivisionData atk;        // 使用した部隊
            public int type;                // 発動の種類 0:通常

            public RunActiveSkill(ActiveSkillData useSkill, DivisionData atkDiv, int tp)
            {
                asd = useSkill;
                atk = atkDiv;
                type = tp;
            }
        }

        /// <summary>
        /// 戦闘に参加する部隊を取得する
        /// </summary>
        /// <param name="pd">パーティ</param>
        /// <param name="checkDeath">true:戦闘不能の部隊を除く</param>
        /// <param name="flgAll">true:控えを含む全部隊 false:戦闘メンバー（先頭 PARTYDATA_BATTLEMEMBER 部隊）</param>
        public List<DivisionData> GetBattleMember(PartyData pd, bool checkDeath = false, bool flgAll = false)
        {
            // A null party gives an empty list, never null, so callers can loop over the result
            // directly.
            List<DivisionData> ret = new List<DivisionData>();
            if (pd == null)
            {
                return ret;
            }
            List<DivisionData> divs = pd.division;
            // Unless flgAll is set, only the leading slots are counted; a party with fewer
            // divisions than PARTYDATA_BATTLEMEMBER yields only what it has.
            int cnt = flgAll ? divs.Count : System.Math.Min(divs.Count, DataSetDef.PARTYDATA_BATTLEMEMBER);
            for (int i = 0; i < cnt; i++)
            {
                // This skips null entries, empty slots (index at or below NONINDEX) and, only when
                // checkDeath is true, knocked-out divisions.
                if (divs[i] == null || divs[i].index <= DataSetDef.NONINDEX || (checkDeath && divs[i].DEATH))
                {
                    continue;
                }
                ret.Add(divs[i]);
            }
            return ret;
        }

        /// <summary>
        /// 戦闘不能処理：討伐数・戦闘不能回数を記録し、状態変化（SC・SE、エーテルは除く）とバリアを解除する
        /// </summary>
        /// <param name="dd">戦闘不能になった部隊</param>
        /// <param name="atk">倒した部隊（無い場合は null）</param>
        public void DeathUnitProc(DivisionData dd, DivisionData atk)
        {
            if (dd == null || dd.index <= DataSetDef.NONINDEX)
            {
                return;
            }
            // The log writes "null" for an attacker that was not given.
            Debug.Log("DeathUnitProc()    " + dd.unique + "    atk = " + (atk == null ? "null" : atk.unique));
            dd.hp.now = 0;
            // A kill is credited to the attacker's leader (units[0]) only when the two divisions
            // belong to different dominions, so defeating a unit on the same side adds nothing.
            if (atk != null && atk.units[0] != null && atk.dominion != dd.dominion)
            {
                atk.units[0].ranking.kill += 1;
            }
            for (int i = 0; i < dd.units.Count; i++)
            {
                if (dd.units[i] == null || dd.units[i].index <= DataSetDef.NONINDEX)
                {
                    continue;
                }
                // Only the leader's death count goes up, so each division knocked out adds one
                // death, however many units it holds.
                if (i == 0)
                {
                    dd.units[i].ranking.dead += 1;
                }
                DelSkillSC(dd.units[i].skills, -1, "SC062");     // エーテル（SC062）は状態変化ではないので残す
                DelSkillSE(dd.units[i].skills, -1);
            }
            // Barriers are removed once for the whole division, after every unit's SC/SE skills
            // have been cleared.
            _funcDS.skillsControlF.DelBarrierSkillAll(dd);
        }

        /// <summary>
        /// パーティの全ユニットのパッシブスキルを計算する（戦闘開始時）
        /// </summary>
        public void ExecCalcPassiveSkillCalcAll(PartyData pd)
        {
            // Passing flgAll = true with checkDeath = false includes reserves and knocked-out
            // divisions, so every division with a valid index gets its passives calculated.
            foreach (DivisionData div in GetBattleMember(pd, false, true))
            {
                foreach (UnitData unit in div.units)
                {
                    if (unit == null || unit.index <= DataSetDef.NONINDEX)
                    {
                        continue;
                    }
                    // Empty unit slots are skipped, so only units with a valid index have their
                    // passive skills calculated.
                    _funcDS.skillsControlF.ExecCalcPassiveSkillCalc(unit.skills.skills, unit);
                }
            }
        }

        /// <summary>
        /// 戦闘開始時の再詠唱・溜：各パーティの部隊のアクティブスキルの再詠唱を 0 に、溜時間を初期値に戻す
        /// </summary>
        public void ProcRecastBattleStart(PartyData[] pdlst)
        {
            // Null entries in the array are skipped, so a battle can pass a side with no party.
            foreach (PartyData pd in pdlst)
            {
                if (pd == null)
                {
                    continue;
                }
                _user.activeSkill.ClearRecastCharge(pd);
            }
        }

        /// <summary>
        /// スキルの表示値（威力）
        /// </summary>
        public int GetDispVal(SkillBase sb)
        {
            // A null skill shows 0; otherwise DataSetDef works out the value from the skill's id,
            // power and value.
            return (sb == null) ? 0 : DataSetDef.GetDispVal(sb.id, sb.power, sb.value);
        }
    }
}
