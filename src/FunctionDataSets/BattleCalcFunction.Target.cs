/*
 * Works out which divisions or parties each effect of an active skill hits in battle, and supplies
 * the target pickers and the hit roll that go with it. GetTarget reads the effect's scope and
 * picks a primary target. When the given target is missing or dead, it falls back to
 * GetMainTargetDivision or GetMainTargetDivisionEnemy. It then widens the pick per scope through
 * GetTargetDivision and may redirect it through CheckTargetChange, which totals SC023 and SC024
 * values for each division. Scatter-style effects draw random picks through ProcASDTarget and keep
 * them in the attacker's work.com.def3. Results go back through the caller's ref lists, which
 * GetTarget clears first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using DataSet;
using DataSet.SkillEffectParams;

namespace FunctionDataSets
{
    public partial class BattleCalcFunction : FunctionDataSetBase
    {
        /// <summary>
        /// Fills tardiv with target divisions, or tarpar with target parties, for effect effIndex
        /// of asd. It returns true only when a single-enemy target was redirected by
        /// CheckTargetChange. The first if-chain picks the party list pd and a primary division,
        /// the switch widens that per scope, and the scatter block can replace everything.
        /// checkChange turns on redirection for scope 0. atk must not be null, because its PLAYER,
        /// legion and work fields are read on most paths.
        /// </summary>
        public bool GetTarget( DivisionData atk, PartyData atkpd, DivisionData atkdef, DivisionData def, PartyData defpd, ActiveSkillData asd, int effIndex, bool checkChange,
                               ref List<DivisionData> tardiv, ref List<PartyData> tarpar, ref int sc024Val )
        {
            // 引数のダメージ参照を消去
            tardiv.Clear();
            // Both output lists are emptied, so anything the caller already put in them is
            // dropped; the caller owns the list instances.
            tarpar.Clear();
            // ローカル変数
            List<PartyData> pd = new List<PartyData>();
            DivisionData targetDiv = null;
            // tmpStart and wkEnd are the lowest and highest battle-member slots. They are the wrap
            // points when walking around the target's neighbours for scopes 1 and 11.
            int tmpStart = 0, tmpFrom = 0, tmpTarget = 0, tmpTo = 0;
            int wkEnd = DataSetDef.PARTYDATA_BATTLEMEMBER - 1;
            int legion;
            // sd is the single effect entry, whose scope drives the dispatch, while target and
            // range are read from the whole skill.
            SkillData sd = asd.datas.effect[effIndex];
            int scope = sd.scope;
            int target = asd.datas.target;
            int range = asd.datas.range;
            // Death checks start off for the skill ids listed in CheckDeathProc. Only for other
            // ids is the overload with the battle arguments consulted, and its answer decides
            // whether dead divisions are skipped as targets.
            bool checkDeath = CheckDeathProc(sd.id);
            checkDeath = (!checkDeath) ? checkDeath : CheckDeathProc( atk, atkpd, atkdef, def, defpd, asd, effIndex);
            int attackTarget = DataSetDef.NONINDEX;
            int defendTarget = DataSetDef.NONINDEX;
            bool targetChange = false;
            int ccCnt = 0;      // SC023（挑発）、SC024（かばう）によるターゲット変更の種類
            bool dataChange = false;

            // 対象のdef値を初期化
            if(checkChange) {
                // Without checkChange, sc024Val keeps the caller's value unless the scatter block
                // runs, because that block writes it through CheckTargetChange either way.
                sc024Val = 0;
            }
            // デバッグ用処理
            Debug.Log("GetTarget()");
            Debug.Log((atk == null) ? "atk = null" : "atk = " + atk.unique);
            Debug.Log((atkpd == null) ? "atkpd = null" : "atkpd = " + atkpd.unique);
            Debug.Log((atkdef == null) ? "atkdef = null" : "atkdef = " + atkdef.unique);
            Debug.Log((def == null) ? "def = null" : "def = " + def.unique);
            Debug.Log((defpd == null) ? "defpd = null" : "defpd = " + defpd.unique);
            Debug.Log("scope = " + scope);

            // ターゲットのデータを代入しておく
            // 必要に応じてターゲットの再算出/戦闘ユニット化をしておく
            // 0      効果対象範囲（単体（対敵））
            if(scope == 0) {
                Debug.Log("パーティは敵（敵単体）");
                pd.Add(defpd);
                // A missing defender is replaced, and so is a dead one when death checks apply. A
                // non-PLAYER attacker uses GetMainTargetDivision with dominion 0, which takes the
                // lowest-HP member. A PLAYER attacker uses the weighted picker in
                // GetMainTargetDivisionEnemy.
                if(def == null || (def.DEATH && checkDeath)) {
                    defendTarget = (!atk.PLAYER) ? GetMainTargetDivision(-1, defpd, 0, range, DataSetDef.NONINDEX, checkDeath) : GetMainTargetDivisionEnemy(sd.id, -1, defpd, range, checkDeath);
                    // An index outside 0 to Count-1, NONINDEX included, leaves targetDiv null, and
                    // that null is still the entry added to tardiv.
                    targetDiv = (defendTarget > DataSetDef.NONINDEX && defendTarget < defpd.division.Count) ? defpd.division[defendTarget] : null;
                } else {
                    targetDiv = def;
                }
                tardiv.Add(targetDiv);
            // 10     効果対象範囲（本人のみ）
            } else if(scope == 10) {
                Debug.Log("パーティは自軍（自軍本人）");
                pd.Add(atkpd);
                // The attacker is its own target; no death check or fallback applies here.
                targetDiv = atk;
                tardiv.Add(targetDiv);
            // 14     効果対象範囲（単体（対味方））
            } else if(scope == 14) {
                Debug.Log("パーティは自軍（自軍単体）  atkdef = " + ((atkdef == null) ? "null" : atkdef.unique + "  hp.now = " + atkdef.hp.now + "  DEATH = " + atkdef.DEATH) + "  checkDeath = " + checkDeath);
                pd.Add(atkpd);
                // Uses the same fallback as the enemy scopes, but on the attacker's own party and
                // with the pickers swapped. A non-PLAYER attacker uses GetMainTargetDivisionEnemy
                // and passes atk.legion as myLegion.
                if(atkdef == null || (atkdef.DEATH && checkDeath)) {
                    attackTarget = (!atk.PLAYER) ? GetMainTargetDivisionEnemy(sd.id, atk.legion, atkpd, range, checkDeath) : GetMainTargetDivision(atk.legion, atkpd, 0, range, DataSetDef.NONINDEX, checkDeath);
                    targetDiv = (attackTarget > DataSetDef.NONINDEX && attackTarget < atkpd.division.Count) ? atkpd.division[attackTarget] : null;
                } else {
                    targetDiv = atkdef;
                }
                tardiv.Add(targetDiv);
            // 1      効果対象範囲（敵目標中心３体）
            // 2      効果対象範囲（敵全体）
            // 3      効果対象範囲（敵陣営）
            } else if(scope < 10) {
                Debug.Log("パーティは敵（敵目標中心３体、敵全体、敵陣営）");
                // Scopes 1 to 3 share the single-enemy primary-target logic, and the switch below
                // widens the result.
                pd.Add(defpd);
                if(def == null || (def.DEATH && checkDeath)) {
                    defendTarget = (!atk.PLAYER) ? GetMainTargetDivision(-1, defpd, 0, range, DataSetDef.NONINDEX, checkDeath) : GetMainTargetDivisionEnemy(sd.id, -1, defpd, range, checkDeath);
                    targetDiv = (defendTarget > DataSetDef.NONINDEX && defendTarget < defpd.division.Count) ? defpd.division[defendTarget] : null;
                } else {
                    targetDiv = def;
                }
                tardiv.Add(targetDiv);
            // 11     効果対象範囲（自目標中心３体）
            // 12     効果対象範囲（自全体）
            // 13     効果対象範囲（自陣営）
            } else if(scope < 100) {
                Debug.Log("パーティは自軍（自目標中心３体、自全体、自陣営）");
                pd.Add(atkpd);
                if(atkdef == null || (atkdef.DEATH && checkDeath)) {
                    Debug.Log("atkdef == null || (atkdef.DEATH && checkDeath)");
                    attackTarget = (!atk.PLAYER) ? GetMainTargetDivisionEnemy(sd.id, atk.legion, atkpd, range, checkDeath) : GetMainTargetDivision(atk.legion, atkpd, 0, range, DataSetDef.NONINDEX, checkDeath);
                    Debug.Log("atkdefLegion = " + attackTarget);
                    targetDiv = (attackTarget > DataSetDef.NONINDEX && attackTarget < atkpd.division.Count) ? atkpd.division[attackTarget] : null;
                    Debug.Log("sdiv = " + ((targetDiv != null) ? targetDiv.unique : "null"));
                } else {
                    targetDiv = atkdef;
                }
                tardiv.Add(targetDiv);
            // 100    効果対象範囲（敵味方全体）
            // 101    効果対象範囲（両陣営）
            // 102    効果対象範囲（本人以外全て）
            } else {
                Debug.Log("パーティは両軍（敵味方全体、両陣営、本人以外全て）");
                // For both-side scopes only the fallback indexes are computed. targetDiv stays
                // null and tardiv stays empty, so the switch builds the whole list.
                if(atkdef == null || (atkdef.DEATH && checkDeath)) {
                    attackTarget = (!atk.PLAYER) ? GetMainTargetDivisionEnemy(sd.id, atk.legion, atkpd, range, checkDeath) : GetMainTargetDivision(atk.legion, atkpd, 0, range, DataSetDef.NONINDEX, checkDeath);
                }
                if(def == null || (def.DEATH && checkDeath)) {
                    defendTarget = (!atk.PLAYER) ? GetMainTargetDivision(-1, defpd, 0, range, DataSetDef.NONINDEX, checkDeath) : GetMainTargetDivisionEnemy(sd.id, -1, defpd, range, checkDeath);
                }
                // Order matters: in cases 100 and 102, pd[0] is the defending party and pd[1] is
                // the attacker's party.
                pd.Add(defpd);
                pd.Add(atkpd);
            }
            switch(scope) {
            // 1      効果対象範囲（敵目標中心３体）
            // 11     効果対象範囲（自目標中心３体）
            case 1:       case 11:
                Debug.Log((scope == 1) ? "敵目標中心３体" : "自目標中心３体");

                tmpFrom = 0;
                tmpTo = DataSetDef.PARTYDATA_BATTLEMEMBER - 1;
                // Without a primary target there is no centre, so no neighbours are added.
                if(targetDiv == null) {
                    break;
                }
                // The left walk starts at the target's slot and steps down, wrapping from slot 0
                // to wkEnd. It keeps the first occupied slot, skipping dead ones when death checks
                // apply, and tmpFrom counts the steps taken.
                legion = targetDiv.legion;
                for(tmpTarget=0; tmpTarget<tmpTo; tmpTarget++) {
                    legion = (legion == tmpStart) ? wkEnd : --legion;
                    tmpFrom++;
                    if(pd[0].division[legion] == null) {
                        continue;
                    } else if(checkDeath && pd[0].division[legion].DEATH) {
                        continue;
                    }
                    tardiv.Add(pd[0].division[legion]);
                    break;
                }
                // Shrinking tmpTo by the left walk's steps stops the right walk, which wraps from
                // wkEnd to 0, before it reaches the slot the left walk took. Example: with the
                // target at slot 0, the left walk tries wkEnd first and, if it accepts it, tmpFrom
                // is 1. The right walk may then try slots 1 to wkEnd-1. If the left walk found
                // nothing, tmpFrom equals tmpTo and the right walk runs zero times, since every
                // other slot was already ruled out.
                tmpTo -= tmpFrom;
                legion = targetDiv.legion;
                for(tmpTarget=0; tmpTarget<tmpTo; tmpTarget++) {
                    legion = (legion == wkEnd) ? tmpStart : ++legion;
                    if(pd[0].division[legion] == null) {
                        continue;
                    } else if(checkDeath && pd[0].division[legion].DEATH) {
                        continue;
                    }
                    tardiv.Add(pd[0].division[legion]);
                    break;
                }
                break;
            // 2      効果対象範囲（敵全体）
            // 12     効果対象範囲（自全体）
            case 2:      case 12:
                Debug.Log((scope == 2) ? "敵全体" : "自全体");
                // The primary target stays first in tardiv and its slot is excluded here so it is
                // not listed twice; the other members follow in slot order.
                tardiv.AddRange(GetTargetDivision(pd[0], DataSetDef.PARTYDATA_BATTLEMEMBER, checkDeath, (targetDiv != null) ? targetDiv.legion : DataSetDef.NONINDEX));
                break;
            // 3      効果対象範囲（敵陣営）
            // 13     効果対象範囲（自陣営）
            case 3:      case 13:
                Debug.Log((scope == 3) ? "敵陣営" : "自陣営");
                // Party scopes return whole parties in tarpar, and tardiv keeps only the primary
                // division added by the if-chain.
                tarpar.AddRange(pd);
                break;
            // 100    効果対象範囲（敵味方全体）
            case 100:
                Debug.Log("敵味方全体");
                // The enemy side comes first: the re-picked defendTarget division, then the rest
                // of defpd without it. After that come the attacker and the rest of atkpd without
                // the attacker's slot. defendTarget is only set when def was missing or dead, so
                // with a live def the else branch lists all of defpd.
                targetDiv = (defendTarget <= DataSetDef.NONINDEX || defendTarget >= defpd.division.Count) ? null : defpd.division[defendTarget];
                if(targetDiv != null) {
                    tardiv.Add(targetDiv);
                    tardiv.AddRange(GetTargetDivision(pd[0], DataSetDef.PARTYDATA_BATTLEMEMBER, checkDeath, defendTarget));
                } else {
                    tardiv.AddRange(GetTargetDivision(pd[0], DataSetDef.PARTYDATA_BATTLEMEMBER, checkDeath));
                }
                // atk is added without any death check.
                tardiv.Add(atk);
                tardiv.AddRange(GetTargetDivision(pd[1], DataSetDef.PARTYDATA_BATTLEMEMBER, checkDeath, atk.legion));
                break;
            // 101    効果対象範囲（両陣営）
            case 101:
                Debug.Log("両陣営");
                // Both parties go to tarpar, defender first.
                tarpar.AddRange(pd);
                dataChange = true;
                break;
            // 102    効果対象範囲（本人以外全て）
            case 102:
                Debug.Log("本人以外全て");
                // Works like scope 100 except for the attacker: atk itself is not added, and its
                // slot is excluded from atkpd.
                targetDiv = (defendTarget <= DataSetDef.NONINDEX || defendTarget >= defpd.division.Count) ? null : defpd.division[defendTarget];
                if(targetDiv != null) {
                    tardiv.Add(targetDiv);
                    tardiv.AddRange(GetTargetDivision(pd[0], DataSetDef.PARTYDATA_BATTLEMEMBER, checkDeath, defendTarget));
                } else {
                    tardiv.AddRange(GetTargetDivision(pd[0], DataSetDef.PARTYDATA_BATTLEMEMBER, checkDeath));
                }
                tardiv.AddRange(GetTargetDivision(pd[1], DataSetDef.PARTYDATA_BATTLEMEMBER, checkDeath, atk.legion));
                break;
            // 0      効果対象範囲（単体（対敵））
            case 0:
                // Only a non-null primary target can be redirected. CheckTargetChange gets defpd
                // alone, so the flat index it returns is directly a slot of defpd. It returns the
                // passed legion unchanged when neither cover nor provoke fires, so equality means
                // no redirect.
                if(checkChange && tardiv[0] != null){
                    // SC023（挑発）、SC024（かばう）チェック
                    List<PartyData> wkpdlst = new List<PartyData>();
                    wkpdlst.Add(defpd);
                    tmpTarget = CheckTargetChange(wkpdlst, tardiv[0].legion, DataSetDef.NONINDEX, out sc024Val, out ccCnt);
                    // ターゲット変更
                    if(tmpTarget != tardiv[0].legion) {
                        Debug.Log("SC023（挑発）、SC024（かばう）によるターゲット変更あり");
                        Debug.Log("tardiv  " + tardiv[0].unique + "　→　" + defpd.division[tmpTarget].unique);
                        tardiv.Clear();
                        tardiv.Add(defpd.division[tmpTarget]);
                        targetChange = true;
                    }
                }
                break;
            }

            // Scatter style Attack will be selected random target, if (SC023ProvokeSkill, SC024CoverSkill) exist.
            if(atk.work.com.def3 == null && scope != 0 && scope != 14 && 
               scope != 10 && target == 1) {
                Debug.Log("無作為＆挑発・かばうによるターゲット変更");
                List<PartyData> tmpPdlst = null;
                int wkSelTar = DataSetDef.NONINDEX;
                // For both-side scopes the pool is atkpd then defpd, the reverse of pd. Scope 102
                // passes atk.legion to CheckTargetChange, which skips that slot only in the first
                // party (atkpd), so the attacker cannot become the redirected target.
                if(scope == 101 || scope == 100 || scope == 102) {
                    List<PartyData> wkplst = new List<PartyData>();
                    wkplst.Add(atkpd);
                    wkplst.Add(defpd);
                    tmpPdlst = wkplst;
                    if(scope == 102) {
                        wkSelTar = atk.legion;
                    }
                } else {
                    List<PartyData> wkplst = new List<PartyData>();
                    wkplst.Add(defpd);
                    tmpPdlst = wkplst;
                }
                // ターゲットとなるユーザーデータを取得
                List<DivisionData> tmpLst = FunctionDataSet.Instance.battleCalcF.ProcASDTarget(tmpPdlst, tardiv, (int)asd.datas.count);
                // ターゲット変更の値を取得
                int tmpChg = FunctionDataSet.Instance.battleCalcF.CheckTargetChange(tmpPdlst, DataSetDef.NONINDEX, wkSelTar, out sc024Val, out ccCnt);
                if(ccCnt > 0) {
                    // A flat index below PARTYDATA_BATTLEMEMBER is a slot in tmpPdlst[0], and
                    // higher ones are shifted into tmpPdlst[1]; for example,
                    // PARTYDATA_BATTLEMEMBER + 2 is slot 2 of the second party. Every random pick
                    // is then overwritten with that cover or provoke holder.
                    atk.work.com.def2 = (tmpChg < DataSetDef.PARTYDATA_BATTLEMEMBER) ? tmpPdlst[0].division[tmpChg] : tmpPdlst[1].division[tmpChg - DataSetDef.PARTYDATA_BATTLEMEMBER];
                    for(int i=0; i<tmpLst.Count; i++) {
                        tmpLst[i] = atk.work.com.def2;
                    }
                }
                atk.work.com.def3 = tmpLst;
                // tarpar is cleared, so when this block runs, party scopes 3, 13 and 101 also end
                // up as individual division picks.
                tarpar.Clear();
                tardiv.Clear();
                tardiv.AddRange(tmpLst);
            }

            // デバッグ用処理
            if(tarpar != null) {
                for(int i=0; i<tarpar.Count; i++) {
                    if(tarpar[i] == null) {
                        Debug.Log("tarpar[" + i + "] == null");
                    } else if(tarpar[i].index <= DataSetDef.NONINDEX) {
                        Debug.Log("tarpar[" + i + "] = " + tarpar[i].unique + "    index = " + tarpar[i].index);
                    } else {
                        Debug.Log("tarpar[" + i + "] = " + tarpar[i].unique);
                    }
                }
            }
            if(tardiv != null) {
                for(int i=0; i<tardiv.Count; i++) {
                    if(tardiv[i] == null) {
                        Debug.Log("tardiv[" + i + "] == null");
                    } else if(tardiv[i].index <= DataSetDef.NONINDEX) {
                        Debug.Log("tardiv[" + i + "] = " + tardiv[i].unique + "    index = " + tardiv[i].index);
                    } else {
                        Debug.Log("tardiv[" + i + "] = " + tardiv[i].unique);
                    }
                }
            }

            return targetChange;
        }

        // ターゲットとなるユーザーデータを配列化する
        // selectCount件の対象を選ぶ
        public List<DivisionData> ProcASDTarget(List<PartyData> pdlst, List<DivisionData> ddlst, int selectCount)
        {
            // Builds a pool from GetBattleMember for each party plus every entry of ddlst. It then
            // draws selectCount entries uniformly with replacement, so a division can be picked
            // more than once. Returns null when the pool is empty, and an empty list when the pool
            // has entries but selectCount is zero or less.
            Debug.Log("ProcASDTarget()    selectCount = " + selectCount);
            List<DivisionData> wkddlst = new List<DivisionData>();
            List<DivisionData> dd = null;

            // ターゲットになるキャラを配列に入れる
            if(pdlst != null && pdlst.Count > 0) {
                for(int i=0; i<pdlst.Count; i++) {
                    List<DivisionData> wklst = GetBattleMember(pdlst[i], true, false);
                    wkddlst.AddRange(wklst);
                }
            }
            if(ddlst != null && ddlst.Count > 0) {
                wkddlst.AddRange(ddlst);
            }
            if(wkddlst.Count > 0) {
                dd = new List<DivisionData>();
                for(int i=0; i<selectCount; i++) {
                    // Random.Range with int arguments excludes the upper bound, so rnd runs from 0
                    // to Count-1.
                    int rnd = UnityEngine.Random.Range(0, wkddlst.Count);
                    dd.Add(wkddlst[rnd]);
                    Debug.Log("rnd = " + rnd + "    wkddlst[" + rnd + "] = " + wkddlst[rnd].unique + "    dd[" + i + "] = " + dd[i].unique);
                }
            }

            Debug.Log((dd != null) ? "引数は正しい" : "引数にList<PartyData>かList<DivisionData>がセットされていない");
            return dd;
        }

        // 戦死するとチェックがかかるスキルを配列化
        private bool CheckDeathProc(string skillId)
        {
            // The list is rebuilt on every call. The result is false for SB002 and SF001, which
            // turns death checks off for those skills, and true for any other id, null included.
            List<string> spath;
            spath = new List<string>();
            spath.Add("SB002");
            spath.Add("SF001");
            return (!spath.Contains(skillId));
        }

        // ターゲットとなるユーザーデータを配列化する
        private List<DivisionData> GetTargetDivision(PartyData pd, int cnt, bool checkDeath, params int[] startLegion)
        {
            // Scans slots 0 to cnt-1 of pd.division and keeps each one that is not listed in
            // startLegion, not null and, when checkDeath is set, not dead. With no startLegion
            // values, no slot is excluded by index. cnt must not exceed the length of pd.division.
            Debug.Log("GetTargetDivision()");
            Debug.Log("cnt = " + cnt + "    checkDeath = " + checkDeath);
            Debug.Log("startLegion[]");
            for(int i=0; i<startLegion.Length; i++) {
                Debug.Log(i + "  " + startLegion[i]);
            }
            List<DivisionData> divlst = new List<DivisionData>();
            for(int i=0; i<cnt; i++) {
                Debug.Log("pd.division[" + i + "] = " + ((pd.division[i] != null) ? (!pd.division[i].DEATH ? "ALIVE" : "DEATH")  : "null"));
                if(startLegion.Contains(i) || pd.division[i] == null || (checkDeath && pd.division[i].DEATH)) {
                    continue;
                }
                divlst.Add(pd.division[i]);
                Debug.Log("Set    " + pd.division[i]);
            }
            return divlst;
        }
        // 敵対象を取得
        public void SetAttackTarget(List<PartyData> pd, out List<DivisionData> tardiv, bool checkDeath = true)
        {
            // Always produces a list: empty when pd is null, otherwise the qualifying members of
            // every party in party order, with no slot excluded.
            tardiv = new List<DivisionData>();
            if(pd != null) {
                for(int i=0; i<pd.Count; i++) {
                    tardiv.AddRange(GetTargetDivision(pd[i], DataSetDef.PARTYDATA_BATTLEMEMBER, checkDeath));
                }
            }
        }
        // HPが最小のDivisionを取得
        public int GetMinHPDivision(PartyData pd, bool checkDeath = true)
        {
            // Compares hp.PER cast to int, not hp.now, and returns the member's legion slot rather
            // than its position in ddlst. The strict < keeps the first member on ties; for
            // example, PER values 40, 25, 25 return the second member's legion. NONINDEX comes
            // back when GetBattleMember yields no one.
            int ret = DataSetDef.NONINDEX;
            int minHP = Int32.MaxValue;
            Debug.Log("GetMinHPDivision()    pd = " + pd.unique + "    checkDeath = " + checkDeath);
            List<DivisionData> ddlst = GetBattleMember(pd, checkDeath, false);
            for(int i=0; i<ddlst.Count; i++) {
                Debug.Log("ret = " + ret + "ddlst[" + i + "] = " + ddlst[i].hp.now + "    minHP" + minHP);
                if((int)ddlst[i].hp.PER < minHP) {
                    minHP = (int)ddlst[i].hp.PER;
                    ret = ddlst[i].legion;
                }
            }
            if(ret > DataSetDef.NONINDEX) {
                Debug.Log("ret = " + ret + ((ret > DataSetDef.NONINDEX) ? "    pd.division[" + ret + "] = " + pd.division[ret].hp.now : ""));
            }
            return ret;
        }
        // MPが最小のDivisionを取得
        public int GetMinMPDivision(int myLegion, PartyData pd, bool checkDeath = true)
        {
            // Makes the same selection as GetMinHPDivision, but on mp.PER, with the same tie rule
            // and NONINDEX result for an empty member list.
            int ret = DataSetDef.NONINDEX;
            int minHP = Int32.MaxValue;
            Debug.Log("GetMinMPDivision()    pd = " + pd.unique + "    checkDeath = " + checkDeath);
            List<DivisionData> ddlst = GetBattleMember(pd, checkDeath, false);
            for(int i=0; i<ddlst.Count; i++) {
                Debug.Log("ret = " + ret + "ddlst[" + i + "] = " + ddlst[i].mp.now + "    minHP" + minHP);
                if((int)ddlst[i].mp.PER < minHP) {
                    minHP = (int)ddlst[i].mp.PER;
                    ret = ddlst[i].legion;
                }
            }
            if(ret > DataSetDef.NONINDEX) {
                Debug.Log("ret = " + ret + ((ret > DataSetDef.NONINDEX) ? "    pd.division[" + ret + "] = " + pd.division[ret].mp.now : ""));
            }
            return ret;
        }
        // n/500を2、n/200を3のような比率でSelectTargetの値を取得する
        // ---------
        // こちらはEnemy用のAI
        // ---------
        public int GetMainTargetDivisionEnemy(string asdid, int myLegion, PartyData pdTarget, int range, bool checkDeath = true)
        {
            // A range of 0 takes the near weight table and any other range the far one; each
            // weight belongs to the slot with the same index.
            List<int> rateBase = (range == 0) ? ExtraConstants.TARGET_NEAR : ExtraConstants.TARGET_FAR;
            int ret = DataSetDef.NONINDEX;

            Debug.Log("GetMainTargetDivisionEnemy()  asdid = " + asdid + "  myLegion =   pdTarget = " + pdTarget.unique + "  range = " + range + "  checkDeath = " + checkDeath);

            // The directed picks apply only on difficulty 1 and above. On lower difficulty, or for
            // any other id, ret stays NONINDEX and the weighted draw below decides.
            if(UserDataSet.Save.gameData.difficulty >= 1 && asdid != null) {
                switch(asdid) {
                // SB001はHP最小
                case "SB001":
                    ret = GetMinHPDivision(pdTarget);
                    break;
                // SB002はHP最小（戦死考慮なし）
                case "SB002":
                    ret = GetMinHPDivision(pdTarget, false);
                    break;
                // SB003はMP最小
                case "SB003":
                    ret = GetMinMPDivision(myLegion, pdTarget);
                    break;
                }
            }

            // 特殊なターゲット取得でValidな値がセットされなかった場合、ここでターゲットを取得
            // ※PartyData.division[n] = nullの場合を考えgetMinHPDivision(), GetMinMPDivision()の時点で不正な値はできない
            if(ret == DataSetDef.NONINDEX) {
                // Weighted draw: rnd is taken from 0 to sum-1, and the weights are subtracted in
                // slot order until rnd reaches zero or below. Because the test is <= 0, slot 0
                // gets one value more than its weight. For example, weights 2 and 3 give rnd 0 to
                // 4: 0, 1 and 2 pick slot 0, while 3 and 4 pick slot 1.
                bool loop = false;
                int i = 0;
                // check marks the slots that may still be tried, and each tried slot is set to 0.
                // A later draw landing on a tried slot falls through to the next untried slot in
                // order. Once every mark is 0, the search ends with NONINDEX.
                List<int> check = DataSetDef.SetInitialize<int>(5, 1);
                do {
                    int rnd = UnityEngine.Random.Range(0, rateBase.Sum());
                    Debug.Log("rnd = " + rnd);
                    for(i=0; i<rateBase.Count; i++) {
                        rnd -= rateBase[i];
                        Debug.Log("rnd -= rateBase[i](" + rateBase[i] + ")  = " + rnd);
                        if(rnd <= 0) {
                            if(check[i] > 0) {
                                check[i] = 0;
                                // null or 戦死状態の場合はループで探す（戦死）
                                if(pdTarget.division[i] != null && pdTarget.division[i].index > DataSetDef.NONINDEX) {
                                    if(!checkDeath || (checkDeath && !pdTarget.division[i].DEATH)) {
                                        Debug.Log("ターゲット発見  " + i);
                                        loop = true;
                                    }
                                }
                                break;
                            } else {
                                if(check.Sum() <= 0) {
                                    i = DataSetDef.NONINDEX;
                                    loop = true;
                                    break;
                                }
                            }
                        }
                    }
                } while(!loop);
                // i is either the accepted slot or NONINDEX.
                ret = i;
            }

            if(ret > DataSetDef.NONINDEX) {
                Debug.Log("ターゲットは " + ret + " " + pdTarget.division[ret].id + "(" + pdTarget.division[ret].unique + ")");
            }
            return ret;
        }
        // n/500を2、n/200を3のような比率でSelectTargetの値を取得する
        // ---------
        // こちらはパーティ全体（基本のPlayer用、Enemy用はGetMainTargetDivisionEnemy）
        // ---------
        public int GetMainTargetDivision(int myLegion, PartyData pdTarget, int dominion, int range, int selectTarget = -1, bool checkDeath = true)
        {
            // Keeps selectTarget when it points at an occupied slot that is alive, or any occupied
            // slot when death checks are off. Otherwise dominion 0 takes the lowest-HP member
            // using GetMinHPDivision's default death check. Any other dominion uses the weighted
            // draw with an empty id, which matches no directed case. A null pdTarget returns
            // NONINDEX.
            int ret = DataSetDef.NONINDEX;
            Debug.Log("GetMainTargetDivision()");
            if(pdTarget != null) {
                if(selectTarget <= DataSetDef.NONINDEX || pdTarget.division[selectTarget] == null || (checkDeath && pdTarget.division[selectTarget].DEATH)) {
                    if(dominion == 0) {
                        ret = GetMinHPDivision(pdTarget);
                    } else {
                        ret = GetMainTargetDivisionEnemy(string.Empty, myLegion, pdTarget, range, checkDeath);
                    }
                } else {
                    ret = selectTarget;
                }
            }
            return ret;
        }
        // 共通Function
        // 使用されるスキルが単体（対敵）、またはPC戦をするスキルの場合ターゲット変更の可能性をチェックし、
        // 引数の対象をターゲット変更して返す
        // nonCheckLegion = -1の時、全ての対象をチェック
        // nonCheckLegion = 適正値の場合、対象外の対象はターゲットにならない
        //
        // ターゲット変更の判定は先にSC024（かばう）で行い、該当なしならSC023（挑発）で行う
        // ターゲットとなるdivisionのSC023（挑発）の発動値を調べ、発動値/10％の確率で挑発発生
        // ターゲットとなるdivisionのSC024（かばう）の発動値を調べ、複数のかばう持ちがいる場合は発動値の高い人間を選ぶ
        public int CheckTargetChange(List<PartyData> pd, int targetLegion, int nonCheckLegion, out int sc024Val, out int changeRet)
        {
            /* パラメータについて
             * pd            : ターゲットとなる骸神将（敵全体時は1か2）で 
             * targetLegion  : プレイヤーが選んだターゲット戦線番号（０～はPartyDataList行と１対１の対応）
             * nonCheckLegion: プレイヤーが選んだ使用者の陣営番号（-1なら敵全体のことを指すので、-1以外の値ならそのパーティ全体に渡りチェックをしないようにする）
             */
            int ret = targetLegion;
            // The power lists and checkChange use the flat index p * PARTYDATA_BATTLEMEMBER + i
            // and are sized for at most two parties. The returned ret is such a flat index.
            List<int> sc023pow = DataSetDef.SetInitialize<int>(DataSetDef.PARTYDATA_BATTLEMEMBER * 2, 0);
            List<int> sc024pow = DataSetDef.SetInitialize<int>(DataSetDef.PARTYDATA_BATTLEMEMBER * 2, 0);
            // val holds four entries that GetValueSC023 and GetValueSC024 fill, and its sum is the
            // division's total power for that skill.
            List<int> val = DataSetDef.SetInitialize<int>(4, 0);
            List<int> checkChange = DataSetDef.SetInitialize<int>(DataSetDef.PARTYDATA_BATTLEMEMBER * 2, 0);  // 0：チェック対象外　1：挑発チェック対象　2：かばうチェック対象
            sc024Val = 0;
            changeRet = 0;

            Debug.Log("CheckTargetChange()");

            for(int p=0; p<pd.Count; p++) {
                Debug.Log(p + "  パーティーは　" + pd[p].unique);
                for(int i=0; i<DataSetDef.PARTYDATA_BATTLEMEMBER; i++) {
                    Debug.Log("division[" + i + "]チェック");
                    // チェック対象でないなら飛ばす
                    if(p == 0 && i == nonCheckLegion) {
                        Debug.Log("nonCheckLegion = " + nonCheckLegion + " なのでスルー");
                        continue;
                    // エンティティがnullかindexが不正ならスルー
                    } else if(pd[p].division[i] == null || pd[p].division[i].index <= DataSetDef.NONINDEX) {
                        continue;
                    }
                    Debug.Log("division[" + i + "]チェック = " + pd[p].division[i].unique);

                    // CalcSC023PowerTotal, CalcSC024PowerTotalを有効化するためリセットしておく
                    pd[p].division[i].units[0].work.CalcSC023PowerTotal = 0;
                    pd[p].division[i].units[0].work.CalcSC024PowerTotal = 0;
                    // そのdivisionが死亡状態ならスルーしたいので
                    if(pd[p].division[i].DEATH) {
                        continue;
                    }

                    // デバッグメッセージ
                    Debug.Log("division[" + i + "] = " + pd[p].division[i].unique + " は生存中");

                    // ターゲット対象の挑発の発動可能値を取得
                    GetValueSC023(pd[p], pd[p].division[i], val);
                    Debug.Log("GetValueSC023    val" + string.Join(", val", val.Select((value, index) => $"[{index}]{value}").ToArray()));
                    // A positive provoke total marks the division as a provoke candidate (1). val
                    // is then zeroed so the cover values read next do not add onto it.
                    sc023pow[p * DataSetDef.PARTYDATA_BATTLEMEMBER + i] = val.Sum();
                    pd[p].division[i].units[0].work.CalcSC023PowerTotal = val.Sum();
                    Debug.Log("CalcSC023PowerTotal = " + pd[p].division[i].units[0].work.CalcSC023PowerTotal);
                    // 挑発値を再びクリアして
                    DataSetDef.SetList2Val(val, 4, 0, DataSetDef.ENUM_SETPOWVAL.代入);
                    // チェック情報を設定
                    checkChange[p * DataSetDef.PARTYDATA_BATTLEMEMBER + i] = (sc023pow[p * DataSetDef.PARTYDATA_BATTLEMEMBER + i] <= 0) ? 0 : 1;

                    // ターゲット対象のかばうの発動可能値を取得
                    GetValueSC024(pd[p], pd[p].division[i], val);
                    Debug.Log("GetValueSC024    val" + string.Join(", val", val.Select((value, index) => $"[{index}]{value}").ToArray()));
                    // A positive cover total replaces the mark with 2, so a division holding both
                    // values is treated only as a cover candidate.
                    sc024pow[p * DataSetDef.PARTYDATA_BATTLEMEMBER + i] = val.Sum();
                    pd[p].division[i].units[0].work.CalcSC024PowerTotal = val.Sum();
                    Debug.Log("CalcSC024PowerTotal = " + pd[p].division[i].units[0].work.CalcSC024PowerTotal);
                    // かばうの記録
                    checkChange[p * DataSetDef.PARTYDATA_BATTLEMEMBER + i] = (sc024pow[p * DataSetDef.PARTYDATA_BATTLEMEMBER + i] <= 0) ? checkChange[p * DataSetDef.PARTYDATA_BATTLEMEMBER + i] : 2;
                    // かばう値を再びクリアして
                    DataSetDef.SetList2Val(val, 4, 0, DataSetDef.ENUM_SETPOWVAL.代入);
                    Debug.Log("checkChange[" + (p * DataSetDef.PARTYDATA_BATTLEMEMBER + i) +  "] = " + checkChange[p * DataSetDef.PARTYDATA_BATTLEMEMBER + i]);
                }
            }

            // ダメージ対象となる骸神将三体の中で、かばうスキルを持つキャラを探してindexをList化
            List<int> ccIndex = checkChange.Select((v, i) => new { v, i }).Where(v => v.v == 2).Select(v => v.i).ToList();
            
            // ccIndex lists the flat indexes marked 2, in ascending order.
            Debug.Log("ccIndex  " + string.Join(", ", ccIndex.Select((value, index) => $"[{index}]{value}").ToArray()));
            // ダメージ対象となる骸神将三体の中で、かばうスキルを持つキャラがいた場合盛り上がりゲージを比較し代理キャラを算出しておく
            // かばうスキルを持つキャラがいない場合は挑発を行ってみて、挑発に引っかかっていないか調べる
            if(ccIndex.Count > 0) {
                Debug.Log("******  かばう発生  ******");
                // ノーマル以上ならスキル性能値の一番高い人
                if(UserDataSet.Save.gameData.difficulty >= 1) {
                    // On difficulty 1 and above the highest cover total wins, and the strict <
                    // keeps the lowest flat index on ties; for example, totals of 30 at index 1
                    // and 30 at index 6 pick 1. Below that difficulty, a cover holder is drawn
                    // uniformly.
                    int maxVal = sc024pow[ccIndex[0]];
                    int maxLegion = ccIndex[0];
                    for(int i=1; i<ccIndex.Count; i++) {
                        if(maxVal < sc024pow[ccIndex[i]]) {
                            maxVal = sc024pow[ccIndex[i]];
                            maxLegion = ccIndex[i];
                        }
                    }
                    ret = maxLegion;
                    sc024Val = sc024pow[maxLegion];
                    Debug.Log("難易度ノーマル以上はスキル性能値の一番高いキャラ　ターゲット位置：" + targetLegion + "　→　" + ret);
                } else {
                    ret = ccIndex[UnityEngine.Random.Range(0, ccIndex.Count)];
                    sc024Val = sc024pow[ret];
                    Debug.Log("難易度ノーマルより下はランダム選択：" + targetLegion + "　→　" + ret);
                }
                // changeRet 2 reports a cover redirect, and sc024Val gives the caller the winner's
                // total.
                changeRet = 2;
            // かばい人がいない場合挑発を調べる
            } else {
                ccIndex = checkChange.Select((v, i) => new { v, i }).Where(v => v.v == 1).Select(v => v.i).ToList();
                Debug.Log("ccIndex  " + string.Join(", ", ccIndex.Select((value, index) => $"[{index}]{value}").ToArray()));
                // 挑発持ちが居て盛り上がり値も0以上であるならターゲット変更の可能性あり
                if(ccIndex.Count > 0) {
                    Debug.Log("******  挑発チェック  ******");
                    // ここがダメージ対象となる骸神将３体チェック
                    for(int i=0; i<ccIndex.Count; i++) {
                        // Provoke holders are rolled in ascending flat index, and the first
                        // success wins, so earlier slots get the first chance. The threshold is
                        // the total divided by 10 with integer division. For example, a total of
                        // 350 gives 35 and triggers when Rand100 returns below 35, while a total
                        // under 10 gives a threshold of 0.
                        int rnd = DataSetDef.Rand100();
                        Debug.Log(i + "    rnd = " + rnd + " :    sc023pow[" + ccIndex[i] + "] / 10 = " + sc023pow[ccIndex[i]] / 10);
                        if(rnd < sc023pow[ccIndex[i]] / 10) {
                            ret = ccIndex[i];
                            Debug.Log("******  挑発発生  ******");
                            Debug.Log("ターゲット位置　ターゲット位置：" + targetLegion + "　→　" + ret);
                            changeRet = 1;
                            break;
                        }
                    }
                }
            }
            // With no cover holder and no provoke success, ret is the unchanged targetLegion and
            // changeRet stays 0.
            return ret;
        }
        // 引数で指定した対象に対して命中判定を行う
        public bool CheckHit( BattleSkillWork.BTLCommand com, int effIndex, int defIndex )
        {
            // The target is hit when a Rand1000 draw falls below CalcHit's value; for example, a
            // value of 950 hits for any draw below 950. The result is stored on the attacker's
            // first unit for this effect and target, so defDataList must already hold entries at
            // effIndex and defIndex.
            int hitVal = CalcHit(com, effIndex, defIndex);
            int rndVal = DataSetDef.Rand1000();
            Debug.Log("CalcHit()  val = " + hitVal + "    rnd = " + rndVal);
            com.atk.units[0].work.com.defDataList[effIndex].defData[defIndex].hit = (rndVal < hitVal) ? true : false;
            return com.atk.units[0].work.com.defDataList[effIndex].defData[defIndex].hit;
        }
    }
}
