/*
 * Keeps saved party formations and their divisions' battle state in step. It builds enemy parties
 * from the enemy party table; moves, swaps and removes divisions between formation slots; heals
 * and damages HP/MP; and tracks per-unit ranking stats. It also drives active-skill charge at
 * battle start and recast at turn end. Slot placement lives in two places that the code updates
 * together: the integer division indexes in the party store (GetDivs/SetDivs, with 0 for the
 * player side and 1 for the enemy side), and each placed division's legion and lead-unit release
 * value. Most party-wide loops skip null slots and divisions whose index is NONINDEX.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 追加・削除・ソート・データチェック等の関数をここまとめる
/// コードを細かく何処にあるか分かりにくくなるため
/// </summary>
namespace FunctionDataSets
{
    public class PartyDataFunction : FunctionDataSetBase
    {
        /// <summary>
        /// Rebuilds the enemy side from scratch. Enemy parties, enemy unit data and enemy divisions
        /// are all cleared first, so each call replaces the previous enemy formation. Each id in
        /// idx that passes the range check adds one PartyData and copies in the table entry, its
        /// index and its unique. unitDataF then creates the unit data, given the loop position i.
        /// Ids outside the range are skipped without error.
        /// </summary>
        public void CreatePartyDataEnemy(params int[] idx)
        {
            UserDataSet.Save.partys.ClearEnemyParty();
            UserDataSet.Save.unitData.enemy.Clear();
            UserDataSet.Save.divisions.ClearEnemyDivision();

            for (int i = 0; i < idx.Length; i++)
            {
                if (idx[i] >= DataSetDef.NONINDEX && idx[i] < DataSet.LDEnemyPartyDataSet.Instance.Count)
                {
                    UserDataSet.Save.partys.enemy.Add(new DataSet.PartyData());
                    // SetEnemyPartyPos receives the position of the party just appended.
                    UserDataSet.Save.partys.SetEnemyPartyPos(UserDataSet.Save.partys.enemy.Count - 1);
                    UserDataSet.Save.partys.enemy[i].EnemyPartyData = DataSet.LDEnemyPartyDataSet.Instance[idx[i]];
                    UserDataSet.Save.partys.enemy[i].index = idx[i];
                    UserDataSet.Save.partys.enemy[i].unique
                        = DataSet.LDEnemyPartyDataSet.Instance[idx[i]].unique;
                    _funcDS.unitDataF.CreateUnitData(DataSet.LDEnemyPartyDataSet.Instance[idx[i]], i);
                }
            }
        }

        /// <summary>
        /// パーティにキャラをセット
        /// pd   パーティデータ
        /// pos  移動後の場所
        /// dd   セットするユニット、詳細位置指定はpos2
        /// pos2 dd指定無しの場合は移動元
        /// </summary>
        public void SetPartyData(DataSet.PartyData pd, int pos, int pos2)
        {
            // Both slots must exist in pd.division, or nothing happens. The division now in pos2
            // becomes dd, so this overload moves or swaps between two slots of the same party.
            if (pos > DataSetDef.NONINDEX && pos < pd.division.Count
                && pos2 > DataSetDef.NONINDEX && pos2 < pd.division.Count)
            {
                SetPartyData(pd, pos, pd.division[pos2], pos2);
            }
        }
        /// <summary>
        /// Shortcuts that target the player party.
        /// </summary>
        public void SetPartyData(int pos, int pos2)
        {
            SetPartyData(UserDataSet.Save.partys.player, pos, pos2);
        }

        public void SetPartyData(int pos, DataSet.DivisionData dd, int pos2 = -1)
        {
            SetPartyData(UserDataSet.Save.partys.player, pos, dd, pos2);
        }
        public void SetPartyData(DataSet.PartyData pd, int pos, DataSet.DivisionData dd, int pos2 = -1)
        {
            // divs holds one division index per slot, with NONINDEX for an empty slot. It comes
            // from the player list when pd has no EnemyPartyData and from the enemy list
            // otherwise.
            int enemyIdx = pd.EnemyPartyData == null ? 0 : 1;

            var divs = _user.partys.GetDivs(enemyIdx);

            int ddidx = dd == null || dd.index <= DataSetDef.NONINDEX ? DataSetDef.NONINDEX : dd.index;
            // spos is dd's current slot, or pos2 when dd is null or has no valid index. FindIndex
            // gives -1 when dd is not yet in the formation. didx is whatever occupies the
            // destination.
            int spos = ddidx <= DataSetDef.NONINDEX ? pos2 : divs.FindIndex(s => s == ddidx);
            int didx = divs[pos];
            Debug.Log("SetPartyData()    spos = " + spos + "    pos = " + pos + "    divs[" + pos + "] = " + divs[pos]);

            // The destination is occupied, so its occupant moves to spos; when dd is already
            // placed this is a swap. Example: divs [5, 7, NONINDEX], dd.index 7 and pos 0 give
            // spos 1 and didx 5. Slot 1 takes 5 and slot 0 takes 7, giving [7, 5, NONINDEX].
            if (didx > DataSetDef.NONINDEX)
            {
                Debug.Log("didx > DataSetDef.NONINDEX");
                // dd comes from outside the formation and no source slot is known, so the occupant
                // is pushed into the first empty slot instead. With dd.index 9 on the same divs, 5
                // moves to slot 2 and the result is [9, 7, 5].
                if (spos == -1)
                {
                    spos = divs.FindIndex(s => s == DataSetDef.NONINDEX);
                    Debug.Log("sposが-1なので新しい空き領域    spos = " + spos);
                }

                if (spos > -1)
                {
                    Debug.Log("spos(" + spos + ")にdidx(" + didx + ")をセット");
                    _user.partys.SetDivs(enemyIdx, spos, didx);
                    Debug.Log("divs[" + spos + "] = " + divs[spos]);
                    // pd.division[spos] is read after SetDivs and may be null, hence the check.
                    // When present, its legion becomes spos and its lead unit's release becomes 1.
                    if(pd.division[spos] != null)
                    {
                        pd.division[spos].legion = spos;
                        pd.division[spos].units[0].release = 1;
                    }
                }
                else
                {
                    // No empty slot is left, so the occupant drops out of the formation. Its
                    // legion becomes NONINDEX and its lead unit's release becomes 2, the same
                    // marking RemovePartyData applies.
                    Debug.Log("空きがないのでセットできない");
                    if (pd.division[pos] != null)
                    {
                        pd.division[pos].legion = DataSetDef.NONINDEX;
                        pd.division[pos].units[0]
                            .release = 2;
                    }
                }

                // The destination is overwritten only after the occupant has been relocated or
                // dropped. When dd is null or invalid, ddidx is NONINDEX and pos is left empty.
                _user.partys.SetDivs(enemyIdx, pos, ddidx);

                // A placed division gets a legion equal to its slot and a lead-unit release of 1.
                if (ddidx > DataSetDef.NONINDEX)
                {
                    dd.legion = pos;
                    pd.division[pos].units[0].release = 1;
                }
                Debug.Log("新規dd(" + ddidx + ")をpos(" + pos + ")にセットしました    divs[" + pos + "] = " + divs[pos]);
            }
            else
            {
                // The destination is empty. dd is written into pos and its previous slot spos is
                // cleared, which makes this a move rather than a copy. With dd null, nothing
                // changes.
                Debug.Log("移動先にユニットがいない　　didx == DataSetDef.NONINDEX");
                if (dd != null)
                {
                    _user.partys.SetDivs(enemyIdx, pos, dd.index);
                    //nullがあるときはpd.division[pos]のlegionは変えない
                    if (pd.division[pos] != null)
                    {
                        pd.division[pos].legion = pos;
                        pd.division[pos].units[0].release = 1;
                    }
                    Debug.Log(pd.division[pos] == null ? "pd.division[pos] == null" : "pd.division[" + pos + "].legion = " + pd.division[pos].legion);
                    _user.partys.SetDivs(enemyIdx, spos, DataSetDef.NONINDEX);
                }
                else
                {
                    Debug.Log("移動元も先もユニットがいないので入替しない");
                }
            }
            Debug.Log("パーティ隊列");
            // Logs each slot's division id and unique, or null, to trace the formation after every
            // change.
            for (int i = 0; i < pd.division.Count; i++)
            {
                if (pd.division[i] != null)
                {
                    Debug.Log("[" + i + "]" + pd.division[i].id + "(" + pd.division[i].unique + ")");
                }
                else
                {
                    Debug.Log("[" + i + "]null");
                }
            }
        }

        /// <summary>
        /// Uses the division's legion as its slot, so it clears the right slot only while legion
        /// stays in step with divs, as SetPartyData keeps it.
        /// </summary>
        public void RemovePartyData(DataSet.PartyData pd, DataSet.DivisionData dd)
        {
            if (dd != null)
            {
                RemovePartyData(pd, dd.legion);
            }
        }
        /// <summary>
        /// Out-of-range or empty slots are ignored. Otherwise the lead unit's release becomes 2,
        /// legion becomes NONINDEX, and the slot is cleared in the player or enemy list, chosen the
        /// same way as in SetPartyData.
        /// </summary>
        public void RemovePartyData(DataSet.PartyData pd, int idx)
        {
            if (idx > DataSetDef.NONINDEX && idx < pd.division.Count)
            {
                if (pd.division[idx] != null)
                {
                    pd.division[idx].units[0]
                        .release = 2;
                    pd.division[idx].legion = DataSetDef.NONINDEX;

                    int enemyIdx = pd.EnemyPartyData == null ? 0 : 1;

                    _user.partys.SetDivs(enemyIdx, idx, DataSetDef.NONINDEX);
                }
            }
        }

        /// <summary>
        /// Null divisions are skipped, so party-wide heals can pass empty slots straight through.
        /// </summary>
        public void HealHP(DataSet.DivisionData dd, DOUBLE per)
        {
            if (dd != null)
            {
                dd.hp.Heal(per);
            }
        }
        public void HealHP(DataSet.PartyData pd, DOUBLE per, bool enemyFlg)
        {
            // enemyFlg picks the loop bound: every slot of pd.division for the player side, the
            // fixed ENEMYPARTYDATASET_MEMBER count for the enemy side. The int overload below uses
            // the same bound with a flat amount.
            int end = !enemyFlg
                ? pd.division.Count
                : DataSetDef.ENEMYPARTYDATASET_MEMBER;

            for (int i = 0; i < end; i++)
            {
                HealHP(pd.division[i], per);
            }
        }
        public void HealHP(DataSet.DivisionData dd, int add)
        {
            if (dd != null)
            {
                dd.hp.Heal(add);
            }
        }
        public void HealHP(DataSet.PartyData pd, int add, bool enemyFlg)
        {
            int end = !enemyFlg
                ? pd.division.Count
                : DataSetDef.ENEMYPARTYDATASET_MEMBER;

            for (int i = 0; i < end; i++)
            {
                HealHP(pd.division[i], add);
            }
        }

        /// <summary>
        /// MP counterparts of the HP heals, with the same null skipping and the same enemyFlg
        /// bound.
        /// </summary>
        public void HealMP(DataSet.DivisionData dd, DOUBLE per)
        {
            if (dd != null)
            {
                dd.mp.Heal(per);
            }
        }
        public void HealMP(DataSet.PartyData pd, DOUBLE per, bool enemyFlg)
        {
            int end = !enemyFlg
                ? pd.division.Count
                : DataSetDef.ENEMYPARTYDATASET_MEMBER;

            for (int i = 0; i < end; i++)
            {
                HealMP(pd.division[i], per);
            }
        }
        public void HealMP(DataSet.DivisionData dd, int add)
        {
            if (dd != null)
            {
                dd.mp.Heal(add);
            }
        }
        public void HealMP(DataSet.PartyData pd, int add, bool enemyFlg)
        {
            int end = !enemyFlg
                ? pd.division.Count
                : DataSetDef.ENEMYPARTYDATASET_MEMBER;

            for (int i = 0; i < end; i++)
            {
                HealMP(pd.division[i], add);
            }
        }
        /// <summary>
        /// Returns whatever hp.Damage returns, or null when dd is null. flgHP1 is passed through to
        /// Damage unchanged.
        /// </summary>
        public List<int> SubHP(DataSet.DivisionData dd, int dam, bool flgHP1 = false)
        {
            return dd != null ? dd.hp.Damage(dam, flgHP1) : null;
        }
        public List<int> SubHP(DataSet.PartyData pd, int divIndex, int dam, bool flgHP1 = false)
        {
            // Null also comes back for a slot index outside pd.division, so callers must handle a
            // null list.
            return divIndex > DataSetDef.NONINDEX && divIndex < pd.division.Count ? SubHP(pd.division[divIndex], dam, flgHP1) : null;
        }

        public int AddExp(DataSet.UnitData ud, int val)
        {
            // Adds val to the stored exp and returns the new total; -1 signals a null unit.
            return ud != null ? ud.levelData.exp += val : -1;
        }
        public int GetLevel(DataSet.UnitData ud, int ex)
        {
            // The level comes only from ex, through calcStatusF; ud is checked for null and
            // otherwise unused.
            return ud != null ? FunctionDataSet.Instance.calcStatusF.GetLevel(ex) : -1;
        }
        public void InitLevelData(DataSet.UnitData ud)
        {
            // When Trial is 1, every unit gets the fixed TRIAL_MAX_LEVELDATA_GROWTH growth;
            // otherwise it gets its own growth from unitDatas. Rank and 0 are passed either way.
            if (DataSetDef.Trial == 1)
            {
                if (ud != null)
                {
                    ud.levelData.Set(ud.unitDatas.rank, 0, DataSetDef.TRIAL_MAX_LEVELDATA_GROWTH);
                }
            }
            else
            {
                if (ud != null)
                {
                    ud.levelData.Set(ud.unitDatas.rank, 0, ud.unitDatas.growth);
                }
            }
        }
        public void InitHPMPGauge()
        {
            // HP and MP are refilled for all placed player divisions before both gauges are
            // zeroed.
            InitHPMP();
            ClearGauge();
        }
        public void InitHPMP()
        {
            FullHPMP(true, true);
        }
        public void InitBattle(DataSet.DivisionData dd)
        {
        }
        public void StartBattle(DataSet.DivisionData dd)
        {
        }
        public void EndBattle(DataSet.DivisionData dd)
        {
        }
        public int GetLevelMax(DataSet.PartyData pd, bool deathFlg = false)
        {
            int res = 0;
            int tmp;
            // Scans the first ENEMYPARTYDATASET_MEMBER slots whichever side pd is, using each
            // division's lead unit (units[0]) level. Null slots, and dead divisions when deathFlg
            // is set, leave res unchanged. Returns 0 when no division counts.
            for (int i = 0; i < DataSetDef.ENEMYPARTYDATASET_MEMBER; i++)
            {
                tmp = pd.division[i] == null ? res : deathFlg && pd.division[i].DEATH ? res : pd.division[i].units[0].LEVEL > res ? pd.division[i].units[0].LEVEL : res;
                res = tmp;
            }
            return res;
        }
        public int GetLevelMin(DataSet.PartyData pd, bool deathFlg = false)
        {
            // The same scan for the lowest level. With no counted division it returns
            // int.MaxValue, so callers must check before using the value.
            int res = int.MaxValue;
            int tmp;
            for (int i = 0; i < DataSetDef.ENEMYPARTYDATASET_MEMBER; i++)
            {
                tmp = pd.division[i] == null ? res : deathFlg && pd.division[i].DEATH ? res : pd.division[i].units[0].LEVEL < res ? pd.division[i].units[0].LEVEL : res;
                res = tmp;
            }
            return res;
        }
        public int GetLevelAverage(DataSet.PartyData pd, bool deathFlg = false)
        {
            int divisionLevel = 0;
            List<int> avgList = new List<int>();

            for (int i = 0; i < DataSetDef.ENEMYPARTYDATASET_MEMBER; i++)
            {
                divisionLevel = pd.division[i] == null ? -1 : deathFlg && pd.division[i].DEATH ? -1 : pd.division[i].units[0].LEVEL;
                if (divisionLevel > -1)
                {
                    avgList.Add(divisionLevel);
                }
            }

            // Counted levels are averaged and truncated by the int cast: 3, 4 and 4 give 3.67,
            // then 3. Returns 0 when nothing counts. Levels below 0 would also be left out, since
            // -1 marks a skipped slot.
            return avgList.Count > 0 ? (int)avgList.Average() : 0;
        }

        public void IncRankingAttack(DataSet.PartyData pd, int pos, int damage)
        {
            // The pos overloads index pd.division directly, without a range check; only the null
            // check of the DivisionData overload applies.
            IncRankingAttack(pd.division[pos], damage);
        }
        public void IncRankingAttack(DataSet.DivisionData dd, int damage)
        {
            if (dd != null)
            {
                // attack keeps the largest single damage seen, not a running total: 120 then 80
                // leaves 120, and a later 150 makes it 150. repair works the same way for heals,
                // while kill, dead and resuscitation below count up by one.
                dd.units[0].ranking.attack = damage <= dd.units[0].ranking.attack ? dd.units[0].ranking.attack : damage;
            }
        }
        public void IncRankingRepair(DataSet.PartyData pd, int pos, int heal)
        {
            IncRankingRepair(pd.division[pos], heal);
        }
        public void IncRankingRepair(DataSet.DivisionData dd, int heal)
        {
            if (dd != null)
            {
                dd.units[0].ranking.repair = heal <= dd.units[0].ranking.repair ? dd.units[0].ranking.repair : heal;
            }
        }
        public void IncRankingKill(DataSet.PartyData pd, int pos)
        {
            IncRankingKill(pd.division[pos]);
        }
        public void IncRankingKill(DataSet.DivisionData dd)
        {
            if (dd != null)
            {
                dd.units[0].ranking.kill += 1;
            }
        }
        public void IncRankingDead(DataSet.PartyData pd, int pos)
        {
            IncRankingDead(pd.division[pos]);
        }
        public void IncRankingDead(DataSet.DivisionData dd)
        {
            if (dd != null)
            {
                dd.units[0].ranking.dead += 1;
            }
        }
        public void IncRankingResuscitation(DataSet.PartyData pd, int pos)
        {
            IncRankingResuscitation(pd.division[pos]);
        }
        public void IncRankingResuscitation(DataSet.DivisionData dd)
        {
            if (dd != null)
            {
                dd.units[0].ranking.resuscitation += 1;
            }
        }

        /// <summary>
        /// 所持しているスキルをチェック
        /// 引数に1つ所持していたらtrueを返す
        /// </summary>
        public bool CheckSkillId(DataSet.DivisionData dd, params string[] skillId)
        {
            // Checks every unit slot that CheckUnits accepts and stops at the first unit whose
            // skills contain any of skillId. The assignment inside the if keeps that result in
            // flg. Returns false when no unit matches; dd is not null-checked.
            bool flg = false;
            for(int i = 0; i < dd.units.Count; i++)
            {
                if(dd.CheckUnits(i))
                {
                    if (flg = dd.units[i].skills.skills.CheckSkillId(skillId)) break;
                }
            }

            return flg;
        }

        /// <summary>
        /// アクティブスキルフラグチェンジ
        /// 戦闘開始時にチャージ実行
        /// </summary>
        public void ActiveSkillBattleStart(params DataSet.PartyData[] pd)
        {
            // Walks every slot of every given party and skips empty or unindexed divisions. It
            // then visits each valid unit and each valid active-skill index, calling SetCharge on
            // the saved active-skill store for each one.
            for (int i = 0; i < pd.Length; i++)
            {
                for (int j = 0; j < pd[i].division.Count; j++)
                {
                    if (pd[i].division[j] == null || pd[i].division[j].index <= DataSetDef.NONINDEX)
                        continue;

                    ActiveSkillBattleStart(pd[i].division[j]);
                }
            }
        }
        void ActiveSkillBattleStart(DataSet.DivisionData dd)
        {
            // Loops over the fixed DIVISIONDATASET_UNITS slots, so dd.units must have at least
            // that many entries.
            for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++)
            {
                if (dd.units[i] == null || dd.units[i].index <= DataSetDef.NONINDEX)
                    continue;
                ActiveSkillBattleStart(dd.units[i]);
            }
        }
        void ActiveSkillBattleStart(DataSet.UnitData ud)
        {
            for (int i = 0; i < DataSetDef.UNITDATASET_ACTIVE; i++)
            {
                if (ud.activeIndex[i] <= DataSetDef.NONINDEX)
                    continue;
                UserDataSet.Save.activeSkill.SetCharge(ud.activeIndex[i]);
            }
        }

        /// <summary>
        /// アクティブスキルリキャスト実行
        /// </summary>
        public void ActiveSkillTurnEnd(params DataSet.PartyData[] pd)
        {
            for(int i = 0; i < pd.Length; i++)
            {
                // For each party, SetRecastRate runs before any of its units' recasts are reduced.
                // SetRunActiveSkillRecast runs once, after all parties are done.
                _funcDS.battleCalcF.SetRecastRate(pd[i]);

                // Only the first PARTYDATA_BATTLEMEMBER slots are processed here, unlike battle
                // start, which covers every slot.
                for (int j = 0; j < DataSetDef.PARTYDATA_BATTLEMEMBER; j++)
                {
                    if (pd[i].division[j] == null || pd[i].division[j].index <= DataSetDef.NONINDEX)
                        continue;

                    Debug.Log(pd[i].division[j].unique);

                    // The recastable skills are logged before and after the decrement, so the
                    // change can be compared in the log.
                    List<DataSet.ActiveSkillData> asd = FunctionDataSet.Instance.divisionDataF.GetActiveSkillsRecast(pd[i].division[j], false);
                    Debug.Log("ActiveSkillTurnEnd()実行前");
                    Debug.Log(asd.Count <= 0
                        ? "asd.Count = 0"
                        : "asd = " + string.Join(", ", asd.Select((value, index)
                            => string.Format("[{0}]{1}({2} recast({3}))"
                            , index, value.datas.id, value.datas.name, value.recast)).ToArray()));

                    ActiveSkillTurnEnd(pd[i].division[j]);

                    asd = FunctionDataSet.Instance.divisionDataF.GetActiveSkillsRecast(pd[i].division[j], false);
                    Debug.Log("ActiveSkillTurnEnd()実行後");
                    Debug.Log(asd.Count <= 0
                        ? "asd.Count = 0"
                        : "asd = " + string.Join(", ", asd.Select((value, index)
                            => string.Format("[{0}]{1}({2} recast({3}))"
                            , index, value.datas.id, value.datas.name, value.recast)).ToArray()));
                }
            }
            _funcDS.battleCalcF.SetRunActiveSkillRecast();
        }
        void ActiveSkillTurnEnd(DataSet.DivisionData dd)
        {
            for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++)
            {
                if (dd.units[i] == null || dd.units[i].index <= DataSetDef.NONINDEX)
                    continue;
                ActiveSkillTurnEnd(dd.units[i]);
            }
        }
        void ActiveSkillTurnEnd(DataSet.UnitData ud)
        {
            for (int i = 0; i < DataSetDef.UNITDATASET_ACTIVE; i++)
            {
                if (ud.activeIndex[i] <= DataSetDef.NONINDEX)
                    continue;
                // Every valid active-skill index gets SubRecastCharge with the fixed arguments 1,
                // 1, 0.
                UserDataSet.Save.activeSkill.SubRecastCharge(
                    ud.activeIndex[i], 1, 1, 0);
            }
        }
        public void ClearActiveSkillRecastAddRate(DataSet.UnitData ud)
        {
            // Clears the recast add-rate of each valid active-skill index of one unit.
            for (int i = 0; i < DataSetDef.UNITDATASET_ACTIVE; i++)
            {
                if (ud.activeIndex[i] <= DataSetDef.NONINDEX)
                    continue;
                UserDataSet.Save.activeSkill.ClearRecastAddRate(ud.activeIndex[i]);
            }
        }

        public List<int> CalcAddGauge(DataSet.PartyData pdatk, DataSet.DivisionData atk, DataSet.ActiveSkillData asd, int hits, int hitMembers)
        {
            // Returns three ints. [0] is the gauge gain: (0.2 * hits + 1) * sqrt(tec), halved for
            // non-物理 skills, plus two random ints, plus the item gauge value for 攻撃 skills. It is
            // zeroed unless the type is 攻撃 or 異常, then doubled, then CalcSB006[0] is added. [1] is
            // (hitMembers + 1) * 2, and [2] comes from CalcSB006[2].
            Debug.Log("CalcAddGauge()  " + pdatk.unique + "："
                + atk.unique + "  asd = "
                + asd.datas.id + "(" + asd.datas.name + ")  hits = " + hits);

            var res = DataSetDef.SetInitialize<int>(3, 0);
            DOUBLE val1 = (DOUBLE)atk.status.tec;
            Debug.Log("val1 = atk.status.tec(" + atk.status.tec + ")  = " + val1);

            DOUBLE val2 = (DOUBLE)0.2;
            Debug.Log("val2 = (DOUBLE)0.2  = " + val2);

            val2 *= hits;
            Debug.Log("val2 *= hits(" + hits + ")  = " + val2);

            val2 += (DOUBLE)1f;
            Debug.Log("val2 += (DOUBLE)1  = " + val2);

            val2 *= val1.Sqrt;
            Debug.Log("val2 *= val1.Sqrt(" + val1.Sqrt + ")  = " + val2);

            DOUBLE rnd;
            // cate divides the gain: 1 for 物理, 2 for every other category.
            int cate = asd.datas.category
                == (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CATEGORY.物理 ? 1 : 2;
            Debug.Log("cate = asd.datas.category(" + asd.datas.category + ") == (int)DataSetDef.ENUM_ACTIVESKILLDATASET_CATEGORY.物理 ? 1 : 2  = " + cate);

            val2 /= cate;
            Debug.Log("val2 /= cate(" + cate + ")  = " + val2);

            // Random.Range with int arguments excludes the maximum, so each roll is 0 to 9 and the
            // two rolls together add 0 to 18.
            int rndVal = UnityEngine.Random.Range(0, 10);

            Debug.Log("rnd = UnityEngine.Random.Range(0, 10)  = " + rndVal);

            val2 += rndVal;
            Debug.Log("val2 += rnd(" + rndVal + ")  = " + val2);

            rndVal = UnityEngine.Random.Range(0, 10);

            Debug.Log("rnd = UnityEngine.Random.Range(0, 10)  = " + rndVal);

            val2 += rndVal;
            Debug.Log("val2 += rnd(" + rndVal + ")  = " + val2);

            val2 += asd.datas.type
                == (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.攻撃 ? _user.itemData.GetItemValueGauge() : 0;
            Debug.Log("val2 += asd.datas.type == (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.攻撃 ? _user.itemData.GetItemValueGauge()("
                + _user.itemData.GetItemValueGauge() + ") : 0  = " + val2);

            // Any type other than 攻撃 or 異常 ends with no base gain, but the CalcSB006 bonus added
            // afterwards still applies.
            val2 = asd.datas.type
                != (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.攻撃
                && asd.datas.type
                != (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.異常
                ? (DOUBLE)0f : val2;
            Debug.Log("val2 = asd.datas.type == (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.攻撃 "
                + "|| asd.datas.type == (int)DataSetDef.ENUM_ACTIVESKILLDATASET_TYPE.異常 ? val2("
                + val2 + ") : 0  = " + val2);

            // Worked example: tec 16, hits 3, 物理, rolls 2 and 5, type 攻撃, item gauge 0,
            // CalcSB006[0] 0. That gives 0.6 + 1 = 1.6, times 4 = 6.4, plus 7 = 13.4, doubled to
            // 26.8, truncated to 26.
            val2 *= 2d;
            rnd = (DOUBLE)0f;

            val2 += atk.units[0].work.com.CalcSB006[0];
            rnd += atk.units[0].work.com.CalcSB006[2];
            Debug.Log("val2 += pdatk.work.CalcSB006[0]("
                + pdatk.work.CalcSB006[0] + ") + atk.units[0].work.CalcSB006[0]("
                + atk.units[0].work.CalcSB006[0] + ")  = " + val2);

            // Both results are truncated toward zero by the cast through double.
            res[0] = (int)(double)val2;
            res[2] = (int)(double)rnd;

            // With hitMembers 2 this gives 6.
            res[1] = (hitMembers + 1) * 2;

            return res;
        }
        public void FullHPMP(bool flgHP, bool flgMP)
        {
            // Refills HP and/or MP for each placed player division, skipping null slots and
            // NONINDEX divisions.
            for (int i = 0; i < _user.partys.player.division.Count; i++)
            {
                if (_user.partys.player.division[i] == null || _user.partys.player.division[i].index == DataSetDef.NONINDEX)
                    continue;

                if (flgHP)
                {
                    _user.partys.player.division[i].hp.Full();
                }
                if (flgMP)
                {
                    _user.partys.player.division[i].mp.Full();
                }
            }
        }
        public void SubPerHPMP(double subHP, double subMP)
        {
            // A zero or negative rate skips that stat entirely; a positive rate goes to Sub1Per
            // for every placed player division.
            for (int i = 0; i < _user.partys.player.division.Count; i++)
            {
                if (_user.partys.player.division[i] == null || _user.partys.player.division[i].index == DataSetDef.NONINDEX)
                    continue;

                if (subHP > 0)
                {
                    _user.partys.player.division[i].hp.Sub1Per(subHP);
                }
                if (subMP > 0)
                {
                    _user.partys.player.division[i].mp.Sub1Per(subMP);
                }
            }
        }
        public void ClearGauge()
        {
            // Zeroes both gauge values of the player party.
            _user.partys.player.SetGauge(0, 0);
        }

        public void AddExpSoushin(DataSet.PartyData pd)
        {
            Debug.Log("AddExpSoushin()");

            // Collects unit ids from slots MIN_DIVISIONDATACONTROL_SOUSHIN to
            // MAX_DIVISIONDATACONTROL_SOUSHIN inclusive of each placed division. Each collected id
            // then receives the party's addResource[0] once.
            List<string> lstId = new List<string>();

            foreach (DataSet.DivisionData dd in pd.division)
            {
                if (dd == null || dd.index == DataSetDef.NONINDEX)
                    continue;

                List<string> lstIdTmp = new List<string>();

                for (int i = DataSetDef.MIN_DIVISIONDATACONTROL_SOUSHIN; i <= DataSetDef.MAX_DIVISIONDATACONTROL_SOUSHIN; i++)
                {
                    if (!dd.CheckUnits(i))
                        continue;
                    lstIdTmp.Add(dd.units[i].id);
                }

                Debug.Log(dd.unique + "　に装備されている創神  "
                    + string.Join(", ", lstIdTmp.Select((value, index)
                        => string.Format("[{0}]{1}"
                        , index, value)).ToArray()));
                // Union drops duplicates, so an id equipped on two divisions still gets the
                // experience only once.
                lstId = lstId.Union(lstIdTmp).ToList();

                Debug.Log("全創神  "
                    + string.Join(", ", lstId.Select((value, index)
                        => string.Format("[{0}]{1}"
                        , index, value)).ToArray()));
            }

            Debug.Log("レベルアップする創神  "
                + string.Join(", ", lstId.Select((value, index)
                    => string.Format("[{0}]{1}"
                    , index, value)).ToArray()));

            Debug.Log("加算される経験値  "
                + pd.work.addResource[0]);

            foreach (string s in lstId)
            {
                FunctionDataSet.Instance.unitDataF.AddExpSoushin(s, pd.work.addResource[0]);
            }
        }

        /// <summary>
        /// 着衣しているかのチェック
        /// プレイヤー軍隊の全キャラをチェックし、
        /// 装備しているDivisionDataを格納したものを返す
        /// </summary>
        public List<DataSet.DivisionData> GetCharaSetItem(string itemUnitId)
        {
            // Returns an empty list, never null, when no placed player division has itemUnitId set
            // according to CheckSetItem.
            List<DataSet.DivisionData> lstCharaSetItem = new List<DataSet.DivisionData>();

            foreach (DataSet.DivisionData dd in _user.partys.player.division)
            {
                if (dd == null || dd.index == DataSetDef.NONINDEX)
                    continue;

                if (_funcDS.divisionDataF.CheckSetItem(dd, itemUnitId))
                {
                    lstCharaSetItem.Add(dd);
                }
            }
            return lstCharaSetItem;
        }
        public void RemoveAllDiv(string charaId)
        {
            // charaId must name an existing player unit. Each valid unit from slot 1 up to, but
            // not including, MIN_DIVISIONDATACONTROL_EQUIP is removed. Slot 0, the lead unit read
            // elsewhere as units[0], stays in place.
            var dd = _user.unitData.GetPlayerDic(charaId).DIVISION;

            //外せる奴を全て外す
            for (int i = 1; i < DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP; i++)
            {
                if (dd.units[i] == null || dd.units[i].index == DataSetDef.NONINDEX)
                    continue;
                _funcDS.divisionDataF.RemoveUnit(dd, 0, dd.units[i].id);
            }
        }

        public void RemoveAllChara(string itemUnitId)
        {
            // The division list is built first and held locally, so the RemoveUnit calls do not
            // change the collection being enumerated.
            List<DataSet.DivisionData> lstCharaSetItem = GetCharaSetItem(itemUnitId);

            foreach (DataSet.DivisionData dd in lstCharaSetItem)
            {
                _funcDS.divisionDataF.RemoveUnit(dd, 0, itemUnitId);
            }
        }

        public void ExchangeDivs(string id1, string id2)
        {
            var ud1 = _user.unitData.GetPlayerDic(id1);
            var ud2 = _user.unitData.GetPlayerDic(id2);
            // Both ids must resolve to player units that have divisions, or nothing is exchanged.
            // The swap itself goes by division index.
            if (ud1 != null && ud1.DIVISION != null && ud2 != null && ud2.DIVISION != null)
            {
                ExchangeDivs(ud1.DIVISION.index, ud2.DIVISION.index);
            }
        }
        public void ExchangeDivs(int idx1, int idx2)
        {
            // Passes both indexes to ExchangeDivs1to5, with 0 and 0 as the first two arguments.
            _user.divisions.ExchangeDivs1to5(0, 0, idx1, idx2);
        }
    }
}
