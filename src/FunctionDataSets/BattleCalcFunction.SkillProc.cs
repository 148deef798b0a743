/*
 * Skill-processing helpers for the partial battle-calculation class: refreshing party status when
 * regen/poison-type effects are active, rolls to resist instant-death effects, raising and capping
 * skill counts, recast changes, and removing skills that exclude each other. ProcCounter runs a
 * counterattack by saving both sides' commands, building a fresh counter command, running the
 * shared hit, crit, block, registry and damage checks on it, and then restoring the saved
 * commands. The post-battle methods gather post skills from a party and from each battling
 * division's units, filter them by flag lists, and run them through ExecCalcBattlePostSkillProc,
 * which clears turn-end work state before executing. The clearing helpers reset per-battle work
 * data on the first unit of each division that GetBattleMember returns.
 */
using UnityEngine;

using System.Linq;
using System.Collections.Generic;

using System;

using SkillConfig;

using static UserDataSet;
using static UserDataSetBase<UserDataSet>;

using DataSet;

namespace FunctionDataSets
{
    // 戦闘計算用のサブ処理
    public partial class BattleCalcFunction : FunctionDataSetBase
    {

        // リフレッシュ状態の確認
        void CheckRefreshStatus(BTLInitiative ini)
        {

            Debug.Log("CheckRefreshStatus()");

            // 取得したスキルの全IDを確認
            for (int i = 0; i < runActiveSkill.Count; i++)
            {
                // Logs each active skill's id and name, followed by its effect list formatted as
                // indexed entries of the form [index]id(name).
                Debug.Log(runActiveSkill[i].asd.datas.id + "（" + runActiveSkill[i].asd.datas.name + "）" +
                    "    RUNNegateSkill[" + i + "].asd.datas..effect  " +
                    string.Join(", ", runActiveSkill[i].asd.datas.effect.Select((value, index) => $"[{index}]{value.id}({value.name})").ToArray())

                );
            }


            // 攻撃データ内容が存在する場合
            // ※ 攻撃部隊の最初のユニットに攻撃データ内容があれば処理実施

            if (ini.atk.units[0].work.com.pdatk != null)
            {

                // リフレッシュ有無確認対象スキル
                System.Collections.Generic.List<string> chkId = new System.Collections.Generic.List<string>() {
                    // リジェネ
                    "SC036", "SC037", "SC038", "SC039", "SC040", "SC041",
                    // ポイズン
                    "SE012","SE013","SE014","SE015","SE016","SE017"
                };

                // 取得したスキルの内容に対象スキルを探す
                if (runActiveSkill.Find(
                    (BattleCalcFunction.RunActiveSkill a) => a.asd.datas.effect.Find((DataSet.SkillData b) => chkId.Contains(b.id)) != null
                ) != null)
                {
                    // 対象スキル有
                    Debug.Log("CheckRefreshStatus()  対象スキルあり");


                    // 攻撃部隊・防御部隊を用意
                    List<PartyData> pdl = new List<PartyData>();
                    // Both parties come from the first attacking unit's command, so attack and
                    // defence sides get their status recalculated together in the single
                    // CalcPartyStatus call below.
                    pdl.Add(ini.atk.units[0].work.com.pdatk);
                    pdl.Add(ini.atk.units[0].work.com.pddef);


                    // 一括でステータスの調整を実施
                    _funcDS.calcStatusF.CalcPartyStatus(pdl, true, false, false, true);

                }

            }

        }


        // 即死・告死耐性チェック
        bool CheckSE011012(DivisionData atk, DivisionData def, int pow)
        {

            // The result stays false, meaning the defender failed to resist, unless the roll below
            // succeeds.
            bool flgResult = false;

            // The four zeroed slots are filled by GetValueSkillAD008 with the defender's
            // resistance contributions; no attacker is passed, so only the defender's side is
            // read.
            List<int> valRnd = DataSetDef.SetInitialize(4, 0);
            GetValueSkillAD008(null, def, valRnd);
            // The chance is the summed resistance minus the effect power. For example, slots
            // summing to 300 against pow 100 give 200, and the defender resists when Rand1000()
            // returns less than 200. A sum at or below pow gives no chance at all.
            int rnd = valRnd.Sum() - pow;

            // 成功で終了
            if (rnd > 0 && DataSetDef.Rand1000() < rnd)
            {
                // True here means the instant-death or death-sentence effect is resisted.
                flgResult = true;
            }

            // atk is read only for this log line and plays no part in the roll.
            Debug.Log("CheckSE011012()    即死・告死抵抗チェック    atk = " + atk.unique + "    def = " + def.unique
                + "    pow = " + pow);
            Debug.Log("rnd = " + rnd + ((!flgResult) ? "    即死・告死　　抵抗失敗" : "    即死・告死　　抵抗成功"));


            return flgResult;

        }


