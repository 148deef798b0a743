/*
 * Computes recovery amounts, status-effect hit values and CheckMuteki/CheckYobou negation, and
 * sets up drop data, mostly by working on the BTLCommand held in a unit's or party's
 * BattleSkillWork. CalcRecovery and CalcAntiRegistry read the attacker, target and skill from a
 * command. They fold the correction lists on each side into per-mille multipliers. CheckYobou
 * writes negateSkill flags on a target entry, and CheckSubUseCountYobouMuteki later scans those
 * flags to take a use through SubUseCountYobouMuteki. CalcDropRate first replaces the attacking
 * party's command, then GetDropFrame and GetDropItem fill it before rates and exp, gold and
 * resource totals are derived. BTLDIFF1 and BTLDIFF12 turn saved difficulty settings into
 * per-mille multipliers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using ExtensionMethods;
using DataSet;
using SkillConfig;
using ModelView;
using static DefaultDataSet;
using DataSet.FrameData;

namespace FunctionDataSets
{
    public partial class BattleCalcFunction : FunctionDataSetBase
    {
        /// <summary>
        /// Acts only on a critical hit against the given target entry. Each of two condition-flag
        /// pairs, [3]+[4] and then [5]+[6], gets its own roll from DataSetDef.Rand1000() against
        /// VAL_RELEASE_RATE_SC. A passing roll asks skillsControlF.DelSkillsRate to act on the
        /// listed skill ids, and CheckCondAll then runs for that entry. condFlg must hold at least
        /// 13 entries or the logging throws.
        /// </summary>
        private void DelCondSkill(BattleSkillWork.BTLCommand com, int effIndex, int defIndex)
        {
            Debug.Log("DelCondSkill()" + "    atk = " + com.atk.unique + "    def = " + com.defDataList[effIndex].defData[defIndex].def.unique);
            Debug.Log("クリティカル = " + com.defDataList[effIndex].defData[defIndex].critical);
            // cond keeps the same List instance, so the closing log shows any in-place changes
            // made to that list by the steps below.
            List<bool> cond = com.defDataList[effIndex].defData[defIndex].condFlg;
            Debug.Log("condFlg[0](重撃) " + cond[0] + "(未使用)  condFlg[1](暗闇) " + cond[1] + "  condFlg[2](麻痺) " + cond[2] + "  condFlg[3](遠隔) " + cond[3] + "  condFlg[4](飛行) " + cond[4] + "  condFlg[5](看破) " + cond[5] + "  condFlg[6](潜伏) " + cond[6] + "  condFlg[7](必殺) " + cond[7] + "  condFlg[8](見切) " + cond[8] + "  condFlg[9](魅了) " + cond[9] + "  condFlg[10](間隙) " + cond[10] + "  condFlg[11](眠り) " + cond[11] + "  condFlg[12](呪怨) " + cond[12]);

            // Without a critical only the two logs run and nothing is changed.
            if (com.defDataList[effIndex].defData[defIndex].critical)
            {
                // 【遠隔】+【飛行】
                if (com.defDataList[effIndex].defData[defIndex].condFlg[3] && com.defDataList[effIndex].defData[defIndex].condFlg[4])
                {
                    // The two pairs are rolled separately, so one critical can trigger both
                    // removals.
                    if (DataSetDef.Rand1000() < ExtraConstants.VAL_RELEASE_RATE_SC)
                    {
                        Debug.Log("DelSkillProc()" + "    AB002/SC011");

                        Debug.Log("  skill  " + string.Join(", ", com.defDataList[effIndex].defData[defIndex].def.units[0].skills.skills.skill.Select((value, index) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value)).ToArray()));
                        // Uses the overload that takes the defending party and division; the logs
                        // around it show the target's first-unit skill list before and after the
                        // call.
                        _funcDS.skillsControlF.DelSkillsRate(com.pddef, com.defDataList[effIndex].defData[defIndex].def, DataSetDef.RATE_DELSKILL_250, -1, new string[] { "AB002", "SC011" });
                        Debug.Log("  skill  " + string.Join(", ", com.defDataList[effIndex].defData[defIndex].def.units[0].skills.skills.skill.Select((value, index) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value)).ToArray()));
                    }
                }

                // 【看破】+【潜伏】
                if (com.defDataList[effIndex].defData[defIndex].condFlg[5] && com.defDataList[effIndex].defData[defIndex].condFlg[6])
                {
                    if (DataSetDef.Rand1000() < ExtraConstants.VAL_RELEASE_RATE_SC)
                    {
                        Debug.Log("DelSkillProc()" + "    AB003/SC012");

                        Debug.Log("  skill  " + string.Join(", ", com.defDataList[effIndex].defData[defIndex].def.units[0].skills.skills.skill.Select((value, index) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value)).ToArray()));
                        // Same roll and rate as the first pair, but this overload takes the
                        // SkillsControl of the target's first unit directly.
                        _funcDS.skillsControlF.DelSkillsRate(com.defDataList[effIndex].defData[defIndex].def.units[0].skills.skills, DataSetDef.RATE_DELSKILL_250, -1, new string[] { "AB003", "SC012" });
                        Debug.Log("  skill  " + string.Join(", ", com.defDataList[effIndex].defData[defIndex].def.units[0].skills.skills.skill.Select((value, index) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value)).ToArray()));
                    }
                }

                // Runs on every critical hit, whether or not either pair matched or its roll
                // passed.
                CheckCondAll(com, effIndex, defIndex);
            }

            Debug.Log("condFlg[0](重撃) " + cond[0] + "(未使用)  condFlg[1](暗闇) " + cond[1] + "  condFlg[2](麻痺) " + cond[2] + "  condFlg[3](遠隔) " + cond[3] + "  condFlg[4](飛行) " + cond[4] + "  condFlg[5](看破) " + cond[5] + "  condFlg[6](潜伏) " + cond[6] + "  condFlg[7](必殺) " + cond[7] + "  condFlg[8](見切) " + cond[8] + "  condFlg[9](魅了) " + cond[9] + "  condFlg[10](間隙) " + cond[10] + "  condFlg[11](眠り) " + cond[11] + "  condFlg[12](呪怨) " + cond[12]);
        }
        
        /// <summary>
        /// 回復値計算
        /// </summary>
        /// <param name="com">コマンドのインスタンス</param>
        /// <param name="effIndex">ActiveSkillData.effectのインデックス</param>
        /// <param name="defIndex">DEFのインデックス</param>
        /// <param name="flgMp">MP回復フラグ</param>
        /// <param name="flgTurnEnd">ターンエンドによる回復の場合はターンエンドフラグ</param>
        /// <returns>回復値</returns>
        public int CalcRecovery(BattleSkillWork.BTLCommand com, int effIndex, int defIndex, bool flgMp = false, bool flgTurnEnd = false)
        {
            // Stays 0 whenever CheckSE009 returns true for the target; in that case the method
            // only sets condFlg[12].
            int ret = 0;
            Debug.Log("CalcRecovery()" + "    effIndex = " + effIndex + "    defIndex = " + defIndex + "    flgMp = " + flgMp + "    flgTurnEnd = " + flgTurnEnd);

            DivisionData atk = com.atk;
            DivisionData def = com.defDataList[effIndex].defData[defIndex].def;
            ActiveSkillData asd = com.asd;
            SkillsControl skills = com.skills.skills;
            PartyData pdatk = com.pdatk;    //  攻撃側陣営
            PartyData pddef = com.pddef;    // 防御側陣営
            // Clears the target's valDefDamage list before any correction is gathered; the branch
            // without SF001 uses that same list as lsVal, so values from an earlier calculation
            // would otherwise enter corrVal.
            def.units[0].work.ClearValDefDamage();  //  ダメージ計算用パワー修正値リストのクリア

            // 回復スキルの死亡者に対する存在チェック
            // 該当しない場合は潜伏の見切りで回復しない
            SkillBase se001 = _funcDS.skillsControlF.CheckSF001(pdatk, atk);

            // There are two regimes. With no SF001 skill returned, the amount is built from
            // correction lists and multipliers. With one returned, the amount is the active
            // skill's flat power, and SF001 is put on recast and locked.
            if (se001 == null)
            {
                List<int> lsVal = def.units[0].work.valDefDamage;
                // The four entries combine as [0]+[1]-[2]+[3], the same signs used for lsVal
                // further down.
                List<int> lsRet = DataSetDef.SetInitialize<int>(4, 0);  // [0]:攻撃側のＡＳによる回復補正[1]:攻撃側のＳＥによる回復補正[2]:防御側のＡＳによる回復補正[3]:防御側のＳＥによる回復補正

                // 【呪怨】呪怨を受けているキャラクタには回復無効
                if (!_funcDS.skillsControlF.CheckSE009(pddef, def))
                {
                    // 回復無効のフラグをクリア
                    com.defDataList[effIndex].defData[defIndex].condFlg[12] = false;

                    // SC003：パーティー回復
                    // SC004：パーティーＭＰ回復
                    // 通常モード・ターンエンド時フラグＦＡＬＳＥ：通常モードでのSC003またはSC004
                    // 通常モード・ターンエンド時フラグＴＲＵＥ
                    //      ＳＣ００３：ＳＡ回復＋ターンエンド時パーティー回復
                    //      ＳＣ００４：ＳＡＭＰ（ＭＰ回復）＋ターンエンド時パーティーＭＰ回復
                    if (!flgTurnEnd)
                    {
                        // ターンエンド時フラグがＦＡＬＳＥの場合
                        if (!flgMp)
                        {
                            // ＭＰ回復フラグがＦＡＬＳＥの場合
                            // 死亡時の回復類の判定をチェック
                            // 攻撃側または防御者の匠の力を参照する
                            if (def.DEATH)
                            {
                                // 防御者のＨＰが０で死亡時の場合
                                GetValueRecoverySkillSB002(pddef, def, lsRet);
                                // A dead target always uses SB002 amounts, whatever the effect id.
                                ret = lsRet[0] + lsRet[1] - lsRet[2] + lsRet[3];
                            }
                            else
                            {
                                
                                // For a living target the effect at effIndex picks SB002 only when
                                // its own id is SB002; every other id falls to SB001.
                                switch (asd.datas.effect[effIndex].id)
                                {
                                    case "SB002":
                                        GetValueRecoverySkillSB002(pddef, def, lsRet);
                                        ret = lsRet[0] + lsRet[1] - lsRet[2] + lsRet[3];
                                        break;
                                    default:
                                        // 防御者のＨＰが０ではなくＡＳによる回復の場合
                                        GetValueRecoverySkillSB001(pddef, def, lsRet);
                                        ret = lsRet[0] + lsRet[1] - lsRet[2] + lsRet[3];
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // ＭＰ回復フラグがＴＲＵＥの場合
                            // ＳＡＭＰ（ＭＰ回復）
                            GetValueRecoverySkillSB003(pddef, def, lsRet);
                            // MP recovery uses SB003 whatever the target's DEATH state.
                            ret = lsRet[0] + lsRet[1] - lsRet[2] + lsRet[3];
                        }
                    }
                    else
                    {
                        // ターンエンド時フラグがＴＲＵＥの場合
                        if (!flgMp)
                        {
                            // ＭＰ回復フラグがＦＡＬＳＥの場合
                            // ＳＣ００３：ＳＡ回復＋ターンエンド時パーティー回復
                            GetValueRecoverySkillSC003(pddef, def, lsVal);
                            // At turn end the base amount is the effect's power at com.asdLevel.
                            // SC003 and SC004 only feed lsVal, which the multiplier step below
                            // reads.
                            ret = asd.datas.effect[effIndex].GetPower(com.asdLevel)[0];
                        }
                        else
                        {
                            // ＭＰ回復フラグがＴＲＵＥの場合
                            // ＳＣ００４：ＳＡＭＰ（ＭＰ回復）＋ターンエンド時パーティーＭＰ回復
                            GetValueRecoverySkillSC004(pddef, def, lsVal);
                            ret = asd.datas.effect[effIndex].GetPower(com.asdLevel)[0];
                        }
                    }
                    Debug.Log("power(ret) = " + ret);

                    Debug.Log("補正値リミッター前" + "    val" + string.Join(", val", lsVal.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                    // LimitCorrectionVal runs on lsVal before it enters corrVal, so the limited
                    // values are the ones that scale the amount.
                    LimitCorrectionVal(lsVal);
                    Debug.Log("補正値リミッター後" + "    val" + string.Join(", val", lsVal.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));

                    //  補正値の合算値を倍率に反映
                    int coeff = 1000 + ExtraConstants.VAL_RECOVERY_RATE_COEFF_ATK + ExtraConstants.VAL_RECOVERY_RATE_COEFF_DEF + ExtraConstants.VAL_RECOVERY_RATE_COEFF_SPECIAL + ExtraConstants.VAL_RECOVERY_RATE_COEFF_SPECIAL_PARTY;
                    // Worked example: base 100, lsVal all zero and attacker mnd 50 give corrVal
                    // 1100, so 100*1100/1000 = 110. If the four recovery constants sum to zero,
                    // coeff is 1000 and the value stays 110 before the random bonus.
                    int corrVal = 1000 + lsVal[0] + lsVal[1] - lsVal[2] + lsVal[3] + atk.status.mnd * 2;

                    // Multiplying before each division keeps per-mille fractions in integer math;
                    // each division truncates toward zero.
                    ret *= corrVal;
                    Debug.Log("ret *= corrVal(" + corrVal + ")  = " + ret);
                    ret /= 1000;
                    Debug.Log("ret /= 1000  = " + ret);
                    ret *= coeff;
                    Debug.Log("ret *= rate(" + coeff + ")  = " + ret);
                    ret /= 1000;
                    Debug.Log("ret /= 1000  = " + ret);

                    // The int overload of Random.Range excludes its upper bound, so this adds 0 to
                    // 9.
                    ret += UnityEngine.Random.Range(0, 10);
                    Debug.Log("ret += UnityEngine.Random.Range(0, 10)  = " + ret);

                    // The clamp comes after the random bonus, so on this path the result never
                    // leaves MIN_RECOVERY_TOTAL..MAX_RECOVERY_TOTAL.
                    ret = Math.Min(ExtraConstants.MAX_RECOVERY_TOTAL, Math.Max(ExtraConstants.MIN_RECOVERY_TOTAL, ret));
                    Debug.Log("リミッター（0～1000）後  ret = " + ret);

                }
                else
                {

                    // 回復無効のフラグをオン
                    com.defDataList[effIndex].defData[defIndex].condFlg[12] = true;
                    Debug.Log("呪怨あり  com.defDataList[" + effIndex + "].defData[" + defIndex + "].condFlg[12] = " + com.defDataList[effIndex].defData[defIndex].condFlg[12]);

                }
            }
            else
            {
 
                // 【呪怨】呪怨を受けているキャラクタには回復無効
                if (!_funcDS.skillsControlF.CheckSE009(pddef, def))
                {
                    Debug.Log("回復は固定値  " + asd.datas.effect[effIndex].GetPower(com.asdLevel)[0]);

                    // 通常の回復量を設定した後に、回復するかどうかでゼロを入れる
                    Debug.Log("アクティブスキルレベル = " + com.asdLevel + "　：　effIndex = " + effIndex);
                    // In the SF001 branch no multiplier, random bonus or clamp applies; the amount
                    // is the raw effect power.
                    ret = asd.datas.effect[effIndex].GetPower(com.asdLevel)[0];

                    if (!flgMp)
                    {
                        List<string> compstr = new List<string>() { "SB001", "SB002" };
                        // && binds tighter than ||. The amount is zeroed for a living target when
                        // the effect id is neither SB001 nor SB002, and for a dead target unless
                        // the id is SB002. Example: SB001 on a dead target gives 0, while SB002
                        // keeps the power. With flgMp set this check is skipped.
                        if(!def.DEATH && !compstr.Contains(asd.datas.effect[effIndex].id) || def.DEATH && (asd.datas.effect[effIndex].id != compstr[1]))
                        {
                            ret = 0;
                        }
                    }

                    Debug.Log("回復値は " + ret);

                    // Recast and lock happen once recovery is attempted, even when ret was just
                    // zeroed; only the CheckSE009 branch skips both. condFlg[12] is not written on
                    // this path.
                    se001.SetCount(0, atk.units[0]);    //  回復を試みたらリキャスト開始
                    se001.LockExecActive();     //  １ゲームで１回のみの判定フラグ入れる

                }
                else
                {

                    // 回復無効のフラグをオン
                    com.defDataList[effIndex].defData[defIndex].condFlg[12] = true;
                    Debug.Log("呪怨あり  com.defDataList[" + effIndex + "].defData[" + defIndex + "].condFlg[12] = " + com.defDataList[effIndex].defData[defIndex].condFlg[12]);

                }

            }
            return ret;
        }


        /// <summary>
        /// ＳＢ００２を持っているか
        /// </summary>
        /// <param name="asd"></param>
        /// <returns></returns>
        private bool Check_SB002(ActiveSkillData asd)
        {
            // List.Find returns null when no effect has the id, which maps to false; one matching
            // effect is enough for true.
            return asd.datas.effect.Find((DataSet.SkillData a) => a.id == "SB002") != null ? true : false;
        }


        /// <summary>
        /// ＡＳの付与能力の異常状態付与を妨害（無視）されるか判定
        /// </summary>
        /// <param name="flgDecUseCount">使用回数を減らすかのフラグ</param>
        public void CheckYobou(PartyData pdatk, DivisionData atk, SkillsControl asdsc, int effectIndex, int defDataIndex, PartyData pddef, DivisionData def, int mod, bool flgDecUseCount = false)
        {
            // condition records whether the CheckMuteki stage took hold, so the CheckYobou stage
            // runs only when it did not.
            bool condition = false;
            bool ret = true;
            // lret is indexed like negateSkill: [1] holds the CheckMuteki result and [2] the
            // CheckYobou result. Any true entry later enables the use-count flags.
            List<bool> lret = DataSetDef.SetInitialize<bool>(DataSetDef.STR_BATTLECALCF_NEGATE.Count, false);
            // atk must be non-null, because work is read from atk.units[0] before anything else.
            BattleSkillWork work = atk.units[0].work;

            // 攻撃者と防御者の陣営が違うかどうか
            int atkDom = pdatk != null ? (pdatk.EnemyPartyData == null ? DataSetDef.ENUM_ENEMY.味方.GetHashCode() : DataSetDef.ENUM_ENEMY.敵.GetHashCode()) : (atk == null ? DataSetDef.ENUM_ENEMY.Undefine.GetHashCode() : atk.dominion);
            int defDom = pddef != null ? (pddef.EnemyPartyData == null ? DataSetDef.ENUM_ENEMY.味方.GetHashCode() : DataSetDef.ENUM_ENEMY.敵.GetHashCode()) : (def == null ? DataSetDef.ENUM_ENEMY.Undefine.GetHashCode() : def.dominion);

            // Nothing below runs unless work exists, both sides resolve above Undefine and the two
            // sides differ. Same-side or unresolved pairs leave the target's negateSkill entries
            // untouched.
            Debug.Log("CheckYobou()" + "    mod = " + mod + "    atkDom = " + atkDom + "    defDom = " + defDom);

            // 攻撃者と防御者の陣営が違えば
            if (work != null && atkDom > DataSetDef.ENUM_ENEMY.Undefine.GetHashCode() && defDom > DataSetDef.ENUM_ENEMY.Undefine.GetHashCode() && atkDom != defDom)
            {

                // 無効スキル情報をクリア
                work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill.ForEach(a => a.Clear());

                // flgenb and sb carry the result of whichever check ran last; sb is stored into a
                // slot only when that check succeeded.
                bool flgenb = false;
                SkillConfig.SkillBase sb;
                // mod is a bit mask: bit 1 asks for the CheckMuteki stage and bit 2 for the
                // CheckYobou stage. mod 3 tries both in that order, and mod 2 tries only
                // CheckYobou.
                if ((mod & 1) > 0)
                {
                    // 無敵
                    flgenb = _funcDS.skillsControlF.CheckMuteki(pddef, def, out sb);

                    // 状態異常攻撃無効フラグを決める
                    work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].flgEnable = flgenb;
                    // 状態異常攻撃を無効にする
                    lret[1] = work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].flgEnable = flgenb;
                    condition = flgenb;

                    if (work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].flgEnable)
                    {
                        lret[1] = true;

                        work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].skill = sb;
                        // Because condition equals flgenb here and is true, this ternary always
                        // leaves CheckRun true; it never clears a CheckRun that is already set.
                        work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].CheckRun = (!work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].CheckRun && condition) ? true : work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].CheckRun;
                    }
                }

                // Skipped once CheckMuteki succeeded, so at most one of the two stages holds for a
                // target.
                if (!condition && ((mod & 2) > 0))
                {
                    // 予防
                    flgenb = _funcDS.skillsControlF.CheckYobou(pddef, def, out sb);
                    // lret[2] and negateSkill[2].flgEnable start equal; only the CheckAntiYobou
                    // override below can make them differ.
                    lret[2] = work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].flgEnable = flgenb;
                    condition = flgenb;
                    
                    if (lret[2])
                    {
                        lret[2] = true;

                        work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].skill = sb;
                        // A true result from CheckAntiYobou for the attacker turns negateSkill[2]
                        // back off and marks negateSkill[3] as run instead of [2].
                        work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[3].flgEnable = _funcDS.skillsControlF.CheckAntiYobou(pdatk, atk, asdsc);
                        if (work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[3].flgEnable)
                        {
                            // lret[2] is left true here, so the use-count flag set further down
                            // still follows the CheckYobou result after this override.
                            work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].flgEnable = false;
                            work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[3].CheckRun = (!work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[3].CheckRun && condition) ? true : work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[3].CheckRun;
                        }
                        else
                        {
                            work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].CheckRun = (!work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].CheckRun && condition) ? true : work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].CheckRun;
                        }
                    }
                }
                Debug.Log("予防      " + work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].flgEnable + "    sb = " + (work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].skill == null ? "null" : work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].skill.id));
                Debug.Log("無敵      " + work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].flgEnable + "    sb = " + (work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].skill == null ? "null" : work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].skill.id));
                Debug.Log("予防無視  " + work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[3].flgEnable);

                // 予防・無敵が成立した場合は
                if (lret.FindIndex(a => a == true) > -1)
                {
                    // With flgDecUseCount false the flgSubUseCount fields are not written here, so
                    // this call gives CheckSubUseCountYobouMuteki nothing new to act on.
                    if (flgDecUseCount)
                    {
                        //  リキャスト管理に回す
                        work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[2].flgSubUseCount = lret[2];
                        work.com.defDataList[effectIndex].defData[defDataIndex].negateSkill[1].flgSubUseCount = lret[1];
                    }
                }
            }
        }

        /// <summary>
        /// アクティブスキルにフラグのあるものの減らしすぎ注意
        /// （無敵は基本的に一戦闘行動の中では１限定とするため
        ///  ターゲットごとにスキルの使用回数を減らすようなフラグを
        ///  仕組んではいけない）
        /// </summary>
        /// <param name="atk"></param>
        /// <param name="asd"></param>
        private void CheckSubUseCountYobouMuteki(DivisionData atk, ActiveSkillData asd)
        {
            Debug.Log("CheckSubUseCountYobouMuteki()");
            Debug.Log("攻撃者：" + atk.unique + "    アクティブスキル：" + asd.datas.id + "(" + asd.datas.name + ")");
            // Scans every effect entry and target for the first one marked with flgSubUseCount,
            // checking negateSkill[1] before [2] within each target. It takes a use only for that
            // single hit, so an action with many targets decrements at most one skill, once.
            BattleSkillWork work = atk.units[0].work;
            List<BattleSkillWork.BTLDefDataList> lst = work.com.defDataList;
            // chek is passed on as flgsub, so its length must reach index 2; the else-if and break
            // leave at most one entry true.
            List<bool> chek = DataSetDef.SetInitialize<bool>(DataSetDef.STR_BATTLECALCF_NEGATE.Count, false);
            // def holds the hit as [defDataList index, defData index] and keeps NONINDEX until a
            // hit is recorded.
            List<int> def = DataSetDef.SetInitialize<int>(2, DataSetDef.NONINDEX);

            // 防御側の人数分
            if (lst != null)
            {
                //防御側の人数分
                for (int i = 0; i < lst.Count; i++)
                {
                    if (lst[i].defData != null)
                    {
                        if (lst[i].defData.Count > 0)
                        {
                            //  スキルの種類分
                            for (int j = 0; j < lst[i].defData.Count; j++)
                            {
                                //各付加能力の人数分で無効フラグが立っていたら無効
                                if (lst[i].defData[j].negateSkill[1].flgSubUseCount)
                                {
                                    chek[1] = true;
                                    def[0] = i;
                                    def[1] = j;
                                    break;
                                }
                                else if (lst[i].defData[j].negateSkill[2].flgSubUseCount)
                                {
                                    chek[2] = true;
                                    def[0] = i;
                                    def[1] = j;
                                    break;
                                }
                            }
                            // Tested after each effect entry's inner loop, so the outer loop stops
                            // at the first entry that produced a hit.
                            if (def[0] > DataSetDef.NONINDEX)
                            {
                                //  ターゲットが判明したのでリキャスト開始
                                SubUseCountYobouMuteki(work.com.defDataList[def[0]].defData[def[1]].negateSkill, chek.ToArray());
                                break;
                            }
                        }
                        else
                        {
                            Debug.Log("atk.units[0].work.com.defDataList[" + i + "].defData.Count = 0");

                        }
                    }
                    else
                    {
                        Debug.Log("atk.units[0].work.com.defDataList[" + i + "] = null");
                    }
                }
            }
        }

        /// <summary>
        /// 状態異常を予防するか判定して回数を減らす
        /// </summary>
        /// <param name="flgsub"></param>
        private void SubUseCountYobouMuteki(List<BattleSkillWork.NegateSkill> nslst, params bool[] flgsub)
        {
            // Each true flag takes one use from the skill stored in the matching negateSkill slot.
            // Slot [2] is handled before [1], and flgsub needs at least three entries.
            if (flgsub[2])
            {
                _funcDS.skillsControlF.SubUseCount(nslst[2].skill, 1);
            }
            if (flgsub[1])
            {
                _funcDS.skillsControlF.SubUseCount(nslst[1].skill, 1);
            }
        }

        /// <summary>
        /// 付与能力を付与する命中率と状態異常への抵抗値を比較して計算
        /// </summary>
        /// <param name="ini">戦闘準備における行動情報</param>
        /// <param name="effIndex">スキルデータのインデックス</param>
        /// <param name="defIndex">対象キャラクターのインデックス</param>
        /// <returns>戻り値＝[命中補正値+抵抗補正値+許容範囲]－魔防補正値</returns>
        public int CalcAntiRegistry(BTLInitiative ini, int effIndex, int defIndex)
        {
            Debug.Log("CalcAntiRegistry()");

            // Stays 0 when damageYM falls inside the DpsLowLimit..DpsHiLimit range, and for SE020
            // when the skill's MP cost is not above 0.
            int ret = 0;    //  戻り値を返す変数

            DivisionData atk = ini.atk;
            // Every input, including the target, is read from the attacker's current command, so
            // that command must already hold defDataList entries for these indices.
            DivisionData def = ini.atk.units[0].work.com.defDataList[effIndex].defData[defIndex].def;
            ActiveSkillData asd = ini.atk.units[0].work.com.asd;
            SkillsControl skills = ini.atk.units[0].work.com.skills.skills;
            PartyData pdatk = ini.atk.units[0].work.com.pdatk;      //  攻撃側陣営
            PartyData pddef = ini.atk.units[0].work.com.pddef;      //  防御側陣営

            string instr = asd.datas.effect[effIndex].id;
            int valatk = 0;
            int valasd = 0;
            int valdef = 0;
            int valbase = 0;

            int damageYM = ini.atk.units[0].work.com.defDataList[effIndex].defData[defIndex].damageYM;
            bool flgappear = false;
            bool flgcancel = false;

            // The bounds are inclusive: a damageYM equal to either limit counts as inside and
            // skips the whole calculation.
            if (damageYM < (int)DataSetDef.ENUM_YM_FUNC_BASEPOWER.DpsLowLimit || damageYM > (int)DataSetDef.ENUM_YM_FUNC_BASEPOWER.DpsHiLimit)
            {
                //  ＤＰＳのリハーサルなら状態異常攻撃を省く

                Debug.Log("def = " + def.unique);
                Debug.Log("sid = " + instr);
                Debug.Log("resist  " + string.Join(", ", def.resist.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));

                valatk += asd.datas.effect[effIndex].accuracy;
                // Maps the effect id to one of the target's resist slots, and several ids share a
                // slot. resist needs at least 11 entries for SE020 and SE021.
                switch (instr)
                {
                    case "SE001":
                        valdef = def.resist[0];
                        break;
                    case "SE002":
                        valdef = def.resist[1];
                        break;
                    case "SE003":
                        valdef = def.resist[2];
                        break;
                    case "SE004":
                        valdef = def.resist[3];
                        break;
                    case "SE005":
                    case "SE006":
                        valdef = def.resist[4];
                        break;
                    case "SE007":
                    case "SE008":
                        valdef = def.resist[5];
                        break;
                    case "SE009":
                        valdef = def.resist[6];
                        break;
                    case "SE010":
                    case "SE011":
                        valdef = def.resist[7];
                        break;
                    case "SE012":
                    case "SE013":
                    case "SE014":
                    case "SE015":
                    case "SE016":
                    case "SE017":
                        valdef = def.resist[8];
                        break;
                    // A cost of 0 or less marks flgappear, which forces a result of 0 instead of a
                    // roll.
                    case "SE020":
                        // 消費ＭＰ判定を行う
                        if (asd.mp > 0)
                        {
                            valdef = def.resist[10];
                        }
                        else
                        {
                            flgappear = true;
                        }
                        break;
                    case "SE019":
                        valdef = def.resist[8];
                        break;
                    case "SE021":
                        valdef = def.resist[10];
                        break;
                    case "SE023":
                    case "SE024":
                    case "SE025":
                    case "SE026":
                        valdef = def.resist[9];
                        break;
                    // Any id not listed, such as SE018 or SE022, sets flgcancel, and the method
                    // then returns HundredPercent with no calculation.
                    default:
                        flgcancel = true;
                        break;
                }
                Debug.Log("valatk = " + valatk + "    valdef = " + valdef);

                if (!flgappear)
                {
                    // 状態異常攻撃判定を試みる
                    if (!flgcancel)
                    {
                        // 状態異常攻撃判定を試みる

                        atk.units[0].work.ClearValAtkAccuracy();  //  命中補正値リストのクリア
                        List<int> lsValAtk = atk.units[0].work.valAtkAccuracy;  // [0]:ＡＳ会心補正 [1]:ＡＳ付与能力（重ねがけ） [2]:ＳＥ付与能力（重ねがけ） [3]:行動者の状態（重ねがけ）
                        // lsValAtk is the attacker's own work list, refilled by
                        // GetValueAddAccuracySA022 after the clear; lsValAtk2 is a fresh zeroed
                        // list for SC008.
                        GetValueAddAccuracySA022(pdatk, atk, lsValAtk);

                        List<int> lsValAtk2 = DataSetDef.SetInitialize<int>(4, 0);
                        GetValueAddAccuracySC008(pdatk, atk, lsValAtk2);

                        def.units[0].work.ClearValDefAccuracy();  //  抵抗補正値リストのクリア
                        List<int> lsValDef = def.units[0].work.valDefAccuracy;  // [0]:バフ抵抗組 [1]:左右列と前衛の割合バフ抵抗 [2]:ＳＥ付与能力（重ねがけ） [3]:対象者の状態（重ねがけ）
                        GetValueSubAccuracy(pddef, def, lsValDef);

                        // For slots [0], [1] and [3] the target's value is subtracted from the
                        // attacker's, while [2] subtracts both sides. Example: attacker 30/0/10/0
                        // against target 10/0/5/0 gives 20 + 0 - 15 + 0 = 5.
                        int corr = lsValAtk2[0] - lsValDef[0] + (lsValAtk2[1] - lsValDef[1]) - (lsValAtk2[2] + lsValDef[2]) + (lsValAtk2[3] - lsValDef[3]);
                        Debug.Log("補正値計算（千分率最終値）  corr = " + corr);

                        int rate = 1000 + ExtraConstants.VAL_ANTIREGISTRY_RATE_COEFF_ATK + ExtraConstants.VAL_ANTIREGISTRY_RATE_COEFF_DEF + ExtraConstants.VAL_ANTIREGISTRY_RATE_COEFF_SPECIAL + ExtraConstants.VAL_ANTIREGISTRY_RATE_COEFF_SPECIAL_PARTY;
                        Debug.Log("倍率  rate = " + rate);

                        valasd = lsValAtk[0] + lsValAtk[1] - lsValAtk[2] + lsValAtk[3];
                        Debug.Log("ＡＳ補正総計  valasd = " + valasd);

                        // Accuracy is weighted tenfold. Example: accuracy 50, valasd 0, tec 100,
                        // valdef 200 and mnd 80 give 500 + 0 + 100 - 200 - 80 = 320.
                        valbase = valatk * 10 + valasd + atk.status.tec - valdef - def.status.mnd;
                        Debug.Log("valbase = valatk(" + valatk + ") * 10 + valasd(" + valasd + ") + atk.status.tec(" + atk.status.tec + ") - valdef(" + valdef + ") - def.status.mnd(" + def.status.mnd + ")  = " + valbase);

                        int valcri = ini.atk.units[0].work.com.defDataList[effIndex].defData[defIndex].critical ? 150 : 0;
                        Debug.Log("ＣＲ成立[150]  cri = " + valcri);

                        int valblo = ini.atk.units[0].work.com.defDataList[effIndex].defData[defIndex].block ? 150 : 0;
                        Debug.Log("ブロック成立値[150]  blo = " + valblo);

                        int valres = ini.atk.units[0].work.com.defDataList[effIndex].defData[defIndex].resist ? 150 : 0;
                        Debug.Log("レジスト成立値[150]  res = " + valres);

                        // A critical adds 150, while block and resist each subtract 150.
                        // Continuing the example with corr 0, a critical gives 470, or 320 if the
                        // hit was also blocked.
                        ret = valbase + corr + valcri - valblo - valres;
                        Debug.Log("ret = valbase(" + valbase + ") + corr(" + corr + ") + cri(" + valcri + ") - blo(" + valblo + ") - res(" + valres + ")  = " + ret);

                        // A negative total clamps to 0 before scaling, so the result is never
                        // negative. The per-mille rate is applied multiply-then-divide, and a rate
                        // of 1000 leaves the value unchanged.
                        ret = ret >= 0 ? ret : 0;
                        Debug.Log("ret = ret < 0 ? 0 : ret  = " + ret);
                        ret *= rate;
                        Debug.Log("ret *= rate(" + rate + ")  = " + ret);
                        ret /= 1000;
                        Debug.Log("ret /= 1000  = " + ret);
                    }
                    else
                    {
                        // 継続被害・炎撃～闇撃ダメージ系の状態異常は、判定を行わずに必ず命中する。
                        //  ＤＰＳ用に必ず命中させることにした
                        Debug.Log("継続被害・炎撃～闇撃ダメージ系の状態異常は、判定を行わずに必ず命中する。");
                        // Returned as the enum's integer value with no correction applied.
                        ret = (int)DataSetDef.ENUM_YM_FUNC_BASEPOWER.HundredPercent;
                        Debug.Log("ret = " + ret);
                    }
                }
                else
                {
                    //  ＳＥ０２０（遅滞）はＭＰ消費が０かリキャスト短縮処理を無限に使うスキルは無効
                    Debug.Log("SE020(遅滞)");
                    Debug.Log("ＭＰ消費が０などの攻撃や、リキャスト短縮によってリキャストが０のスキルには無効");
                    ret = 0;
                    Debug.Log("ret = " + ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// ドロップ品の取得：敵パーティー
        /// </summary>
        /// <param name="pdatk"></param>
        /// <param name="pddef"></param>
        private void GetDropItem(PartyData pdatk, PartyData pddef)
        {
            // Replaces the attacking party's command dropData with a new list, so earlier drops
            // are discarded. Each battle member of the defending party then adds its table rows in
            // member order.
            List<DropDataSet> lst = pdatk.work.com.dropData = new List<DropDataSet>();
            List<DivisionData> def = GetBattleMember(pddef, false, false);
            for (int i = 0; i < def.Count; i++)
            {
                lst.AddRange(GetDropItem(def[i]));
            }
        }
        /// <summary>
        /// ドロップ品の取得：敵部隊
        /// </summary>
        /// <param name="def"></param>
        /// <returns></returns>
        private List<DropDataSet> GetDropItem(DivisionData def)
        {
            // Looks up drop rows in the shared LDDropDataSet instance by the first unit's
            // unitDatas id, passed as a one-element list.
            LDDropDataSet table = LDDataSetBase<LDDropDataSet, DropDataSet>.Instance;
            List<string> lst = new List<string>();
            lst.Add(def.units[0].unitDatas.id);
            return table.GetDropData(lst);
        }

        /// <summary>
        /// ドロップ枠の取得
        /// </summary>
        /// <param name="pdatk"></param>
        private void GetDropFrame(PartyData pdatk)
        {
            GameData gd = UserDataSet.Save.gameData;
            // Always yields exactly two frame indices into each drop row's drops, chosen first by
            // difficulty2 and then by difficulty. Example: difficulty2 3 gives DROP4 and DROP5
            // whatever the difficulty; difficulty2 0 with difficulty 4 gives DROP2 and DROP3.
            List<int> lst = pdatk.work.com.dropFrame = new List<int>();
            if (gd.difficulty2 >= 3)
            {

                lst.Add((int)DataSetDef.ENUM_CONSTANT_INDEX.DROP4);
                lst.Add((int)DataSetDef.ENUM_CONSTANT_INDEX.DROP5);
            }
            else
            {
                // Difficulty values other than 4 and 5 fall back to DROP1 and DROP2.
                if (gd.difficulty == 5)
                {
                    lst.Add((int)DataSetDef.ENUM_CONSTANT_INDEX.DROP3);
                    lst.Add((int)DataSetDef.ENUM_CONSTANT_INDEX.DROP4);
                }
                else if (gd.difficulty == 4)
                {
                    lst.Add((int)DataSetDef.ENUM_CONSTANT_INDEX.DROP2);
                    lst.Add((int)DataSetDef.ENUM_CONSTANT_INDEX.DROP3);
                }
                else
                {
                    lst.Add((int)DataSetDef.ENUM_CONSTANT_INDEX.DROP1);
                    lst.Add((int)DataSetDef.ENUM_CONSTANT_INDEX.DROP2);
                }

            }
        }

        /// <summary>
        /// ドロップ率計算
        /// </summary>
        /// <param name="pdatk"></param>
        /// <param name="pddef"></param>
        public void CalcDropRate(PartyData pdatk, PartyData pddef)
        {
            // This must run first: GetDropFrame and GetDropItem write dropFrame and dropData into
            // pdatk.work.com, and the rates below go there too. Any earlier command on the party
            // is replaced.
            pdatk.work.com = new BattleSkillWork.BTLCommand();

            BattleSkillWork.BTLCommand com = pdatk.work.com;

            GetDropFrame(pdatk);    //  EnemyDataSetの各Dropのインデックス配列取得
            GetDropItem(pdatk, pddef);  //  EnemyDataSetのリスト取得

            List<int> lsVal = DataSetDef.SetInitialize<int>(4, 0);
            GetValueAG003(pdatk, lsVal);
            // coeff is per mille: 1000 plus the sum of every AG003 correction, so a sum of 100
            // raises each rate by a tenth.
            int coeff = 1000 + lsVal.Sum();

            List<DropDataSet> lstData = com.dropData;
            List<int> lstFrame = com.dropFrame;
            // dropRate is flat: each drop row's rates follow in frame order, so with two frames
            // row i's rates sit at 2i and 2i+1.
            List<int> lstRate = com.dropRate = new List<int>();

            {
                BattleSkillWork work = pdatk.work;

                // The totals are reset before summing, so repeated calls do not accumulate.
                // Resources start as two zeroed slots, and each row's resource list is combined in
                // through SetList2List with 加算.
                work.addExpBase = 0;
                work.addGoldBase = 0;
                work.addResourceBase = DataSetDef.SetInitialize<int>(2, 0);


                for (int i = 0; i < lstData.Count; i++)
                {
                    work.addExpBase += lstData[i].exp;
                    work.addGoldBase += lstData[i].gold;
                    work.addResourceBase = DataSetDef.SetList2List(work.addResourceBase, lstData[i].resource,DataSetDef.ENUM_SETPOWVAL.加算);
                    
                    for (int j = 0; j < lstFrame.Count; j++)
                    {
                        // Multiplying before dividing keeps per-mille precision. Example: rate 200
                        // with coeff 1100 gives 200*1100/1000 = 220. Each row must have drops at
                        // the chosen frame indices.
                        lstRate.Add(lstData[i].drops[lstFrame[j]].rate * coeff / 1000);
                    }
                }
            }
        }

        /// <summary>
        /// 難易度による倍率（千分率）
        /// </summary>
        public int BTLDIFF1
        {
            get
            {
                // difficulty is shifted up by one, then 500 per mille is added for each step above
                // 3. Example: difficulty 2 gives 3 and 1000; difficulty 4 gives 5 and 2000.
                int diff = UserDataSet.Save.gameData.difficulty + 1;
                return diff <= 3 ? 1000 : (diff - 3) * 500 + 1000;
            }
        }

        /// <summary>
        /// 難易度と追加難易度による倍率（千分率）
        /// </summary>
        public int BTLDIFF12
        {
            get
            {
                // Same curve as BTLDIFF1, with difficulty2 added to the step count. Example:
                // difficulty 3 and difficulty2 2 give 6 and 2500.
                int diff = UserDataSet.Save.gameData.difficulty + 1 + UserDataSet.Save.gameData.difficulty2;
                return diff <= 3 ? 1000 : (diff - 3) * 500 + 1000;
            }
        }
    }
}
