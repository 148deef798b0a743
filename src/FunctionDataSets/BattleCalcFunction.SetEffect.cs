/*
 * Runs every effect of one active skill for the acting division. It first prunes dead members from
 * the assault chain list and cancels the chain if fewer than three remain, then resolves targets
 * for each pending effect slot in the order given by effectProcIndex. It dispatches each slot on
 * the two-letter prefix of its effect id to BTLSetEffect and execCalac, then marks the slot as
 * done in effectProc. Afterwards it records the skill for the result screen, splits the gauge gain
 * between attacker and defender parties, and logs per-target negate-skill state. Per-action state
 * lives in the first unit's work.com, while the assault chain fields and runActiveSkill are class
 * state shared across calls.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using DataSet.CatalogData;
using DataSet.CRIWAREData;
using DataSet.CSVData;
using static ExtraConstants;
using Make;
using ModelConstants;
using MONSTER;
using SkillConfig;
using DOTweenExtraction;

namespace FunctionDataSets
{
    /// <summary>
    /// 戦闘の計算に使用するファンクション
    /// </summary>
    public partial class BattleCalcFunction : FunctionDataSetBase
    {
        /// <summary>
        /// エフェクト実行
        /// </summary>
        public void BTLSetEffectAll(BTLInitiative ini)
        {
            // Everything below reads the acting division's first unit, so ini.atk.units[0] must
            // exist. SetEffectProcIndex runs before effectProcIndex is captured at the lines
            // below.
            DivisionData wkAtk = ini.atk;
            wkAtk.units[0].work.com.SetEffectProcIndex();

            // asd supplies the effect table that both effectProc and effectProcIndex index into.
            ActiveSkillData asd = ini.asd;

            // GetTarget refills deflst and pdlst by ref for each effect slot. SC, SE and SF use
            // the party list pdlst when it is non-empty and fall back to the division list deflst
            // otherwise.
            List<DivisionData> deflst = new List<DivisionData>();
            List<PartyData> pdlst = new List<PartyData>();

            SkillBase skillBase = null;
            // These locals are references to the lists held in work.com, not copies. Writing
            // effectProc at the end of each slot therefore updates the attacker's work data.
            // effectProc is indexed by effect slot (0 = not yet run, 1 = run), and effectProcIndex
            // maps loop position idx to a slot.
            List<int> effectProc = wkAtk.units[0].work.com.effectProc;
            List<int> effectProcIndex = wkAtk.units[0].work.com.effectProcIndex;

            Debug.Log("BTLSetEffectAll()  この攻撃は  atk = " +
                wkAtk.unique + "    asd = " + (asd == null ? "null" : asd.datas.id + "(" + asd.datas.name + ")"));

            // The join separator repeats the label, so the output reads like "effectProc[0]0,
            // effectProc[1]1".
            Debug.Log("effectProc" + string.Join(", effectProc", effectProc.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
            Debug.Log("effectProcIndex" + string.Join(", effectProcIndex", effectProcIndex.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));

            // アサルトチェインの実行タイミング
            if (!flgAssaultchainExec && assaultChainList != null && assaultChainList.Count > 0 && wkAtk.dominion == 0)
            {
                // This block runs at most once per chain, because flgAssaultchainExec is set
                // below. It also needs a non-empty assaultChainList and an attacker whose dominion
                // is 0. Chain members are looked up in the player party only.
                PartyData wkAtkPartyP = _user.partys.player;
                // Only an attack by a division whose legion is listed in the chain starts the
                // dead-member check.
                if (assaultChainList.Contains(wkAtk.legion))
                {
                    Debug.Log("アサルトチェイン実行開始");

                    // 戦闘開始時に死亡していた場合に備えて、
                    // アサルトチェインリストから死亡しているやつを取り除く
                    Debug.Log("死亡チェック");
                    // num counts only the divisions that pass the null/NONINDEX skip, so empty
                    // slots do not use up the PARTYDATA_BATTLEMEMBER limit.
                    int num = 0;
                    foreach (DivisionData dd in wkAtkPartyP.division)
                    {
                        Debug.Log("現在アサルトチェインリスト（位置番号）  " + string.Join(", ", assaultChainList.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));

                        if (dd == null || dd.index <= DataSetDef.NONINDEX) continue;
                        // FindIndex returns -1 for a legion that is not in the chain, and such a
                        // division is left alone even if it is dead. Only the first matching entry
                        // is removed.
                        int wkFi = assaultChainList.FindIndex(a => a == dd.legion);
                        if (wkFi > -1 && dd.DEATH)
                        {
                            Debug.Log(dd.unique + "　は死亡中のため除外");
                            assaultChainList.RemoveAt(wkFi);
                        }
                        // The pre-increment is reached only for valid divisions, so at most
                        // PARTYDATA_BATTLEMEMBER real divisions are examined.
                        if (++num >= DataSetDef.PARTYDATA_BATTLEMEMBER) break;
                    }

                    Debug.Log("死亡チェック後のアサルトチェインリスト（位置番号）  " + string.Join(", ", assaultChainList.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));

                    // The flag is set before the count check, so a chain that gets cancelled below
                    // is not re-examined on a later call.
                    flgAssaultchainExec = true;

                    // wkdd is the player division whose legion comes first in the pruned list,
                    // which the log calls the first ougi user. When the list is empty, null is
                    // used instead of indexing [0].
                    DivisionData wkdd = assaultChainList.Count > 0 ? wkAtkPartyP.division.Find(dd => dd.legion == assaultChainList[0]) : null;
                    // For example, a list [2,5,7] in which legion 5 is dead becomes [2,7]. The
                    // count is then 2, which is below 3, so flgAssaultchain, assaultChainMember
                    // and assaultChainList are all reset.
                    if (assaultChainList.Count < 3 || wkdd == null)
                    {
                        // 発動条件を満たせなくなったアサルトチェインのアサルトを解除
                        flgAssaultchain = false;
                        assaultChainMember.Clear();
                        assaultChainList.Clear();

                        Debug.Log("アサルトチェインメンバー数 = " + assaultChainList.Count + "    奥義使用者（最初の一人目） = " + (wkdd == null ? "null" : wkdd.unique));
                        Debug.Log("assaultChainList.Count >= 3 かつ wkdd != null　が満たされていないのでアサルトキャンセル");

                        Debug.Log("flgAssaultchain = " + flgAssaultchain);
                        Debug.Log("assaultChainMember = " + assaultChainMember.Count);
                        Debug.Log("assaultChainList = " + assaultChainList.Count);
                    }
                }
            }

            // 魔力コスト
            CalcCostMp(asd, wkAtk.work.com.pdatk, wkAtk);

            // addHP comes from CheckProcSC023024 only when no def2 override target is set.
            // GetTarget may update it by ref for each slot, and any positive value is copied onto
            // the first target's sc024Val.
            int addHP = 0;
            // recastList is forwarded to SC022 processing so the immediate SC effect can affect
            // recast values.
            List<int> recastList = ini.recastList;
            // Set by SA024 when either the party or unit CalcSA024[0] is positive. It is checked
            // at the bottom of the loop, so the current slot still gets marked and logged before
            // the remaining slots are abandoned.
            bool flgSA024Return = false;

            // def2, when present, replaces ini.def as the defender in GetTarget below and
            // suppresses this addHP pre-calculation.
            if (ini.atk.units[0].work.com.def2 == null)
                addHP = CheckProcSC023024(ini);

            CheckProcAC008(ini);

            // These two lists persist across all slots in this call, so each BTLCheckYM call sees
            // entries added by earlier slots.
            List<int> makeRunM = new List<int>();

            List<int> makeTargetList = new List<int>();
            // Walks ACTIVESKILLDATASET_EFFECT positions, so effectProcIndex must hold at least
            // that many entries.
            for (int idx = 0; idx < DataSetDef.ACTIVESKILLDATASET_EFFECT; idx++)
            {
                // Logs every valid candidate, including slots already marked as run.
                if (effectProcIndex[idx] > DataSetDef.NONINDEX)
                {
                    Debug.Log("エフェクト処理候補  " + asd.datas.effect[effectProcIndex[idx]].id +
                        "(" + asd.datas.effect[effectProcIndex[idx]].name +
                        ")    effectProc[effectProcIndex[" + idx + "]] = " + effectProc[effectProcIndex[idx]]);
                }
                // A slot runs only if it is valid and still 0 in effectProc. For example, with
                // effectProcIndex [2,0,...] and effectProc [0,1,0], idx 0 runs slot 2 and idx 1
                // skips slot 0.
                if (effectProcIndex[idx] > DataSetDef.NONINDEX && effectProc[effectProcIndex[idx]] == 0)
                {
                    // 各効果ごとに一回のみ実行する
                    Debug.Log("エフェクト処理実行  " + asd.datas.effect[effectProcIndex[idx]].id +
                        "(" + asd.datas.effect[effectProcIndex[idx]].name + ")");

                    // Target resolution is done through the shared FunctionDataSet instance. It
                    // refills deflst, pdlst and addHP by ref for this slot, using def2 instead of
                    // ini.def when def2 is set.
                    FunctionDataSet.Instance.battleCalcF.GetTarget(ini.atk, ini.atk.units[0].work.com.pdatk, ini.atkdef,
                        (ini.atk.units[0].work.com.def2 != null ? ini.atk.units[0].work.com.def2 : ini.def),
                        ini.atk.units[0].work.com.pddef, asd, effectProcIndex[idx], false, ref deflst, ref pdlst, ref addHP);

                    // Stores this slot's targets in defDataList. Lines that follow index
                    // defDataList[slot].defData[j] in the same order as deflst/pdlst, so this must
                    // happen first.
                    wkAtk.units[0].work.com.SetDefData(effectProcIndex[idx], deflst, pdlst);

                    // When addHP is positive, defData[0] must exist.
                    if (addHP > 0) wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[0].sc024Val = addHP;

                    List<DataSet.BattleSkillWork.BTLDefData> wkDefDataList;

                    SkillData effect = asd.datas.effect[effectProcIndex[idx]];
                    // An empty id leaves effectProc for this slot at 0, because the marking at the
                    // bottom of the block is skipped. The targets stored above remain in place.
                    if (effect.id.IsEmpty()) continue;
                    // The dispatch key is the first two characters, for example "SC034" gives
                    // "SC", so the id must be at least two characters long.
                    string heada = effect.id.Substring(0, 2);

                    Debug.Log(wkAtk.units[0].unique + "  skill = " + effect.id + "  work.com");

                    // BTLCheckYM runs only for ids that CheckBTLCheckYM maps to a positive value.
                    int checkSkillId = CheckBTLCheckYM(effect.id);
                    if (checkSkillId > 0)
                    {
                        BTLCheckYM(wkAtk.units[0].work.com, effectProcIndex[idx], checkSkillId, ref makeRunM, ref makeTargetList);
                    }

                    wkDefDataList = wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData;
                    Debug.Log("各種エフェクト処理switch前");
                    Debug.Log("攻撃者：" + wkAtk.unique);
                    // Logs each target's negate-skill state before dispatch. The target is named
                    // by tarParty when it has a valid index and by def otherwise.
                    for (int wkI = 0; wkI < wkDefDataList.Count; wkI++)
                    {
                        string target;
                        if (wkDefDataList[wkI].tarParty != null && wkDefDataList[wkI].tarParty.index > DataSetDef.NONINDEX)
                        {
                            target = "対象：" + wkDefDataList[wkI].tarParty.unique;
                        }
                        else
                        {
                            target = "対象：" + wkDefDataList[wkI].def.unique;
                        }
                        Debug.Log(target + "    RUNNegateSkill  CheckRun  " + string.Join(", ", wkDefDataList[wkI].negateSkill.Select((value, index) => string.Format("[{0}]{1}", index, value.CheckRun)).ToArray()));
                        Debug.Log(target + "    RUNNegateSkill  flgEnable  " + string.Join(", ", wkDefDataList[wkI].negateSkill.Select((value, index) => string.Format("[{0}]{1}", index, value.flgEnable)).ToArray()));
                    }

                    // Unknown prefixes fall through to default and are still marked as run below.
                    switch (heada)
                    {
                        case "SA":
                            // SA builds one SkillBase for the whole target list and runs execCalac
                            // before the id-specific handling.
                            skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                                wkAtk.units[0], wkAtk, null, deflst, pdlst, wkAtk.units[0].work.com.skills, ini.asdLevel);

                            if (skillBase != null)
                            {
                                skillBase.execCalac();

                                switch (effect.id)
                                {
                                    case "SA001":
                                        // flgSA001 later restricts SE effects of skills whose
                                        // class type exceeds 1000 to the targets listed in
                                        // parSA001/divSA001.
                                        wkAtk.units[0].work.com.flgSA001 = true;

                                        break;

                                    case "SA023":
                                        AddSkillCount(ini.atk);
                                        break;

                                    case "SA024":
                                        // Either the party-level or the unit-level CalcSA024[0]
                                        // being positive is enough to end the effect loop after
                                        // this slot.
                                        if (ini.atk.units[0].work.com.pdatk.work.CalcSA024[0] > 0 || wkAtk.units[0].work.CalcSA024[0] > 0)
                                            flgSA024Return = true;
                                        break;

                                    default:
                                        // Only SA ids other than SA001, SA023 and SA024 record
                                        // their exec id on every target.
                                        AddExecIdAll(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]], effect.id);
                                        break;
                                }

                            }
                            break;

                        case "SB":
                            skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                            wkAtk.units[0], wkAtk, null, deflst, pdlst, wkAtk.units[0].work.com.skills, ini.asdLevel);
                            if (skillBase != null)
                            {
                                // The flag can only be raised here. An id other than SB001 to
                                // SB003 keeps its previous value instead of clearing it.
                                wkAtk.units[0].work.com.flgSB001003 =
                                    (skillBase.id == "SB001" ||
                                    skillBase.id == "SB002" ||
                                    skillBase.id == "SB003") ? true : wkAtk.units[0].work.com.flgSB001003;

                                skillBase.execCalac();

                                AddExecIdAll(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]], effect.id);
                            }
                            break;

                        case "SC":
                            // Party-targeted SC builds a separate SkillBase per party, using that
                            // party's own skill list.
                            if (pdlst != null && pdlst.Count > 0)
                            {
                                for (int j = 0; j < pdlst.Count; j++)
                                {
                                    if (pdlst[j] != null)
                                    {
                                        skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                                        wkAtk.units[0], wkAtk, null, null, new List<PartyData>() { pdlst[j] }, pdlst[j].skills, ini.asdLevel);
                                        if (skillBase != null)
                                        {
                                            // The count is derived from effect.accuracy, not from
                                            // effect.power.
                                            SetSkillBaseCount(skillBase, effect.accuracy);
                                            // SC003, SC004 and SC016 are created and counted but
                                            // do not run execCalac here.
                                            if (skillBase.id != "SC003"
                                                && skillBase.id != "SC004"
                                                && skillBase.id != "SC016")
                                            {
                                                skillBase.execCalac();
                                            }

                                            // The index j assumes defData was stored by SetDefData
                                            // in the same order as pdlst.
                                            AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);

                                            switch (skillBase.id)
                                            {
                                                // 即時SC処理
                                                case "SC022":
                                                    // The second argument is true when the target party
                                                    // has no EnemyPartyData.
                                                    ProcSkillSC022(wkAtk, pdlst[j].EnemyPartyData == null, effectProcIndex[idx], j, skillBase.power, recastList);
                                                    break;

                                                // SC激化処理
                                                case "SC023":
                                                case "SC024":
                                                    ProcSkillSC023024(skillBase, pdlst[j].skills.skills, pdlst[j].work);
                                                    break;

                                                // SC速度増減
                                                case "SC034":
                                                case "SC035":
                                                    // In this party branch the speed change reads
                                                    // deflst[j], so deflst needs an entry at every index
                                                    // used for pdlst.
                                                    ProcSkillSC034035(skillBase, deflst[j].units[0].skills.skills, deflst[j].units[0].work);
                                                    break;

                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < deflst.Count; j++)
                                {
                                    // Dead divisions are skipped unless Check_SB002(asd) returns
                                    // true. Divisions without a valid index are skipped in all
                                    // cases.
                                    if (deflst[j].index > DataSetDef.NONINDEX &&
                                        (!deflst[j].DEATH || Check_SB002(asd)))
                                    {
                                        skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                                            wkAtk.units[0], wkAtk, new List<UnitData>() { deflst[j].units[0] }, new List<DivisionData>() { deflst[j] }, null, deflst[j].units[0].skills, ini.asdLevel);
                                        if (skillBase != null)
                                        {
                                            SetSkillBaseCount(skillBase, effect.accuracy);
                                            if (skillBase.id != "SC003"
                                                && skillBase.id != "SC004"
                                                && skillBase.id != "SC016")
                                            {
                                                skillBase.execCalac();
                                            }

                                            AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);

                                            switch (skillBase.id)
                                            {
                                                // SC激化処理
                                                case "SC023":
                                                case "SC024":
                                                    ProcSkillSC023024(skillBase, deflst[j].units[0].skills.skills, deflst[j].units[0].work);
                                                    break;

                                                // SC030 only logs the target's CalcSC030 pair and
                                                // needs no further processing.
                                                case "SC030":
                                                    // 戦闘状況確認用 - 再生準備
                                                    Debug.Log("SC030    " + deflst[j].unique + "    CalcSC030(" +
                                                        deflst[j].units[0].work.CalcSC030[0] + "/" + deflst[j].units[0].work.CalcSC030[1] + ")");
                                                    break;

                                                // SC速度増減
                                                case "SC034":
                                                case "SC035":
                                                    ProcSkillSC034035(skillBase, deflst[j].units[0].skills.skills, deflst[j].units[0].work);
                                                    break;

                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            break;

                        case "SE":
                            if (pdlst != null && pdlst.Count > 0)
                            {
                                string effectId = effect.id;

                                for (int j = 0; j < pdlst.Count; j++)
                                {
                                    // Under SA001, an SE effect whose class type exceeds 1000
                                    // reaches only parties listed in parSA001. This check runs
                                    // before the null check on pdlst[j].
                                    if ((wkAtk.work.com.flgSA001 && (int)_user.skillList.getClassFindId(effectId).type > 1000) &&
                                        wkAtk.work.com.parSA001.Find(par => par == pdlst[j]) == null)
                                    {
                                        // 再行動中の奥義では、対象となる効果が元々別のスキルのもの（=他からのコピー）であった場合も、
                                        // 再行動で選択したスキルで使用して発動させるスキルで指定した対象にしか効果を及ぼせない
                                        continue;
                                    }
                                    else if (pdlst[j] != null)
                                    {
                                        // Every party-targeted SE effect is counted from accuracy
                                        // and run through execCalac, with no per-id exceptions.
                                        skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                                                        wkAtk.units[0], wkAtk, null, null, new List<PartyData>() { pdlst[j] }, pdlst[j].skills, ini.asdLevel);
                                        if (skillBase != null)
                                        {
                                            SetSkillBaseCount(skillBase, effect.accuracy);
                                            skillBase.execCalac();

                                            AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < deflst.Count; j++)
                                {
                                    // SE on divisions keeps the same living-or-SB002 rule as SC.
                                    if (deflst[j].index > DataSetDef.NONINDEX &&
                                        (!deflst[j].DEATH || Check_SB002(asd)))
                                    {
                                        string effectId = effect.id;

                                        if ((wkAtk.work.com.flgSA001 && (int)_user.skillList.getClassFindId(effectId).type > 1000) &&
                                            wkAtk.work.com.divSA001.Find(wkDD => wkDD == deflst[j]) == null)
                                        {
                                            // 再行動中の奥義では、対象となる効果が元々別のスキルのもの（=他からのコピー）であった場合も、
                                            // 再行動で選択したスキルで使用して発動させるスキルで指定した対象にしか効果を及ぼせない
                                            continue;
                                        }

                                        // If CheckAntiRegistry returns false for target j, no SE
                                        // handling or exec-id recording happens for that target.
                                        if (FunctionDataSet.Instance.battleCalcF.CheckAntiRegistry(ini, effectProcIndex[idx], j))
                                        {
                                            switch (effectId)
                                            {
                                                case "SE010":
                                                    Debug.Log("SE010（告死）チェック");
                                                    // The second power value at asd.level is the
                                                    // resistance input. Only when CheckSE011012 returns
                                                    // false, which the log calls a failed resistance, is
                                                    // the effect applied.
                                                    if (!CheckSE011012(wkAtk, deflst[j], asd.datas.effect[effectProcIndex[idx]].GetPower(asd.level)[1]))
                                                    {
                                                        Debug.Log("抵抗失敗");
                                                        skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                                                                wkAtk.units[0], wkAtk, new List<UnitData>() { deflst[j].units[0] }, new List<DivisionData>() { deflst[j] }, null, deflst[j].units[0].skills, ini.asdLevel);
                                                        if (skillBase != null)
                                                        {
                                                            // SE010 takes its count from effect.power, unlike
                                                            // the accuracy-based count used by the default SE
                                                            // path.
                                                            skillBase.SetCount(effect.power, null);
                                                            AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);
                                                            Debug.Log(skillBase.id + "（" + skillBase.name + "）    count = " + skillBase.count);
                                                        }
                                                    }
                                                    break;

                                                case "SE011":
                                                    Debug.Log("SE011（即死）チェック");
                                                    if (!CheckSE011012(wkAtk, deflst[j], asd.datas.effect[effectProcIndex[idx]].GetPower(asd.level)[1]))
                                                    {
                                                        Debug.Log("抵抗失敗");
                                                        // SE011 creates no SkillBase. It only sets the
                                                        // target's switchSE010011 to SE011_ON, which the log
                                                        // describes as death.
                                                        deflst[j].units[0].work.switchSE010011 = DataSetDef.ENUM_SE010011.SE011_ON;
                                                        Debug.Log("SE011（即死）により死亡    deflst[j].units[0].work.switchSE010011 = " + deflst[j].units[0].work.switchSE010011);

                                                        AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);
                                                    }
                                                    break;

                                                case "SE020":
                                                    // SE020 and SE034 create no SkillBase. Their exec id
                                                    // is recorded unconditionally after the call.
                                                    FunctionDataSet.Instance.battleCalcF.AddSe020(null, deflst[j], effect.accuracy);

                                                    AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);
                                                    break;

                                                case "SE034":
                                                    FunctionDataSet.Instance.battleCalcF.DelSkillSC(deflst[j].units[0].skills, effect.accuracy, ExtraConstants.UNDEL_SKILL_SC);

                                                    AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);
                                                    break;

                                                default:
                                                    skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                                                        wkAtk.units[0], wkAtk, new List<UnitData>() { deflst[j].units[0] }, new List<DivisionData>() { deflst[j] }, null, deflst[j].units[0].skills, ini.asdLevel);
                                                    if (skillBase != null)
                                                    {
                                                        SetSkillBaseCount(skillBase, effect.accuracy);
                                                        // SE001 and SE003 are counted but do not run
                                                        // execCalac here.
                                                        if (skillBase.id != "SE001"
                                                            && skillBase.id != "SE003")
                                                        {
                                                            skillBase.execCalac();
                                                        }

                                                        AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            break;

                        case "SF":
                            // Party-targeted SF sets the count from accuracy before execCalac.
                            if (pdlst != null && pdlst.Count > 0)
                            {
                                for (int j = 0; j < pdlst.Count; j++)
                                {
                                    if (pdlst[j] != null)
                                    {
                                        skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                                        wkAtk.units[0], wkAtk, null, null, new List<PartyData>() { pdlst[j] }, pdlst[j].skills, ini.asdLevel);
                                        if (skillBase != null)
                                        {
                                            SetSkillBaseCount(skillBase, effect.accuracy);
                                            skillBase.execCalac();

                                            AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Division-targeted SF has no index or death check and does not
                                // call SetSkillBaseCount.
                                for (int j = 0; j < deflst.Count; j++)
                                {
                                    skillBase = wkAtk.units[0].work.com.BTLSetEffect(asd, effectProcIndex[idx],
                                        wkAtk.units[0], wkAtk, new List<UnitData>() { deflst[j].units[0] }, new List<DivisionData>() { deflst[j] }, null, deflst[j].units[0].skills, ini.asdLevel);
                                    if (skillBase != null)
                                    {
                                        skillBase.execCalac();

                                        AddExecId(wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j], effect.id);
                                    }
                                }
                            }

                            break;

                        default:
                            break;
                    }

                    // Marking the slot as run keeps it from executing again when this method is
                    // called later with the same work data.
                    effectProc[effectProcIndex[idx]] = 1;
                }

                // This log runs for every valid slot that has a defDataList entry, whether or not
                // it ran in this call.
                if (effectProcIndex[idx] > DataSetDef.NONINDEX && wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]] != null)
                {
                    for (int j = 0; j < wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData.Count; j++)
                    {
                        DataSet.BattleSkillWork.BTLDefData wkDefData = wkAtk.units[0].work.com.defDataList[effectProcIndex[idx]].defData[j];

                        if (wkDefData.def == null) continue;

                        Debug.Log(wkDefData.def.unique + "    execId" +
                            (wkDefData.execId.Count <= 0 ? "  null" :
                            string.Join(", execId", wkDefData.execId.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray())));
                    }
                }

                // The break is placed after the marking and logging, so only later slots are
                // skipped.
                if (flgSA024Return) break;
            }

            // リザルト用実行スキル保存
            if (runActiveSkill.IsNull())
            {
                // リザルト用保存配列
                InitRunActiveSkill();
            }

            // One entry per call is appended, so a skill run twice appears twice.
            runActiveSkill.Add(new RunActiveSkill(asd, ini.atk, 0));

            CheckSubUseCountYobouMuteki(wkAtk, asd);

            // addGauge is read at indexes 0, 1 and 2 below, so CalcAddGauge must return at least
            // three entries.
            wkAtk.work.com.addGauge = _funcDS.partyDataF.CalcAddGauge(
                    wkAtk.work.com.pdatk,
                    wkAtk,
                    asd,
                    wkAtk.units[0].work.com.hits,
                    wkAtk.units[0].work.com.hitMembers
            );
            Debug.Log("CalcAddGauge()直後");
            Debug.Log("addGauge  " + string.Join(", ", wkAtk.work.com.addGauge.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));

            // ゲージのスケールアップサイズの計算
            List<int> wkIntList = DataSetDef.SetInitialize<int>(2, 0);

            // wkIntList[0] is the attacker party's gain and [1] is the defender party's.
            // addGauge[1] is assigned to one of them by the case below.
            wkIntList[0] = wkAtk.work.com.addGauge[0];
            wkIntList[1] = wkAtk.work.com.addGauge[2];

            // For heal or assist, addGauge[1] goes to the attacker side unless the first target of
            // the first slot is not a friendly attack. With addGauge [10,5,8], an ally heal gives
            // [15,8] and an enemy heal gives [10,13].
            if (asd.datas.type == DataSetDef.ACTSKILLDATA_ACTTYPEID_HEAL ||
                asd.datas.type == DataSetDef.ACTSKILLDATA_ACTTYPEID_ASSIST)
            {
                if (wkAtk.work.com.defDataList != null && wkAtk.work.com.defDataList.Count > 0 &&
                    wkAtk.work.com.defDataList[0].defData != null && wkAtk.work.com.defDataList[0].defData.Count > 0 &&
                    !wkAtk.work.com.defDataList[0].defData[0].friendlyAttack)
                {
                    Debug.Log("敵を回復・支援");
                    wkIntList[1] += wkAtk.work.com.addGauge[1];
                }
                else
                {
                    Debug.Log("味方を回復・支援");
                    wkIntList[0] += wkAtk.work.com.addGauge[1];
                }
            }
            else
            {
                // For other skill types, addGauge[1] goes to the attacker only when the first
                // target of the first slot is a friendly attack, and then the defender gain
                // becomes 0. With [10,5,8], an ally attack gives [15,0] and an enemy attack keeps
                // [10,8].
                if (wkAtk.work.com.defDataList != null && wkAtk.work.com.defDataList.Count > 0 &&
                    wkAtk.work.com.defDataList[0].defData != null && wkAtk.work.com.defDataList[0].defData.Count > 0 &&
                    wkAtk.work.com.defDataList[0].defData[0].friendlyAttack)
                {
                    Debug.Log("味方を攻撃");
                    wkIntList[0] += wkAtk.work.com.addGauge[1];
                    wkIntList[1] = 0;
                }
                else
                {
                    Debug.Log("敵を攻撃");
                }
            }

            // Each party's CalcGauge turns its summed gain into the scale used for the gauge
            // display.
            wkAtk.work.com.atkGaugeScale = wkAtk.work.com.pdatk.CalcGauge(wkIntList[0]);
            wkAtk.work.com.defGaugeScale = wkAtk.work.com.pddef.CalcGauge(wkIntList[1]);

            Debug.Log("addGauge  " + string.Join(", ", wkAtk.work.com.addGauge.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
            Debug.Log("atkGaugeScale  " + string.Join(", ", wkAtk.work.com.atkGaugeScale.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
            Debug.Log("defGaugeScale  " + string.Join(", ", wkAtk.work.com.defGaugeScale.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));

            // Status refresh runs after gauge scales are set and all effects have been applied.
            CheckRefreshStatus(ini);

            // 戦闘状況確認用
            List<DataSet.BattleSkillWork.BTLDefDataList> wkBTLDefDataList = wkAtk.units[0].work.com.defDataList;
            Debug.Log("アクティブスキル実行終了");
            Debug.Log("アクティブスキル：" + asd.datas.id + "(" + asd.datas.name + ")");
            Debug.Log("攻撃者：" + wkAtk.unique);

            if (wkBTLDefDataList != null)
            {
                // XX indexes both defDataList and asd.datas.effect, so the effect table needs at
                // least as many entries as defDataList.
                for (int XX = 0; XX < wkBTLDefDataList.Count; XX++)
                {
                    Debug.Log("[" + XX + "]" + asd.datas.effect[XX].id + "(" + asd.datas.effect[XX].name + ")");

                    if (wkBTLDefDataList[XX].defData != null)
                    {
                        if (wkBTLDefDataList[XX].defData.Count > 0)
                        {

                            for (int YY = 0; YY < wkBTLDefDataList[XX].defData.Count; YY++)
                            {
                                string target;
                                // As in the earlier log, a target is named by tarParty when it has
                                // a valid index and by def otherwise.
                                if (wkBTLDefDataList[XX].defData[YY].tarParty != null && wkBTLDefDataList[XX].defData[YY].tarParty.index > DataSetDef.NONINDEX)
                                {
                                    target = "対象：" + wkBTLDefDataList[XX].defData[YY].tarParty.unique;
                                }
                                else
                                {
                                    target = "対象：" + wkBTLDefDataList[XX].defData[YY].def.unique;
                                }

                                Debug.Log(target + "    RUNNegateSkill  CheckRun  " + string.Join(", ", wkBTLDefDataList[XX].defData[YY].negateSkill.Select((value, index) => string.Format("[{0}]{1}", index, value.CheckRun)).ToArray()));

                                Debug.Log(target + "    RUNNegateSkill  flgEnable  " + string.Join(", ", wkBTLDefDataList[XX].defData[YY].negateSkill.Select((value, index) => string.Format("[{0}]{1}", index, value.flgEnable)).ToArray()));
                            }
                        }
                        else
                        {
                            Debug.Log("atk.units[0].work.com.defDataList[" + XX + "].defData.Count = " + "0");
                        }
                    }
                    else
                    {
                        Debug.Log("atk.units[0].work.com.defDataList[" + XX + "] = " + "null");
                    }
                }
            }
        }
    }
}