        // スキルのベース使用回数を設定する
        void SetSkillBaseCount(SkillConfig.SkillBase sb, int accuracy)
        {

            // SC012の使用回数を計算
            // ※true要素には通常の共通処理を用いて計算を行う
            //   共通にあたる処理を関数化
            sb.SetCountProc();

        }


        // スキルカウントを加算する
        void AddSkillCount(DivisionData atk)
        {

            // SC ids whose active skills get their count raised. SC016 and SC029 are not in the
            // list, so those skills are left untouched.
            List<string> chkid = new List<string>(){
                "SC001", "SC002", "SC003", "SC004", "SC005",
                "SC006", "SC007", "SC008", "SC009", "SC010",
                "SC011", "SC012", "SC013", "SC014", "SC015",
                "SC017", "SC018", "SC019", "SC020", "SC021",
                "SC022", "SC023", "SC024", "SC025", "SC026",
                "SC027", "SC028", "SC030", "SC031", "SC032",
                "SC033", 
                 "SC034", "SC035",
                "SC036", "SC037", "SC038", "SC039", "SC040",
                "SC041", "SC042", "SC043", "SC044", "SC045",
                "SC046", "SC047", "SC048", "SC049", "SC050",
                "SC051", "SC052", "SC053", "SC054", "SC055",
                "SC056", "SC057", "SC058", "SC059", "SC060",
                "SC061"
            };


            // Only the first unit's active skills that match the listed ids are collected.
            List<SkillBase> sklst = atk.units[0].skills.skills.GetSkillIdActive(chkid.ToArray());
            for (int i = 0; i < sklst.Count; i++)
            {
                // Each matched count rises by the first entry of the same unit's CalcSA023 and is
                // then capped at SkillBase.MAXCOUNT. For example, a count of 9 with an increment
                // of 3 and a cap of 10 ends at 10. Only the upper bound is clamped.
                sklst[i].count += atk.units[0].work.CalcSA023[0];
                sklst[i].count = (sklst[i].count <= SkillBase.MAXCOUNT) ? sklst[i].count : SkillBase.MAXCOUNT;
            }

        }


        // 大統帥リキャスト上昇
        void ProcSkillSC022(DivisionData atk, bool flgPlayer, int effectIndex, int defDataIndex, int power, List<int> recastLst)
        {
            // The recast slot index starts at 0 for the player side and at 5 for the other side.
            int ind = 0;
            ind += ((!flgPlayer) ? 5 : 0);
            // The location of the target's first unit is added only when it is above NONINDEX;
            // otherwise the side offset is used alone.
            ind += (atk.units[0].work.com.defDataList[effectIndex].defData[defDataIndex].def.units[0].location <= DataSetDef.NONINDEX) ? 0 : atk.units[0].work.com.defDataList[effectIndex].defData[defDataIndex].def.units[0].location;
            // Slots are spaced two apart. For example, a non-player side with a target at location
            // 2 gives ind 7, so power is added to recastLst[14]. recastLst must hold at least
            // ind*2+1 entries.
            recastLst[ind * 2] = recastLst[ind * 2] + power;
        }

        // 「SC024 デスペレイト」発動時「SC023 デスペラート」を除去する
        void ProcSkillSC023024(SkillBase sb, SkillsControl sc, BattleSkillWork work)
        {

            // SC024発動／SC023発動かつSC023所持
            if (sb.id == "SC024" || (sb.id == "SC023" && _funcDS.skillsControlF.CheckSkillId(sc, true, true, "SC024").Count > 0))
            {

                // SC023スキルの状態を除去
                sc.Del("SC023");

                // SC023計算用のコマンド情報を初期化
                DataSetDef.SetList2Val(work.CalcSC023, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入);

            }

        }

        // 「レギオン」が起動したら「パワーレギオン」または「ガードレギオン」の除去処理
        void ProcSkillSC034035(SkillBase sb, SkillsControl sc, BattleSkillWork work)
        {
            // レギオン関連のスキルID一覧
            List<string> chkId = DataSetDef.ListCopy<string>(DataSetDef.STR_SKILLLEGION);
            // Nothing is removed unless the skill that just activated is one of the legion ids.
            if (chkId.Contains(sb.id))
            {

                // 発動したスキルを除いて削除
                chkId.Remove(sb.id);

                // スキルの除去処理
                sc.Del(chkId.ToArray());

            }


        }

