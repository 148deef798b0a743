/*
 * Handles skill upkeep around battle rounds. It resets the S-series calculation values on the
 * party and on each live unit of its battle divisions, counts down turn-limited skills at turn
 * end, writes the combined haste and slow rates into each division's active skills, and picks an
 * enemy division's command. A unit counts as live when it is non-null and its index is above
 * DataSetDef.NONINDEX. SetRecastRate adds the leader's CalcSC022 and CalcSE019 to the party's, so
 * both must already hold this round's values when it runs.
 */
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using SkillConfig;

namespace FunctionDataSets
{
    // BattleCalcFunction: ラウンドの開始・終了で行うスキル処理
    public partial class BattleCalcFunction : FunctionDataSetBase
    {
        /// <summary>
        /// ラウンド開始前：Ｓ系統（SA・SB・SC・SE・SF）の計算用変数を初期化する（継続スキルがこの後で計算し直す）
        /// </summary>
        public void ClearBattleSkillWorkS(PartyData pd)
        {
            if (pd == null)
            {
                return;
            }
            // The party's own work is cleared as well as each unit's, because SetRecastRate sums
            // the party value with the leader value.
            pd.work.ClearSSeries();
            foreach (DivisionData dd in GetBattleMember(pd, false, false))
            {
                foreach (UnitData ud in dd.units)
                {
                    // Empty slots are either null or carry an index at or below NONINDEX, and both
                    // are skipped.
                    if (ud != null && ud.index > DataSetDef.NONINDEX)
                    {
                        ud.work.ClearSSeries();
                    }
                }
            }
        }

        /// <summary>
        /// ターン終了時：パーティと戦闘メンバーのスキルの残り回数を減らし、尽きたスキル（状態変化）を削除する
        /// </summary>
        public void BattleSkillTurnEnd(PartyData pd)
        {
            if (pd == null)
            {
                return;
            }
            Debug.Log("BattleSkillTurnEnd()    " + pd.unique);
            // The party's own skills pass null as the unit, so DecTurn runs for them without a
            // unit owner.
            DecTurnSkills(pd.skills, pd.work, null);
            // GetBattleMember gets true as its first argument here, unlike the clear and recast
            // passes.
            foreach (DivisionData dd in GetBattleMember(pd, true, false))
            {
                foreach (UnitData ud in dd.units)
                {
                    if (ud != null && ud.index > DataSetDef.NONINDEX)
                    {
                        DecTurnSkills(ud.skills, ud.work, ud);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the party pass and the unit pass. It returns early for a missing control or
        /// one with no skills; otherwise DecTurn counts down against the given work and owner.
        /// </summary>
        void DecTurnSkills(SkillDataControl sdc, BattleSkillWork work, UnitData ud)
        {
            if (sdc == null || sdc.skills.SkillCount <= 0)
            {
                return;
            }
            sdc.DecTurn(work, ud);
            // Runs after DecTurn, so the count it refreshes reflects this turn's decrement.
            sdc.skills.RefreshCount();      // 常時スキル（MAXCOUNT）は減らさない
        }

        /// <summary>
        /// 再詠唱の加減率（ヘイスト：SC022、スロウ：SE019）を戦闘メンバーのアクティブスキルに設定する
        /// </summary>
        public void SetRecastRate(PartyData pd)
        {
            if (pd == null)
            {
                return;
            }
            foreach (DivisionData dd in GetBattleMember(pd, false, false))
            {
                // Only slot 0 is read as the leader. If that slot is null, the division is skipped
                // and its skills keep whatever recast rate they had before.
                UnitData leader = dd.units[0];
                if (leader == null)
                {
                    continue;
                }
                // A new list with every entry zero is built for each division, and then only the
                // haste and slow slots are filled.
                List<int> rate = DataSetDef.SetInitialize<int>(DataSetDef.ACTIVESKILLDATA_RECASTADDRATE, 0);
                // Only element 0 of each Calc array is used. Example: a leader CalcSC022[0] of 10
                // plus a party value of 5 gives a haste entry of 15.
                rate[(int)DataSetDef.ENUM_ACTIVESKILLDATA_RECASTADDRATE.ヘイスト] = leader.work.CalcSC022[0] + pd.work.CalcSC022[0];
                rate[(int)DataSetDef.ENUM_ACTIVESKILLDATA_RECASTADDRATE.スロー] = leader.work.CalcSE019[0] + pd.work.CalcSE019[0];
                List<int> level;
                foreach (int idx in _funcDS.divisionDataF.GetActiveSkillIndex(dd, out level))
                {
                    // Indexes outside the user's active-skill list, NONINDEX included, are
                    // skipped.
                    if (idx > DataSetDef.NONINDEX && idx < _user.activeSkill.skills.Count)
                    {
                        _user.activeSkill.skills[idx].SetRecastRate(rate);
                    }
                }
            }
        }

        /// <summary>
        /// 敵の行動選択：再詠唱・溜が済んでいて魔力が足りるアクティブスキルから無作為に選ぶ
        /// </summary>
        /// <returns>使えるスキルがあれば true（無い時は最初のスキル）</returns>
        public bool GetSelectCommandEnemy(PartyData pd, DivisionData dd, out int skillIndex, out int skillLevel)
        {
            List<int> level;
            // The call with true returns the candidate skill indexes, with their levels in level
            // at the same positions.
            List<int> indexes = _funcDS.divisionDataF.GetActiveSkillIndex(dd, out level, true);
            List<int> usable = new List<int>();
            for (int i = 0; i < indexes.Count; i++)
            {
                ActiveSkillData asd = _user.activeSkill.skills[indexes[i]];
                if (asd.mp <= dd.mp.now)
                {
                    // The list stores positions in indexes rather than skill indexes, so one
                    // position selects both the skill and its matching level.
                    usable.Add(i);
                }
            }
            if (usable.Count > 0)
            {
                // The integer Random.Range excludes its upper bound, so each affordable position
                // is equally likely. With 3 entries, usable[0], usable[1] or usable[2] is chosen.
                int sel = usable[Random.Range(0, usable.Count)];
                skillIndex = indexes[sel];
                skillLevel = level[sel];
                return true;
            }
            // This is the fallback when nothing is affordable. The unfiltered list is fetched and
            // level is overwritten by the same call, so level[0] pairs with all[0]. With no skills
            // at all, index 0 and level 1 are returned. The method returns false in both cases.
            List<int> all = _funcDS.divisionDataF.GetActiveSkillIndex(dd, out level, false);
            skillIndex = (all.Count > 0) ? all[0] : 0;
            skillLevel = (all.Count > 0) ? level[0] : 1;
            return false;
        }
    }
}
