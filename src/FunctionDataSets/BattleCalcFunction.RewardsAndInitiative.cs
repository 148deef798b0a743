/*
 * Part of the battle calculator that handles post-battle rewards (experience, gold, resource,
 * proficiency), the escape roll, and the per-turn initiative list. Actions are collected with
 * AddInitiative after ClearInitiative resets the shared state. GetInitiative then scores and sorts
 * them, groups player assault-chain members together in CheckAssault, and applies skill-driven
 * moves in CheckReplace. Every reordering goes through MoveInitiative, whose sw tag on each entry
 * limits how often an entry can be moved or duplicated. CalcAssaultAddDamage later reads the chain
 * members recorded by CheckAssault to add bonus damage for player attackers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FunctionDataSets;
using CoreSystem;
using DataSet;
using Master;
using Enums;

namespace FunctionDataSets
{
	public partial class BattleCalcFunction : FunctionDataSetBase
	{
        /// <summary>
        /// Scales with the number of recorded chain entries rather than distinct divisions, so a
        /// division listed twice counts twice. For example, 3 entries with RATE_ASSAULTCHAIN_ADD of
        /// 50 gives 150. CalcAssaultAddDamage uses it as a rate over DataSetDef.RATE1000.
        /// </summary>
        public int RATE_ASSAULTCHAIN { get { return this.assaultChainMember.Count * ExtraConstants.RATE_ASSAULTCHAIN_ADD; } }



        #region BattleExp（主に戦闘報酬計算）
        /// <summary>
        /// Fills pdatk.work.addExp with one value per attacking division, so indices line up with
        /// pdatk.division. Skipped slots keep the value SetInitialize gave them.
        /// </summary>
        public void CalcBTLExp(PartyData pdatk, PartyData pddef)
        {
            // The four-slot bonus list is filled by GetValueAG001, and its sum is added to a base
            // of 1000 to form the reward multiplier.
            var addexpagl = DataSetDef.SetInitialize(4, 0);
            this.GetValueAG001(pdatk, addexpagl);
            // Averages the leading unit's level over valid defending divisions and truncates to
            // int. LINQ Average throws InvalidOperationException when no defending division
            // qualifies, so the defender needs at least one.
            var level = (int)pddef.division.Where(a => a != null && a.index > DataSetDef.NONINDEX).Average(a => a.units[0].LEVEL);
            var diffvalue = this.BTLDIFF1;
            pdatk.work.addExp = DataSetDef.SetInitialize(pdatk.division.Count, 0);
            for (int i = 0; i < pdatk.division.Count; i++)
            {
                // Null, unassigned and dead divisions get no experience.
                if (pdatk.division[i].IsNull() || pdatk.division[i].index == DataSetDef.NONINDEX || pdatk.division[i].DEATH == true) continue;
                // Each level the enemy average is above this division adds 5 points, and each
                // level below removes 5. With an enemy average of 30 and an own level of 25, the
                // value is 100 + 25 = 125.
                var Level = 100 + (level - pdatk.division[i].units[0].LEVEL) * 5;
                // Clamped to 0..200, so a division 20 or more levels above the enemy average gets
                // 0. A division 20 or more levels below gets double.
                Level = Math.Min(200, Math.Max(0, Level));
                var reward = 1000 + addexpagl.Sum();
                // Integer math evaluated left to right, truncating at each division. With
                // addExpBase 200, Level 125, diffvalue 1000 and reward 1000: 200*125/100 = 250,
                // then *1000/1000 = 250, then *1000/1000 = 250.
                pdatk.work.addExp[i] = pdatk.work.addExpBase * Level / 100 * diffvalue / 1000 * reward / 1000;
            }
        }
        /// <summary>
        /// Same scheme as experience but without the level factor, using BTLDIFF12 and the
        /// GetValueAG002 bonuses to produce one party-wide gold value.
        /// </summary>
        public void CalcBTLGold(PartyData pdatk, PartyData pddef)
        {
            var addgoldagl = DataSetDef.SetInitialize(4, 0);
            this.GetValueAG002(pdatk, addgoldagl);
            var diffvalue = this.BTLDIFF12;
            var reward = 1000 + addgoldagl.Sum();
            pdatk.work.addGold = pdatk.work.addGoldBase * diffvalue / 1000 * reward / 1000;
        }
        /// <summary>
        /// Only the first resource slot is calculated. addResource[1] keeps the value SetInitialize
        /// gave it.
        /// </summary>
        public void CalcBTLResource(PartyData pdatk, PartyData pddef)
        {
            var addresourceagl = DataSetDef.SetInitialize(4, 0);
            this.GetValueAG003(pdatk, addresourceagl);
            var diffvalue = this.BTLDIFF12;
            var reward = 1000 + addresourceagl.Sum();
            pdatk.work.addResource = DataSetDef.SetInitialize(2, 0);
            pdatk.work.addResource[0] = pdatk.work.addResourceBase[0] * diffvalue / 1000 * reward / 1000;
        }
        /// <summary>
        /// Adds difficulty + 1 to the leading unit of every division that GetBattleMember returns
        /// for the party. A difficulty enum value of 2 therefore adds 3 proficiency.
        /// </summary>
        public void CalcBTLProficiency(PartyData pdatk)
        {
            var alldivision = this.GetBattleMember(pdatk, true, false);
            for (int i = 0; i < alldivision.Count; i++)
            {
                alldivision[i].units[0].proficiency += ((int)UserDataSet.Save.gameData.difficulty + 1);
            }
        }
        #endregion

        #region エスケープ
        /// <summary>
        /// Returns a threshold for CheckEscape, chosen by comparing the two parties' average
        /// levels. A result of 0 is used for parties whose attribute is 1.
        /// </summary>
        private int CalcEscape(PartyData player, PartyData enemy)
        {
            int ret = 0;
            if (enemy.EnemyPartyData.attribute != 1)//クエスト発生PTはエスケープ不可
            {
                //プレイヤーのリーダーのLVと敵のリーダーのLVを比較
                var playerLV = FunctionDataSet.Instance.partyDataF.GetLevelAverage(player, true);
                var enemyLV = FunctionDataSet.Instance.partyDataF.GetLevelAverage(enemy, true);
                // Boundaries are strict: with playerLV 10, an enemyLV of 21 selects
                // ESCAPE_VALUE[2], 20 selects [1], and 10 falls to [0].
                if (enemyLV > playerLV * 2)//敵の方がめちゃくちゃ強い
                {
                    ret = ExtraConstants.ESCAPE_VALUE[2];
                }
                else if (enemyLV > playerLV)//敵の方が強い
                {
                    ret = ExtraConstants.ESCAPE_VALUE[1];
                }
                else
                {
                    ret = ExtraConstants.ESCAPE_VALUE[0];
                }
            }
            return ret;
        }
        public bool CheckEscape(PartyData player, PartyData enemy)
        {
            // The escape succeeds when the Rand1000 roll is below the threshold, so a higher
            // ESCAPE_VALUE entry means a better chance.
            return DataSetDef.Rand1000() < this.CalcEscape(player, enemy) ? true : false;
        }
        #endregion

        #region このクラスで行うイニシアティブ関連処理（主にスキル効率やイニシアティブのリスト化。リストの値取得時の値は味方と敵で参照先が異なるのでその場合の対応に注力=要らないかもしれないが=）
        /// <summary>
        /// Builds one action entry and always stores a matching BTLCommand on the attacker's
        /// leading unit. flgAdd only controls whether the entry also joins initiativeData. atk and
        /// useSkill must be non-null, because the logging and the command setup dereference them.
        /// </summary>
        public BTLInitiative AddInitiative(DivisionData atkDiv, DivisionData atkdefDiv, DivisionData defDiv, ActiveSkillData useSkill, int useSkillLevel, bool flgAdd = true)
        {
            UnityEngine.Debug.Log("AddInitiative()");
            var tmpInitiative = new BTLInitiative(atkDiv, atkdefDiv, defDiv, useSkill, useSkillLevel);
            UnityEngine.Debug.Log("ini    atkDiv = " + (!tmpInitiative.atk.IsNull() ? tmpInitiative.atk.unique : "null") + "    atkdefDiv = " + (!tmpInitiative.atkdef.IsNull() ? tmpInitiative.atkdef.unique : "null") + "    defDiv = " + (!tmpInitiative.def.IsNull() ? tmpInitiative.def.unique : "null") + "    useSkill = " + tmpInitiative.asd.datas.id + "(" + tmpInitiative.asd.datas.name + ")    Level = " + tmpInitiative.asdLevel);

            // With flgAdd false the command is still written at the next step, so the unit's
            // pending command changes even though no initiative entry is queued.
            if (flgAdd) initiativeData.Add(tmpInitiative);
            tmpInitiative.atk.units[0].work.com = new BattleSkillWork.BTLCommand(tmpInitiative.atk, tmpInitiative.atkdef, tmpInitiative.def, tmpInitiative.asd, tmpInitiative.asdLevel);
            UnityEngine.Debug.Log("ini.atk.units[0].work.com    atkDiv = " + (!tmpInitiative.atk.units[0].work.com.atk.IsNull() ? tmpInitiative.atk.units[0].work.com.atk.unique : "null") + "    atkdefDiv = " + (!tmpInitiative.atk.units[0].work.com.atkdef.IsNull() ? tmpInitiative.atk.units[0].work.com.atkdef.unique : "null") + "    defDiv = " + (!tmpInitiative.atk.units[0].work.com.def.IsNull() ? tmpInitiative.atk.units[0].work.com.def.unique : "null") + "    useSkill = " + tmpInitiative.atk.units[0].work.com.asd.datas.id + "(" + tmpInitiative.atk.units[0].work.com.asd.datas.name + ")    Level = " + tmpInitiative.atk.units[0].work.com.asdLevel);
            return tmpInitiative;
        }
        /// <summary>
        /// Must run before a new round of AddInitiative calls, because CheckAssault appends to
        /// assaultChainList and CalcAssaultAddDamage reads assaultChainMember.
        /// </summary>
        public void ClearInitiative()
        {
            this.initiativeData.Clear();
            this.initiativeExecIndex = 0;
            this.flgAssaultchain = false;
            this.assaultChainMember = new List<int>();
            this.assaultChainList = new List<int>();
            this.assaultChainStarter = new List<int>();
            this.InitRunActiveSkill();
        }
        /// <summary>
        /// Order matters: scores and side indices are set first, then the list is sorted, then
        /// assault-chain grouping runs, and skill moves run last, on the already grouped order.
        /// </summary>
        public void GetInitiative()
        {
            // Slot 0 holds the player party and slot 1 an enemy party; a slot stays null when no
            // entry of that side exists, and CheckReplace skips it.
            var pdlist = DataSetDef.SetInitialize<PartyData>(2, null);
            UnityEngine.Debug.Log("GetInitiative()");
            for (int i = 0; i < this.initiativeData.Count; i++)
            {
                this.initiativeData[i].val = this.CalcInitiative(this.initiativeData[i]);
                if (this.initiativeData[i].atk.PLAYER)
                {
                    // Player entries use their legion as index, so any index below
                    // PARTYDATA_BATTLEMEMBER marks the player side.
                    this.initiativeData[i].index = this.initiativeData[i].atk.legion;
                    pdlist[0] = pdlist[0] == null ? _user.partys.player : pdlist[0];
                }
                else
                {
                    // Enemy entries are offset by PARTYDATA_BATTLEMEMBER. This keeps both sides in
                    // one index space, and CheckReplace rebuilds the same offset as j *
                    // PARTYDATA_BATTLEMEMBER.
                    this.initiativeData[i].index = this.initiativeData[i].atk.legion + DataSetDef.PARTYDATA_BATTLEMEMBER;
                    // Only the first enemy entry picks the enemy party; the partyIndex of later
                    // enemy entries is not consulted.
                    pdlist[1] = pdlist[1] == null ? _user.partys.enemy[this.initiativeData[i].atk.partyIndex] : pdlist[1];
                }
            }
            this.SortInitiative();
            this.CheckAssault(_user.partys.player);
            UnityEngine.Debug.Log("CheckReplace()前");
            for (int i = 0; i < this.initiativeData.Count; i++){UnityEngine.Debug.Log(i + "：" + this.initiativeData[i].atk.unique + "  skills  " + string.Join(", ", this.initiativeData[i].atk.units[0].skills.skills.skill.Select((value, index) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value)).ToArray()));}
            this.CheckReplace(pdlist);
            UnityEngine.Debug.Log("CheckReplace()後");
            for (int i = 0; i < this.initiativeData.Count; i++){UnityEngine.Debug.Log(i + "：" + this.initiativeData[i].atk.unique + "  skills  " + string.Join(", ", this.initiativeData[i].atk.units[0].skills.skills.skill.Select((value, index) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value)).ToArray()));}
        }
        private void SortInitiative()//ソート（値が高い順）
        {
            // Descending by val. List.Sort is not stable, so the relative order of entries with
            // equal val is not guaranteed.
            this.initiativeData.Sort((a, b) => b.val.CompareTo(a.val));
        }
        /// <summary>
        /// Moves every assault-chain member so they sit directly after the first member in
        /// initiative order. Non-members keep their relative order behind them.
        /// </summary>
        private void CheckAssault(PartyData pd)
        {
            var plist    = this.initiativeData.FindAll(a => a.index < DataSetDef.PARTYDATA_BATTLEMEMBER);  
            // The starter list holds leader skills; the attack list holds leader or unique skills
            // of ATTACK type. The chain list holds leader or unique skills of ASSIST or HEAL type.
            // A leader skill of another type only counts as a starter.
            var c_startS = plist.FindAll(a => a.asd.datas.classification == ApplicationDefinition.ActiveSkillClass.LEADER_SKILL);
            var d_startK = plist.FindAll(a => (a.asd.datas.classification == ApplicationDefinition.ActiveSkillClass.LEADER_SKILL || a.asd.datas.classification == ApplicationDefinition.ActiveSkillClass.UNIQUE_SKILL) && a.asd.datas.type == ApplicationDefinition.ActiveSkillType.ATTACK);
            var e_startC = plist.FindAll(a => (a.asd.datas.classification == ApplicationDefinition.ActiveSkillClass.LEADER_SKILL || a.asd.datas.classification == ApplicationDefinition.ActiveSkillClass.UNIQUE_SKILL) && (a.asd.datas.type == ApplicationDefinition.ActiveSkillType.ASSIST || a.asd.datas.type == ApplicationDefinition.ActiveSkillType.HEAL));
            UnityEngine.Debug.Log("イニシアティブリスト      " + string.Join(", ", this.initiativeData.Select((value, index) => string.Format("[{0}]{1}", index, value.index)).ToArray()));
            UnityEngine.Debug.Log("プレイヤーリスト          " + string.Join(", ", plist.Select((value, index) => string.Format("[{0}]{1}", index, value.index)).ToArray()));
            UnityEngine.Debug.Log("奥義スキル使用者リスト    " + string.Join(", ", c_startS.Select((value, index) => string.Format("[{0}]{1}", index, value.index)).ToArray()));
            UnityEngine.Debug.Log("発動・チェイン対象者      " + string.Join(", ", d_startK.Select((value, index) => string.Format("[{0}]{1}", index, value.index)).ToArray()));
            UnityEngine.Debug.Log("チェイン対象者            " + string.Join(", ", e_startC.Select((value, index) => string.Format("[{0}]{1}", index, value.index)).ToArray()));


            // The chain activates only with at least one leader-skill user and at least two attack
            // entries. Otherwise all three chain lists keep what ClearInitiative set.
            this.flgAssaultchain = c_startS.Count > 0 && d_startK.Count >= 2 ? true : false;		//奥義発動者がいて、プレイヤー側に発動者＋チェイン対象者が２人いるならば、チェイン発動可能（そうでない場合はチェインしない。味方の被ダメージ増加率が跳ね上がるのを防ぐ）。
            if (this.flgAssaultchain) 
            {
                // Attack entries come first, then assist and heal entries. The lists are disjoint
                // by type, but one division with several entries is recorded several times.
                this.assaultChainMember = d_startK.Select(a => a.index).ToList();		//発動者＋チェイン対象者をアサルトチェイン対象者として記録
                this.assaultChainMember.AddRange(e_startC.Select(a => a.index).ToList());
                this.assaultChainStarter = c_startS.Select(a => a.index).ToList();		//奥義発動者を記録
                UnityEngine.Debug.Log("最終チェイン対象者        " + string.Join(", ", this.assaultChainMember.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                int i = 0;
                for (; i < this.initiativeData.Count; i++)		//味方の先頭者から探す
                {
                    if (this.initiativeData[i].index < DataSetDef.PARTYDATA_BATTLEMEMBER && this.assaultChainMember.Contains(this.initiativeData[i].index))	//i番目がアサルトチェイン対象者
                    {
                        this.assaultChainList.Add(this.initiativeData[i].index);
                        break;
                    }
                }
                // Reading initiativeData[i] here does not run past the end, because the activation
                // rule guarantees at least one attack entry on the player side and the loop above
                // breaks on it.
                UnityEngine.Debug.Log("チェイン先頭者    initiativeData[" + i + "] = " + this.initiativeData[i].index);
                // didx is where the next member found will be placed. It starts just after the
                // first member and advances by one per member.
                int didx = ++i;		//次回以降、チェイン対象者が検索された際の移動先位置を記憶
                for (; i < this.initiativeData.Count; i++)		//リスト全体から探す
                {
                    UnityEngine.Debug.Log("現在チェック位置(i) = " + i + "    チェイン移動位置(didx) = " + didx);
                    if (this.initiativeData[i].index < DataSetDef.PARTYDATA_BATTLEMEMBER && this.assaultChainMember.Contains(this.initiativeData[i].index))
                    {
                        UnityEngine.Debug.Log("initiativeData[" + i + "] = " + this.initiativeData[i].index + " はチェイン対象者");
                        this.assaultChainList.Add(this.initiativeData[i].index);
                        // A member already at didx needs no move. For example, in [P0, E5, P1, P2]
                        // with P0 and P2 as members, P2 moves from 3 to 1, giving [P0, P2, E5,
                        // P1].
                        if (didx < i)
                        {
                            UnityEngine.Debug.Log(i + " から " + didx + " に移動");
                            // Mode 2 ignores the entry's sw tag and removes the original. The
                            // elements between didx and i shift one place later, so scanning
                            // continues correctly from i + 1.
                            this.MoveInitiative(i, didx, 2, true);
                        }
                        didx++;
                        UnityEngine.Debug.Log("イニシアティブリスト      " + string.Join(", ", this.initiativeData.Select((value, index) => string.Format("[{0}]{1}", index, value.index)).ToArray()));
                    }
                }
            }
            // Guards against a null list so RATE_ASSAULTCHAIN and CalcAssaultAddDamage can call
            // Count safely.
            this.assaultChainMember = this.assaultChainMember == null ? new List<int>() { } : this.assaultChainMember;
            UnityEngine.Debug.Log("アサルトチェイン入れ替え後");
            UnityEngine.Debug.Log("イニシアティブリスト      " + string.Join(", ", this.initiativeData.Select((value, index) => string.Format("[{0}]{1}", index, value.index)).ToArray()));
            UnityEngine.Debug.Log("アサルトＣ発動リスト      " + string.Join(", ", this.assaultChainList.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
        }
        /// <summary>
        /// dam must have at least four slots: [0] HP damage, [1] MP damage, and [2]/[3] receive the
        /// bonus added to each. On return, [0] and [1] already include the bonus.
        /// </summary>
        private void CalcAssaultAddDamage(BattleSkillWork.BTLCommand com, ref List<int> dam)
        {
            // The bonus slots are cleared first, so an attacker outside the chain reports zero
            // bonus.
            dam[2] = 0;
            dam[3] = 0;

            // Only attackers with dominion 0 qualify, and they are matched by legion, which equals
            // the index CheckAssault stored for player entries.
            if (this.assaultChainMember.Count > 0 && com.atk.dominion == 0) // アサルト計算は味方のみ
            {
                if (this.assaultChainMember.Contains(com.atk.legion))
                {
                    UnityEngine.Debug.Log("CalcAssaultAddDamage()   atk = " + com.atk.index + "(" + com.atk.unique + ")    dam[0] = " + dam[0] + "   dam[1] = " + dam[1]);
                    UnityEngine.Debug.Log("flgAssaultchain = " + this.flgAssaultchain + "    assaultChainMember.Count = " + this.assaultChainMember.Count + (!this.flgAssaultchain ? "    なし" : "    発動"));
                    UnityEngine.Debug.Log("assaultChainMember    index  " + string.Join(", ", this.assaultChainMember.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    UnityEngine.Debug.Log("RATE_ASSAULTCHAIN = " + this.RATE_ASSAULTCHAIN);
                    UnityEngine.Debug.Log("アサルトチェイン対象者");
                    {
                        if (dam[0] > 0)
                        {
                            // Only positive damage is boosted. The bonus is truncated by integer
                            // division, and when it comes out as 0 the damage is left unclamped.
                            dam[2] = dam[0] * this.RATE_ASSAULTCHAIN / DataSetDef.RATE1000;
                            UnityEngine.Debug.Log("アサルトチェイン  HPダメージ = " + dam[2]);
                            if (dam[2] > 0)
                            {
                                dam[0] += dam[2];
                                // After the bonus is added, the total is clamped to the
                                // MIN_DAMAGE..MAX_DAMAGE range.
                                dam[0] = Math.Min(ExtraConstants.MAX_DAMAGE, Math.Max(ExtraConstants.MIN_DAMAGE, dam[0]));
                            }
                        }
                        if (dam[1] > 0)
                        {
                            dam[3] = dam[1] * this.RATE_ASSAULTCHAIN / DataSetDef.RATE1000;
                            UnityEngine.Debug.Log("アサルトチェイン  MPダメージ = " + dam[3]);
                            if (dam[3] > 0)
                            {
                                dam[1] += dam[3];
                                dam[1] = Math.Min(ExtraConstants.MAX_DAMAGE, Math.Max(ExtraConstants.MIN_DAMAGE, dam[1]));
                            }
                        }
                    }
                }
            }
            UnityEngine.Debug.Log("アサルトチェイン後最終ダメージ    HPダメージ = " + dam[0] + "    MPダメージ = " + dam[1]);
        }

        /// <summary>
        /// Two passes over both parties. The first applies the SC034/SC035 ordering moves for every
        /// division, and only then does the second apply SC032/SC033. Positions are looked up again
        /// in each pass, so the moves from the first pass are taken into account.
        /// </summary>
        private void CheckReplace (List<PartyData> pdlst)
        {
            for (int j = 0; j < pdlst.Count; j++)
            {
                if (pdlst[j] != null)
                {
                    for (int i = 0; i < DataSetDef.PARTYDATA_BATTLEMEMBER; i++)
                    {
                        if (pdlst[j].division[i] != null && pdlst[j].division[i].index > DataSetDef.NONINDEX)
                        {
                            // FindIndex returns the first matching entry, so a division with
                            // several entries has only its earliest one moved.
                            int idx = this.initiativeData.FindIndex(a => a.index == pdlst[j].division[i].index + (j * DataSetDef.PARTYDATA_BATTLEMEMBER));
                            if (idx > DataSetDef.NONINDEX)
                            {
                                // CheckSC034035Order results other than 0 and 1 cause no move.
                                switch (_funcDS.skillsControlF.CheckSC034035Order(pdlst[j], pdlst[j].division[i]))
                                {
                                    case 0:
                                        {
                                            UnityEngine.Debug.Log("順列あり");
                                            this.CheckSC034(idx);
                                            break;
                                        }
                                    case 1:
                                        {
                                            UnityEngine.Debug.Log("逆列あり");
                                            this.CheckSC035(idx);
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }
            }

            for (int j = 0; j < pdlst.Count; j++)
            {
                if (pdlst[j] != null)
                {
                    for (int i = 0; i < DataSetDef.PARTYDATA_BATTLEMEMBER; i++)
                    {
                        if (pdlst[j].division[i] != null && pdlst[j].division[i].index > DataSetDef.NONINDEX)
                        {
                            int idx = this.initiativeData.FindIndex(a => a.index == pdlst[j].division[i].index + (j * DataSetDef.PARTYDATA_BATTLEMEMBER));
                            if (idx > DataSetDef.NONINDEX)
                            {
                                // At most one of these two can act on an entry, because one
                                // requires NORMAL category and the other MOST.
                                this.CheckSC032(idx);
                                this.CheckSC033(idx);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets asd.mpRate on the skill as a side effect before reading asd.mp. The rate stays on
        /// the skill data: 3 when the attacker has SC032 with a NORMAL skill or SC033 with a MOST
        /// skill, and 1 otherwise.
        /// </summary>
        public int CalcCostMp(ActiveSkillData asd, PartyData pd, DivisionData atk)
        {
            asd.mpRate = 1;
            if ((_funcDS.skillsControlF.CheckSC032(pd, atk) && asd.datas.category == ApplicationDefinition.ActiveSkillCategory.NORMAL) ||
                (_funcDS.skillsControlF.CheckSC033(pd, atk) && asd.datas.category == ApplicationDefinition.ActiveSkillCategory.MOST))
            {//超覚醒（通常）・超覚醒（奥義）のＭＰ消費量を通常化
                asd.mpRate = 3;
            }
            var cost = asd.mp;
            return cost;
        }
        /// <summary>
        /// Mode 1 inserts a copy right after the entry and keeps the original, so the division acts
        /// twice in a row. The copy is tagged sw 2, which blocks further mode 0 or 1 moves on it.
        /// </summary>
        private void CheckSC032(int idx)//神速（通常）
        {
            if (idx > DataSetDef.NONINDEX && idx < this.initiativeData.Count &&
                _funcDS.skillsControlF.CheckSC032(null, this.initiativeData[idx].atk) && this.initiativeData[idx].asd.datas.category == ApplicationDefinition.ActiveSkillCategory.NORMAL)
            {
                this.MoveInitiative(idx, idx + 1, 1, true);
            }
        }
        private void CheckSC033(int idx)//神速（奥義）
        {
            if (idx > DataSetDef.NONINDEX && idx < this.initiativeData.Count &&
                _funcDS.skillsControlF.CheckSC033(null, this.initiativeData[idx].atk) && this.initiativeData[idx].asd.datas.category == ApplicationDefinition.ActiveSkillCategory.MOST)
            {
                this.MoveInitiative(idx, idx + 1, 1, true);
            }
        }
        /// <summary>
        /// Moves an SC034 holder so it acts right after the living division of the previous legion
        /// on the same side.
        /// </summary>
        private void CheckSC034(int idx)//連携行動（順列）
        {
            UnityEngine.Debug.Log("CheckSC034    idx = " + idx);
            if (idx > DataSetDef.NONINDEX && idx < this.initiativeData.Count && _funcDS.skillsControlF.CheckSC034(null, this.initiativeData[idx].atk))
            {
                // Legion 0 has no predecessor. The check also keeps an enemy at legion 0 from
                // pointing at index PARTYDATA_BATTLEMEMBER - 1, the last player slot.
                int beforeLegion = this.initiativeData[idx].atk.legion > 0 ? this.initiativeData[idx].index - 1 : DataSetDef.NONINDEX;
                // Only a predecessor whose attacker is alive counts; if none is found, the entry
                // stays where it is.
                int beforeDivisionIndex = this.initiativeData.FindIndex(a => a.index == beforeLegion && !a.atk.DEATH);
                if (beforeDivisionIndex > -1)
                {
                    // Mode 0 succeeds only for entries still tagged sw 0, so an entry already
                    // moved by a skill is not moved again.
                    this.MoveInitiative(idx, beforeDivisionIndex + 1, 0, true);
                }
            }
        }
        /// <summary>
        /// Mirror of CheckSC034: moves the entry to just after the next legion's living division.
        /// </summary>
        private void CheckSC035(int idx)//連携行動（逆列）
        {
            if (idx > DataSetDef.NONINDEX && idx < this.initiativeData.Count && _funcDS.skillsControlF.CheckSC035(null, this.initiativeData[idx].atk))
            {
                // The boundary check uses the attacker's own index, not its legion, and no
                // successor is sought from slot PARTYDATA_BATTLEMEMBER - 1.
                int afterLegion = this.initiativeData[idx].atk.index < DataSetDef.PARTYDATA_BATTLEMEMBER - 1 ? this.initiativeData[idx].index + 1 : DataSetDef.NONINDEX;
                int afterDivisionIndex = this.initiativeData.FindIndex(a => a.index == afterLegion && !a.atk.DEATH);
                if (afterDivisionIndex > -1)
                {
                    this.MoveInitiative(idx, afterDivisionIndex + 1, 0, true);
                }
            }
        }

        //switchの処理（0はスキルで値を変更、1は固有スキル使用、スタートアップイニシアチブ使用）
        private void MoveInitiative(int sidx, int didx, int sw, bool checkSw = true)
        {
            UnityEngine.Debug.Log("MoveInitiative(sidx(" + sidx + "), didx(" + didx + "), sw(" + sw + "), checkSw(" + checkSw + ")");
            // didx may equal Count, which appends the copy at the end of the list.
            if (sidx > DataSetDef.NONINDEX && sidx < this.initiativeData.Count && didx > DataSetDef.NONINDEX && didx <= this.initiativeData.Count && sidx != didx)
            {
                UnityEngine.Debug.Log("initiativeData[sidx].sw = " + this.initiativeData[sidx].sw);
                // && binds tighter than ||. With checkSw false any sw passes; otherwise mode 0
                // needs the entry at sw 0, mode 1 needs sw 1 or less, and mode 2 always passes.
                if (!checkSw || sw == 0 && this.initiativeData[sidx].sw == 0 || sw == 1 && this.initiativeData[sidx].sw <= 1 || sw == 2)     // 「skill:0」「fix:1」「assault:2」は置き換え可
                {
                    UnityEngine.Debug.Log("処理前" + string.Join(", ", this.initiativeData.Select((value, index) => string.Format("[{0}]{1}", index, value.atk.unique)).ToArray()));
                    // A new entry built from the original is inserted instead of moving the
                    // original itself, so the original's index shifts by one when didx is at or
                    // below it.
                    var e = new BTLInitiative(this.initiativeData[sidx]);
                    this.initiativeData.Insert(didx, e);
                    UnityEngine.Debug.Log("追加後" + string.Join(", ", this.initiativeData.Select((value, index) => string.Format("[{0}]{1}", index, value.atk.unique)).ToArray()));
                    int i = 0;
                    switch (sw)
                    {
                        case 0:
                        {
                            // Removes the original. Moving index 3 to 1 in [A,B,C,D] gives
                            // [A,D',B,C,D], and removing at 4 leaves [A,D',B,C]. Moving index 0 to
                            // 3 gives [B,C,A',D], so A ends up just before the entry that was at
                            // didx.
                            i = sidx < didx ? sidx : sidx + 1;
                            this.initiativeData.RemoveAt(i);
                            e.sw = 1;
                            break;
                        }
                        // The original is kept and both act. An sw value outside 0–2 reaches the
                        // switch only when checkSw is false, and then the copy is kept with no
                        // removal and no tag.
                        case 1:
                        {
                            e.sw = 2;
                            break;
                        }
                        case 2:
                        {
                            // Same removal as mode 0, but the sw tag is not assigned.
                            i = sidx < didx ? sidx : sidx + 1;
                            this.initiativeData.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            UnityEngine.Debug.Log("処理後" + string.Join(", ", this.initiativeData.Select((value, index) => string.Format("[{0}]{1}", index, value.atk.unique)).ToArray()));

        }
        #endregion
        #region その他個人的な補助メソッド
        /// <summary>
        /// Returns false when any recorded hit on the chosen target has a negative first HP damage
        /// value, and true otherwise. It also returns true when there is no hit data or no target.
        /// </summary>
        public bool CheckDeathProc(DivisionData atk, PartyData atkpd, DivisionData atkdef, DivisionData def, PartyData defpd, ActiveSkillData asd, int effIndex)
        {
            bool ret = true;
            List<string> exclu = new List<string>() { "SB","SC"};
            // Effect ids starting with "SB" or "SC" check atkdef instead of def. Substring(0, 2)
            // throws ArgumentOutOfRangeException for ids shorter than two characters.
            DivisionData dd = (exclu.Contains(asd.datas.effect[effIndex].id.Substring(0, 2))) ? atkdef : def;
            var ddlist = new List<BattleSkillWork.BTLDefData>();
            if (atk.work.com.defDataList != null && dd != null)
            {
                for (int i = 0; i < atk.work.com.defDataList.Count; i++)
                {
                    if (atk.work.com.defDataList[i].defData == null) continue;
                    for (int j = 0; j < atk.work.com.defDataList[i].defData.Count; j++)
                    {
                        // Targets are matched by index alone, so hit data for any division with
                        // the same index is collected.
                        if (atk.work.com.defDataList[i].defData[j] == null || atk.work.com.defDataList[i].defData[j].def == null || atk.work.com.defDataList[i].defData[j].def.index != dd.index) continue;
                        ddlist.Add(atk.work.com.defDataList[i].defData[j]);
                    }
                }
                for (int i = 0; i < ddlist.Count; i++)
                {
                    if (ddlist[i].damageHP[0] < 0)
                    {
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }
        #endregion
    }
}