        // ダメージに追加ダメージの比率をかけて追加ダメージを求める
        public int ProcAddDamage(PartyData pdatk, DivisionData atk, int dam)
        {

            // Four slots are filled by GetValueAddPowerSC019 from the attacking party and
            // division.
            List<int> passValue = DataSetDef.SetInitialize<int>(4, 0);
            GetValueAddPowerSC019(pdatk, atk, passValue);

            // The rate is in thousandths, with slot 2 subtracted and the other slots added. For
            // example, dam 500 with a rate of 300 gives 150. Integer division truncates, and only
            // the extra damage is returned, not dam plus the extra.
            int damAfter = dam * (passValue[0] + passValue[1] - passValue[2] + passValue[3]) / 1000;


            // The log shows the rate and the incoming dam, not the computed extra damage.
            Debug.Log("SC019（追撃）    rate = " + (passValue[0] + passValue[1] - passValue[2] + passValue[3])
            + "    →  dam = " + dam);

            // A negative rate yields negative extra damage, because the rate is not clamped.
            return damAfter;

        }

        // ============================================================================
        // ▼ 反撃があれば処理する
        // ============================================================================
        public int ProcCounter(PartyData sourcePdatk, PartyData sourcePddef, DivisionData sourceAtk, DivisionData sourceDef)
        {
            // Result codes: -1 means no counter (the SC030 check failed, or the counter hit but
            // added no power), -2 means the counter missed, and any other value is the damage from
            // CalcDamage.
            int damCom = -1;

            // Roles are swapped: the original defender becomes the counterattacker and the
            // original attacker becomes its target, at both division and party level.
            DivisionData backAtk = sourceDef;
            DivisionData backDef = sourceAtk;
            PartyData pdBackAtk = sourcePddef;
            PartyData pdBackDef = sourcePdatk;

            Debug.Log("ProcCounter()  反撃処理");
            Debug.Log("基本攻撃    pdatk = " + sourcePdatk.unique + "  →  pddef = " + sourcePddef.unique);
            Debug.Log("基本攻撃    atk = " + sourceAtk.unique + "  →  def = " + sourceDef.unique);
            Debug.Log("反撃攻撃    pdatk = " + pdBackAtk.unique + "  →  pddef = " + pdBackDef.unique);
            Debug.Log("反撃攻撃    atk = " + backAtk.unique + "  →  def = " + backDef.unique);

            // A counter happens only when CheckSC030 approves the countering party and division.
            if (_funcDS.skillsControlF.CheckSC030(pdBackAtk, backAtk))
            {

                // 退避用
                BattleSkillWork.BTLCommand comBackAtk = backAtk.units[0].work.com;
                // Both commands are saved so they can be restored after the counter, because the
                // counter replaces the counterattacker's command and the checks below run on a
                // command in the middle of battle.
                BattleSkillWork.BTLCommand comBackDef = backDef.units[0].work.com;

                Debug.Log("comBackAtk = " + comBackAtk.asd.datas.id + "（" + comBackAtk.asd.datas.name + "）");
                Debug.Log("comBackDef = " + comBackDef.asd.datas.id + "（" + comBackDef.asd.datas.name + "）");


                // 反撃用に新規作成
                backAtk.units[0].work.com = new BattleSkillWork.BTLCommand(backAtk, null, backDef, null, 1);

                // Target list 0 holds only the original attacker, which is why every check below
                // uses indexes (0, 0).
                backAtk.units[0].work.com.SetDefData(0, new List<DivisionData>() { backDef });

                // 攻撃種類は反撃
                backAtk.units[0].work.com.attackType = 1;

                // 幻影あるか
                SkillBase sbShadow = FunctionDataSet.Instance.skillsControlF.CheckSC025(pdBackDef, backDef);

                // At most one of the two flags is set: a hit blocked by a shadow counts as a miss,
                // not a hit.
                bool flgHit = false;
                bool flgShadow = false;

                // 反撃の命中判定
                if (backAtk != null && FunctionDataSet.Instance.battleCalcF.CheckHit(backAtk.work.com, 0, 0))
                {
                    // 幻影あるか
                    if (sbShadow == null || sbShadow.useCount <= 0)
                    {
                        // The counter lands when the target has no shadow skill or the shadow's
                        // uses are spent.
                        flgHit = true;
                    }
                    else
                    {
                        // A shadow with uses left turns the hit into a miss and is charged below.
                        flgShadow = true;
                    }
                }

                if (flgHit)
                {

                    Debug.Log("反撃命中！");

                    // Crit, block and registry are resolved in this order before both damage
                    // steps, which read their results from the same command.
                    FunctionDataSet.Instance.battleCalcF.CheckCR(backAtk.work.com, 0, 0);
                    FunctionDataSet.Instance.battleCalcF.CheckBlock(backAtk.work.com, 0, 0);
                    FunctionDataSet.Instance.battleCalcF.CheckRegistry(backAtk.work.com, 0, 0);


                    // Attack-side damage is computed first, then defence-side damage for the same
                    // target slot.
                    FunctionDataSet.Instance.battleCalcF.CalcDamageAtk(backAtk.work.com, 0, 0);

                    FunctionDataSet.Instance.battleCalcF.CalcDamageDef(backAtk.work.com, 0, 0);



                    // SC030 values fill four slots, and their sum is the counter's added power.
                    List<int> passValue = DataSetDef.SetInitialize<int>(4, 0);
                    GetValueSC030(pdBackAtk, backAtk, passValue);

                    // A counter that hits with a zero or negative sum deals no damage, and the
                    // result stays -1.
                    int addDam = passValue.Sum();

                    Debug.Log("GetValueSC030()  val" + string.Join(", val", passValue.Select((value, index) => $"[{index}]{value}").ToArray())
                    );

                    Debug.Log("SC030   合計 = " + addDam);


                    if (addDam > 0)
                    {
                        // Only the first element of CalcDamage's result is taken as the counter
                        // damage.
                        damCom = FunctionDataSet.Instance.battleCalcF.CalcDamage(backAtk.work.com, 0, 0, true, addDam, 0)[0];
                    }

                }
                else
                {

                    Debug.Log("反撃はずれ");

                    // Every miss, whether or not it came from a shadow, reports -2.
                    damCom = -2;

                    if (flgShadow)
                    {
                        // 反撃でも幻影のスキル回数を消費する

                        Debug.Log("幻影スキルによりはずれなので減算処理");

                        // One shadow use is spent, just as on a normal attack.
                        _funcDS.skillsControlF.SubUseCount(sbShadow, 1);

                        // Once the shadow runs out, DelNoExecActive is called on the target party
                        // and on each valid unit of the target division.
                        if (sbShadow.useCount <= 0)
                        {

                            if (pdBackDef != null)
                            {
                                pdBackDef.skills.skills.DelNoExecActive();
                            }

                            if (backDef != null)
                            {
                                for (int u = 0; u < backDef.units.Count; u++)
                                {
                                    // Empty slots and units at or below NONINDEX are skipped.
                                    if (backDef.units[u] == null || backDef.units[u].index <= DataSetDef.NONINDEX)
                                    {
                                        continue;
                                    }
                                    backDef.units[u].skills.skills.DelNoExecActive();
                                }
                            }

                        }

                    }

                }



                // 元に戻す
                backAtk.units[0].work.com = comBackAtk;
                // Both saved commands are put back whether the counter hit or missed.
                backDef.units[0].work.com = comBackDef;


                Debug.Log("atk.units[0].work.com = " + backAtk.units[0].work.com.asd.datas.id + "（" + backAtk.units[0].work.com.asd.datas.name + "）");
                Debug.Log("def.units[0].work.com = " + backDef.units[0].work.com.asd.datas.id + "（" + backDef.units[0].work.com.asd.datas.name + "）");

            }

            // The log treats -1, -2 and 0 alike as no counter.
            Debug.Log((damCom <= 0) ? "反撃なし" : "反撃あり　ダメージ = " + damCom);


            return damCom;

        }



        /// <summary>
        /// Tags every target entry in the list with the same execution id.
        /// </summary>
        public void AddExecIdAll(BattleSkillWork.BTLDefDataList defDataList, string effid)
        {
            for (int i = 0; i < defDataList.defData.Count; i++)
            {
                AddExecId(defDataList.defData[i], effid);
            }
        }

        public void AddExecId(BattleSkillWork.BTLDefData defData, string addId)
        {
            // Ids are appended with no duplicate check, so calling this twice records the id
            // twice.
            defData.execId.Add(addId);
        }


        // SC016の削除処理
        // 不意に起動する場合に起動できている場合は起動済みなので削除する
        public void DelSkillSC016(SkillDataControl skills)
        {
            // Removes SC016 from the skill list by id.
            skills.skills.Del("SC016");
        }

        // SCスキルの削除処理
        public void DelSkillSC(SkillDataControl skills, int cnt, params string[] undelId)
        {
            // Deletes skills whose id starts with SC; see DelSkillProc for how cnt and undelId
            // apply.
            DelSkillProc(skills, cnt, "SC", undelId);
        }

        // SEスキルの削除処理
        public void DelSkillSE(SkillDataControl skills, int cnt, params string[] undelId)
        {
            // Deletes skills whose id starts with SE; see DelSkillProc for how cnt and undelId
            // apply.
            DelSkillProc(skills, cnt, "SE", undelId);
        }

        // スキルの削除処理（宣言部はパブリックでidがSC・SEになるようラップしている
        void DelSkillProc(SkillDataControl skills, int cnt, string st, params string[] undelId)
        {

            // idx counts the matched skills, so that the collection stops once cnt of them are
            // listed.
            int idx = 0;
            // Indexes are collected first and deleted afterwards, so the loop never walks a list
            // that is shrinking.
            List<int> cntLst = new List<int>();
            // The prefix check is ordinal, so only exact leading characters match.
            for (int i = 0; i < skills.skills.skill.Count; i++)
            {
                // 指定の文字で始まるスキル
                if (skills.skills.skill[i].id.StartsWith(st, StringComparison.Ordinal))
                {
                    // 指定ID以外
                    if (undelId != null && undelId.Contains(skills.skills.skill[i].id))
                    {
                        // Excluded ids are neither deleted nor counted toward cnt.
                        continue;
                    }

                    // unit.skill.skillからリストに取得
                    cntLst.Add(i);

                    // cnt -1以上最大数
                    if (cnt > -1)
                    {
                        // A cnt of -1 or less removes every match. Any other cnt stops after that
                        // many matches, and a cnt of 0 still removes one, because idx is
                        // incremented before the comparison.
                        if (++idx >= cnt)
                        {
                            break;
                        }
                    }
                }
            }

            // 後ろから削除していくと、削除によるインデックスのはまりが起こらない
            for (int i = cntLst.Count - 1; i >= 0; i--)
            {
                // Deleting from the highest index down keeps the earlier indexes valid. For
                // example, cntLst [1, 3] deletes index 3 first, then index 1.
                skills.Del(cntLst[i]);
            }
        }


        // ターン終了時のリキャスト減算処理
        public void SubRecastAll(DivisionData dd, int sub, int limit = 0)
        {

            Debug.Log("SubRecastAll()  " + dd.unique);

            List<int> recCnt = new List<int>();


            // Every unit slot of the division is visited, and empty or NONINDEX slots are skipped.
            for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++)
            {
                if (dd.units[i] == null || dd.units[i].index == DataSetDef.NONINDEX)
                {
                    continue;
                }

                for (int j = 0; j < DataSetDef.UNITDATASET_ACTIVE; j++)
                {
                    // Each active slot's recast charge is reduced by sub through the shared save
                    // data, with limit passed through as the bound.
                    Save.activeSkill.SubRecastCharge(dd.units[i].activeIndex[j], sub, 0, limit);
                }

            }


        }
        

        // 肉壁の回数を減らし、尽きた部隊を戦闘不能にする
        public List<int> DecSE010(PartyData pd)
        {

            // Returns pairs of entries: the position in the battle-member list, then the hp just
            // before it was zeroed. For example, the second member falling from 120 hp adds 1,
            // 120.
            List<int> lstDecUnit = new List<int>();

            // 戦闘に参加する部隊
            List<DivisionData> ddLst = GetBattleMember(pd, true, false);

            // Every battling division is checked for SE010 on its first unit's skill list.
            for (int i = 0; i < ddLst.Count; i++)
            {
                // 戦闘中のスキル
                List<SkillBase> skills = ddLst[i].units[0].skills.skills.GetSkill("SE010");

                // A division with no SE010 is skipped.
                if (skills == null)
                {
                    continue;
                }

                for (int j = 0; j < skills.Count; j++)
                {

                    // 参加中の肉壁をすべて減らす
                    skills[j].count -= 1;
                }

                // 肉壁の回数が０になったら戦闘不能の処理
                for (int j = 0; j < skills.Count; j++)
                {
                    // 保持している肉壁スキル毎に状態を確認する

                    if (skills[j].count <= 0)
                    {
                        // The position recorded is within ddLst, not a division index.
                        lstDecUnit.Add(i);
                        lstDecUnit.Add(ddLst[i].hp.now);


                        // 戦闘不能に（体力を奪う）
                        ddLst[i].hp.now = 0;

                        // 戦闘不能処理
                        DeathUnitProc(ddLst[i], null);

                        // Stops after the first exhausted SE010, so each division is knocked out
                        // and reported once, even when several of its SE010 skills reach zero.
                        break;
                    }
                }

            }

            // An empty list means no division was knocked out this call.
            return lstDecUnit;

        }


        // ターン終了時のリキャスト加算スキル処理
        // SE020
        public void AddSe020(PartyData pd, DivisionData dd, int addval)
        {

            // The party's skill list is used when pd is given; otherwise the first unit of dd is
            // used.
            SkillsControl skCnt = (pd == null) ? dd.units[0].skills.skills : pd.skills.skills;

            for (int i = 0; i < skCnt.skill.Count; i++)
            {
                // Only skills that report CHECK_RECAST get addval added to their recast.
                if (skCnt.skill[i].CHECK_RECAST)
                {
                    skCnt.skill[i].AddRecast(addval);
                }
            }

        }


        // 初期配置処理などの時点で発動する
        // 部隊にあるだけの状態のスキルを能動的に呼び出す
        public void ExecCalcBattleInitSkillCalcAll(PartyData pd)
        {

            // 実行スキルの計算
            foreach (var div in pd.division)
            {

                // Divisions and units that are empty or have a negative index are skipped, so only
                // placed units run their initial skill calculation.
                if (div == null || div.index <= -1)
                {
                    continue;
                }

                foreach (var unit in div.units)
                {

                    if (unit == null || unit.index <= -1)
                    {
                        continue;
                    }

                    // Each valid unit's own skill list is passed together with the unit.
                    FunctionDataSet.Instance.skillsControlF.ExecCalcBattleInitSkillCalc(unit.skills.skills, unit);

                }

            }

        }


        // 戦闘時に継続的に発生するスキルを計算する
        public void ExecCalcBattleContinueSkillCalcAll(PartyData pd)
        {

            for (int i = 0; i < pd.division.Count; i++)
            {

                // Only the first unit of each valid division is passed, together with the party.
                if (pd.division[i] == null || pd.division[i].index == DataSetDef.NONINDEX)
                {
                    continue;
                }
                // Continuous battle skills are calculated per division through its first unit.
                FunctionDataSet.Instance.skillsControlF.ExecCalcBattleContinueSkillCalc(pd, pd.division[i].units[0]);

            }

        }


        // BOOL型リストの比較演算を実施する
        List<bool> CalcBoolList(List<bool> lst1, List<bool> lst2, CalcBoolListMode mod)
        {

            // The result is as long as the longer list. Positions both lists share are combined,
            // and the tail is copied from the longer list.
            int cnt;
            List<bool> maxLst;
            List<bool> minLst;
            // With equal counts, lst1 is treated as the longer list; the order does not matter,
            // because each mode is symmetric.
            if (lst1.Count >= lst2.Count)
            {
                cnt = lst1.Count;
                maxLst = lst1;
                minLst = lst2;
            }
            else
            {
                cnt = lst2.Count;
                maxLst = lst2;
                minLst = lst1;
            }

            List<bool> retLst = DataSetDef.SetInitialize<bool>(cnt, false);

            // 共通処理
            for (int i = 0; i < minLst.Count; i++)
            {
                // For example, AND of [T, T, F] with [F, T] gives [F, T, F], where the last value
                // is copied unchanged.
                retLst[i] = CalcBoolList(maxLst[i], minLst[i], mod);
            }

            // 個数差分に大きい方の値をコピーする
            for (int i = minLst.Count; i < cnt; i++)
            {
                // Positions past the shorter list keep the longer list's values regardless of
                // mode.
                retLst[i] = maxLst[i];
            }

            // 返却用
            return retLst;
        }

        // bool2つを対象に計算モードの条件で返す
        bool CalcBoolList(bool lst1, bool lst2, CalcBoolListMode mod)
        {

            bool ret = false;
            // Any mode other than AND or XOR falls back to OR.
            switch (mod)
            {
                case CalcBoolListMode.論理積:
                    ret = (lst1 == true) && (lst2 == true);
                    break;
                case CalcBoolListMode.排他的論理和:
                    ret = (lst1 == true) ^ (lst2 == true);
                    break;
                case CalcBoolListMode.論理和:
                default:
                    ret = (lst1 == true) || (lst2 == true);
                    break;
            }

            return ret;
        }


        // プレバトル情報のクリア
        public void ClearBattlePre(PartyData pd)
        {

            // Clears pre-battle work data on the first unit of each division GetBattleMember
            // returns.
            List<DivisionData> dds = GetBattleMember(pd, false, false);
            for (int i = 0; i < dds.Count; i++)
            {
                dds[i].units[0].work.ClearBattlePre();
            }
        }


        // ポストバトル情報のクリア
        public void ClearBattlePost(PartyData pd, int sw)
        {
            // Applies the division-level clear below to each division GetBattleMember returns.
            List<DivisionData> dds = GetBattleMember(pd, false, false);
            for (int i = 0; i < dds.Count; i++)
            {
                ClearBattlePost(dds[i], sw);
            }
        }
        void ClearBattlePost(DivisionData dd, int sw)
        {
            // sw 1 clears post data set 1, sw 2 clears set 2, and any other value clears both.
            switch(sw)
            {
                case 1:
                    dd.units[0].work.ClearBattlePost1();
                    break;
                case 2:
                    dd.units[0].work.ClearBattlePost2();
                    break;
                default:
                    dd.units[0].work.ClearBattlePost1();
                    dd.units[0].work.ClearBattlePost2();
                    break;
            }
            // The remaining post data is cleared for every sw value.
            dd.units[0].work.ClearBattlePostAnther();
        }


        // ポストバトルの実行（与ダメ後効果
        public void ExecCalcBattlePostSkill1(PartyData pdatk, PartyData pddef)
        {
            Debug.Log("ExecCalcBattlePostSkill1()");
            Debug.Log("pdatk = " + pdatk.unique + "    pddef = " + pddef.unique);

            // pddefの戦闘用情報をクリア（攻撃者ではないので
            ClearBattlePost(pddef, 1);


            // 攻撃した方のユニットに存在するスキルの一部
            List<SkillBase> sklst = _funcDS.skillsControlF.GetPostSkillSC021(pdatk.skills.skills);
            List<bool> pplst = _funcDS.skillsControlF.GetPrePostSkillCheck(pdatk.skills.skills);

            List<string> retPostIdLst = this.ExecCalcBattlePostSkillProc(pddef, null, sklst, pplst);



            // pdatkの戦闘に参加している部隊を取得して、スキルを探し計算
            List<DivisionData> ddLst0 = GetBattleMember(pdatk, true);
            // Each battling division of the attacker gathers SC021 post skills from its first
            // unit, then adds those of its other valid units.
            for (int i = 0; i < ddLst0.Count; i++)
            {
                // 前部隊のスキルを一通り取得
                sklst = _funcDS.skillsControlF.GetPostSkillSC021(ddLst0[i].units[0].skills.skills);
                // Here the division's own flags are used alone, not combined with the party flags
                // as in ExecCalcBattlePostSkill2.
                pplst = _funcDS.skillsControlF.GetPrePostSkillCheck(ddLst0[i].units[0].skills.skills);

                // 兵士のスキルを取得
                for (int u = 1; u < DataSetDef.DIVISIONDATASET_UNITS; u++)
                {
                    if (ddLst0[i].units[u] == null || ddLst0[i].units[u].index == DataSetDef.NONINDEX)
                    {
                        continue;
                    }

                    sklst.AddRange(_funcDS.skillsControlF.GetPostSkillSC021(ddLst0[i].units[u].skills.skills));
                }

                // 部隊のスキルを発動させる
                List<string> retPostIdLstCum = this.ExecCalcBattlePostSkillProc(pddef, null, sklst, pplst);



                // 重複を取り除いてくる
                List<string> retPostIdLstCom = DataSetDef.ListCopy<string>(retPostIdLst);
                // Ids from the division's run that are not in the party-level list are appended to
                // a copy of that list.
                for (int j = 0; j < retPostIdLstCum.Count; j++)
                {
                    if (!retPostIdLst.Contains(retPostIdLstCum[j]))
                    {
                        retPostIdLstCom.Add(retPostIdLstCum[j]);
                    }
                }


            }

        }


        // ポストバトルの実行（被ダメ後効果・ターン終了処理
        public void ExecCalcBattlePostSkill2(PartyData pd)
        {

            // Clears post data set 2 on the party's battle members before the turn-end skills run.
            ClearBattlePost(pd, 2);


            // pdのスキルを取得
            List<SkillBase> sklst = _funcDS.skillsControlF.GetPostSkill(pd.skills.skills);
            // The party's pre/post flags are later ORed with each division's flags.
            List<bool> pplst = _funcDS.skillsControlF.GetPrePostSkillCheck(pd.skills.skills);

            // 実施したスキルのIDを戻り値で返している
            List<string> retPostIdLst = this.ExecCalcBattlePostSkillProc(pd, null, sklst, pplst);


            // pdの戦闘に参加している部隊を取得して、スキルを探し計算
            List<DivisionData> ddLst0 = GetBattleMember(pd, true);
            // Each battling division collects post skills from its first unit and then from its
            // other valid units.
            for (int i = 0; i < ddLst0.Count; i++)
            {
                // 所属部隊を取得
                sklst = _funcDS.skillsControlF.GetPostSkill(ddLst0[i].units[0].skills.skills);
                List<bool> pplstDd = _funcDS.skillsControlF.GetPrePostSkillCheck(ddLst0[i].units[0].skills.skills);

                // 兵士のスキルを取得
                for (int u = 1; u < DataSetDef.DIVISIONDATASET_UNITS; u++)
                {
                    if (ddLst0[i].units[u] == null || ddLst0[i].units[u].index == DataSetDef.NONINDEX)
                    {
                        continue;
                    }

                    // Soldier skills are checked against the flags of the division and the party,
                    // not against their own flags.
                    sklst.AddRange(_funcDS.skillsControlF.GetPostSkill(ddLst0[i].units[u].skills.skills));
                }

                // 部隊のスキルを発動させる
                List<string> retPostIdLstCum = this.ExecCalcBattlePostSkillProc(null, ddLst0[i], sklst, CalcBoolList(pplst, pplstDd, CalcBoolListMode.論理和));


                // 重複を取り除いてくる
                List<string> retPostIdLstCom = DataSetDef.ListCopy<string>(retPostIdLst);
                // Division-run ids not already in the party-level list are appended to a copy of
                // that list, which is then passed on.
                for (int j = 0; j < retPostIdLstCum.Count; j++)
                {
                    if (!retPostIdLst.Contains(retPostIdLstCum[j]))
                    {
                        retPostIdLstCom.Add(retPostIdLstCum[j]);
                    }
                }

                // The merged ids drive ExecCalcBattlePostProc for this division.
                this.ExecCalcBattlePostProc(pd, ddLst0[i], retPostIdLstCom);

            }

        }


        // ターン終了時のスキル発動を除去
        void ClearTurnEndSkill(PartyData pd, DivisionData dd)
        {

            // Either argument may be null; only the ones given have their turn-end state cleared.
            if (pd != null)
            {
                pd.work.ClearBattleTurnEnd();
            }

            if (dd != null)
            {
                foreach (var un in dd.units)
                {

                    // Empty slots and units at or below NONINDEX are skipped.
                    if (un == null || un.index <= DataSetDef.NONINDEX)
                    {
                        continue;
                    }

                    un.work.ClearBattleTurnEnd();
                }
            }

        }

        // [ターン終了時]
        List<string> ExecCalcBattlePostSkillProc(PartyData pd, DivisionData dd, List<SkillBase> sbl, List<bool> chkFlg)
        {

            // Logs the party, the division, and the indexed ids of the skills to run.
            Debug.Log("ターン終了時スキルのexecCalac"
                + "　　　　ExecCalcBattlePostSkillProc(pd = "
                + ((pd == null) ? "null" : pd.unique)
                + ", dd = " + ((dd == null) ? "null" : dd.unique)
                + ", sbl = " + ((sbl == null || sbl.Count <= 0) ? "null" : string.Join(", ", sbl.Select((value, index) => $"[{index}]{value.id}").ToArray()))
                + ","
            );
            Debug.Log("chkFlg = " + ((chkFlg == null || chkFlg.Count <= 0) ? "null" : string.Join(", ", chkFlg.Select((value, index) => $"[{index}]{value}").ToArray())));


            // アクティブスキル無視用
            List<string> rulSC = new List<string>() {
                "AC", "AD", "AG"
            };


            // 追加発動スキルが起動したIDのリスト
            List<string> retPostIdLst = new List<string>();


            // Built from post lists 1 and 3; the checks below read list 1 directly from
            // skillsControlF.
            List<string> idlst_PostSkill_1 = new List<string>();
            idlst_PostSkill_1.AddRange(_funcDS.skillsControlF.idlist_PostSkill_1);
            idlst_PostSkill_1.AddRange(_funcDS.skillsControlF.idlist_PostSkill_3);

            List<string> idlst_PostSkill_2 = new List<string>();
            // Nature-type skills, gated by flag 3 in the loop below.
            idlst_PostSkill_2.AddRange(_funcDS.skillsControlF.idlist_PostSkill_2);      // 性質系



            // 除去処理
            ClearTurnEndSkill(pd, dd);


            for (int i = 0; i < sbl.Count; i++)
            {


                // Skills in neither list always run.
                bool f = true;

                // 性質系
                if (idlst_PostSkill_2.Contains(sbl[i].id))
                {
                    // A nature-type skill runs only when flag 3 is false, so chkFlg must have at
                    // least four entries.
                    f = !chkFlg[3];
                }
                // 攻撃補正系
                else if (_funcDS.skillsControlF.idlist_PostSkill_1.Contains(sbl[i].id))
                {
                    // An attack-correction skill runs only when flags 0, 1, 2, 4 and 5 are all
                    // false, which needs at least six flags.
                    bool f2 = !(
                        chkFlg[0]
                        || chkFlg[1]
                        || chkFlg[2]
                        || chkFlg[4]
                        || chkFlg[5]
                    );

                    f = f2;

                }

                if (f)
                {



                    // 攻撃補正は別で実施
                    if (!_funcDS.skillsControlF.idlist_PostSkill_1.Contains(sbl[i].id))
                    {

                        // ACスキルの計算は使用するときにおいておく
                        var post = sbl[i].id.Substring(0, 2);
                        // Ids prefixed AC, AD or AG are not executed here, except AC050, but they
                        // are still recorded as fired. Substring needs an id at least two
                        // characters long.
                        if (!rulSC.Contains(post) || sbl[i].id == "AC050" /* 戦闘開始前スキル攻撃力ダウン２ */)
                        {
                            sbl[i].execCalac();
                        }

                        // 発動したスキルのIDを取得
                        retPostIdLst.Add(sbl[i].id);

                    }
                    else
                    {


                        // Attack-correction skills run once per target division: every battle
                        // member of pd when pd is given, otherwise dd alone.
                        List<DivisionData> ddLst = new List<DivisionData>();

                        if (pd != null)
                        {
                            // pdの戦闘に参加している部隊
                            ddLst.AddRange(GetBattleMember(pd, true, false));

                        }
                        else
                        {
                            // pd is null on this path, so SkillProcPostDamage receives a null
                            // party.
                            ddLst.Add(dd);

                        }


                        // 部隊数分の分実行
                        for (int j = 0; j < ddLst.Count; j++)
                        {
                            // このターンでヒットしたスキル判定（与えたダメージ・受けたダメージ）
                            SkillProcPostDamage(pd, ddLst[j], sbl[i], ExtraConstants.SKILL_POST_DAMAGE);

                        }
                    }
                }

            }

            // 返却用
            return retPostIdLst;


        }




    }
}
