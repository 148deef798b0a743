/*
 * Settles random battle outcomes and some skill-side checks. Critical, block, resist and
 * status-success checks each compare a rate from a Calc method with a DataSetDef.Rand1000 roll,
 * and the first three store their flag on the target's defData. Block and resist read the critical
 * flag, so CheckCR must run first for the same target. Drop handling rolls each drop slot, removes
 * crests whose key items are missing, and merges results by id. The other helpers run skill
 * controls in a range, apply recast to activated active skills, build negate-check values from ID
 * lists, run per-target negate checks once using index lists shared across calls, and set a
 * redirected target (def2) that CheckProcAC008 reads afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using NCalc.Domain;
using Define;
using CoreSystem;
using DataSet;
using static DataSet.BattleSkillWork;
using SkillConfig;
using FunctionDataSets;
using static BattleDataSetFunction;
using static UserDataSetFunction;

namespace FunctionDataSets {
    // BattleCalcFunction: 戦闘算出関係機能
    public partial class BattleCalcFunction : FunctionDataSetBase {

        // スキル計算実行
        private void ExecSkillsControl(SkillsControl sc, int st, int ed)
        {
            // Runs execCalac on skills from st up to but not including ed, clamped to the list
            // size; for st 2, ed 5 and four skills, only indexes 2 and 3 run, and st >= ed runs
            // nothing.
            for (int i = st; i < sc.skill.Count && i < ed; ++i) {
                sc.skill[i].execCalac();
            }
        }

        // クリティカル判定
        public bool CheckCR(DataSet.BattleSkillWork.BTLCommand com, int effIndex, int defIndex)
        {
            // Critical succeeds when the roll is strictly below the rate: val 150 succeeds on any
            // roll under 150 and fails on 150 or more. The result is written to the target's
            // critical flag as well as returned.
            int val = CalcCritical(com, effIndex, defIndex);
            int rnd = DataSetDef.Rand1000();

            Debug.Log("CheckCR()  val = " + val + "    rnd = " + rnd);

            return com.defDataList[effIndex].defData[defIndex].critical = ((rnd >= val) ? false : true);
        }

        // ブロック判定
        public bool CheckBlock(DataSet.BattleSkillWork.BTLCommand com, int effIndex, int defIndex)
        {
            int val = CalcBlock(com, effIndex, defIndex);
            int rnd = DataSetDef.Rand1000();

            Debug.Log("CalcBlock()  val = " + val + "    rnd = " + rnd);

            // A critical target is never blocked: if critical is already true, block is forced
            // false whatever the roll; otherwise block is true only when rnd < val.
            return com.defDataList[effIndex].defData[defIndex].block = ((com.defDataList[effIndex].defData[defIndex].critical == false) ? ((rnd >= val) ? false : true) : false);
        }

        // とくこう補正状態異常防止判定
        public bool CheckRegistry(DataSet.BattleSkillWork.BTLCommand com, int effIndex, int defIndex)
        {
            int val = CalcResist(com, effIndex, defIndex);

            Debug.Log("CheckRegistry()  val = " + val);

            // Same rule as block, but Rand1000 sits inside the ternary, so no roll is drawn at all
            // when the target is already critical.
            return com.defDataList[effIndex].defData[defIndex].resist = ((com.defDataList[effIndex].defData[defIndex].critical == false) ? ((DataSetDef.Rand1000() >= val) ? false : true) : false);
        }

        // 状態異常成功判定
        public bool CheckAntiRegistry(BTLInitiative ini, int effIndex, int defIndex)
        {
            Debug.Log("CheckAntiRegistry()");

            // Only the result is returned; unlike the checks above, nothing is stored on the
            // command.
            int val = CalcAntiRegistry(ini, effIndex, defIndex);
            int rnd = DataSetDef.Rand1000();
            bool retf = ((rnd >= val) ? false : true);

            Debug.Log("val = " + val + "    rnd = " + rnd + "    retf = " + retf);

            return retf;
        }

        // ドロップアイテム判定
        public void CheckDropItem(DataSet.PartyData pdatk, DataSet.PartyData pddef)
        {
            // CalcDropRate runs first with both parties; the drop lists below are then read from
            // the attacker's command work.
            CalcDropRate(pdatk, pddef);

            List<DropDataSet> dds = pdatk.work.com.dropData;
            List<int> frm = pdatk.work.com.dropFrame;
            List<int> vals = pdatk.work.com.dropRate;
            // The result list is replaced on every call, so drops from an earlier check do not
            // carry over.
            List<DropItem> dejlst = pdatk.work.com.drop = new List<DropItem>();

            for (int i = 0; i < vals.Count; ++i) {
                // Each rate is rolled on its own and passes when the roll is at most the rate (<=
                // here, where the other checks use a strict <).
                if (DataSetDef.Rand1000() <= vals[i]) {
                    // Rates come two per drop data entry: index i maps to entry i / 2 and slot i %
                    // 2, so i = 5 reads dds[2].drops[1].
                    int _i = i / 2;
                    int _j = i % 2;
                    Debug.Log("ドロップアイテムは " + dds[_i].drops[_j].id + "(" + dds[_i].drops[_j].name + ")");

                    // ドロップアイテムチェック
                    if (CheckGetDropItem(dds[_i].drops[_j]) == false) {
                        continue;
                    }

                    // Items with the same id are merged by adding their number, so two passing
                    // slots for one id give one entry with the summed count.
                    var  djm = dejlst.Find((a) => { return (a.id == dds[_i].drops[_j].id); });
                    if (djm != null) {
                        djm.number += dds[_i].drops[_j].number;
                    }
                    else {
                        dejlst.Add(new DropItem(dds[_i].drops[_j]));
                    }
                }
            }
        }

        // ドロップアイテムチェック（true = ゲット出来る）
        private bool CheckGetDropItem(DropItem dropItem)
        {
            Debug.Log("CheckGetDropItem()    UserDataSet.Save.gameData.weakening = " + UserDataSet.Save.gameData.weakening);

            // Defaults to obtainable; only an id starting with "g" whose unit data is found can
            // change that.
            bool retf = true;

            // 一応get君もチェックすることにしたので、その場合はここで止める
            if (dropItem.id.Substring(0, 1) == "g") {
                Debug.Log("ドロップはクレスト  " + dropItem.id);

                // チェック対象をクレストしかドロップさせないことにすれば、check版enemyTable出力時にチェック可に出来る
                UnitData u = _user.unitData.GetSoushinDic(dropItem.id);

                // If no unit data is found, or its mother value is below the key threshold, the
                // drop stays obtainable.
                if (u != null) {
                    Debug.Log("u.unitDatas.mother = " + u.unitDatas.mother);

                    // キーチェック有りのクレスト
                    if (u.unitDatas.mother >= DataSetDef.VAL_UNITDATASET_MOTHER_KEY01) {
                        Debug.Log("キーチェックあり");

                        // このフラグを対処に変更することで全キーアイテムをループ出来る
                        retf = false;

                        // 設定ファイルから必要なキーアイテムID群を取得
                        List<ExtraConstants.IdValue> klst = ExtraConstants.dropKeyItem.FindAll((a) => {return (a.val == u.unitDatas.mother); } );

                        // Every key item listed for this mother value must pass. Each one must
                        // exist and either have the weakening flag on or be open with a number
                        // above 0. The loop stops with false at the first failure. If no key item
                        // is listed, retf keeps the false set above and the crest is refused.
                        if (CoreExtensions.IsNull(klst) == false) {
                            foreach (ExtraConstants.IdValue ki in klst) {
                                // check版ならここでチェック
                                DataSet.ItemData item = _user.itemData.GetItem(ki.id);
                                Debug.Log("キーアイテム  " + ki.id + (CoreExtensions.IsNull(item) ? "    item = null" : ("    it.open = " + item.open + "    it.number = " + item.number)));
                                if (CoreExtensions.IsNull(item) == false && (UserDataSet.Save.gameData.weakening == true || (item.open == true && item.number > 0)))
                                {
                                    Debug.Log("キーアイテム  " + ki.id + "  を  " + item.number + "  個所持");
                                    retf = true;
                                }
                                else {
                                    Debug.Log("キーアイテム  " + ki.id + "  を所持していないのでゲットできません");
                                    retf = false;
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // キーチェックなしのクレストは無条件でゲットできる
                    }
                }
            }

            return retf;
        }


        // 実行後に発動したアクティブスキル一覧初期化
        private void InitRunActiveSkill()
        {
            // Swaps in a new empty list; SetRunActiveSkillRecast later walks whatever was
            // collected into it.
            runActiveSkill = new List<RunActiveSkill>();   // 実行後に発動したアクティブスキル一覧
        }

        // 実行後に発動したアクティブスキル一覧再使用時間設定
        public void SetRunActiveSkillRecast()
        {
            Debug.Log("SetRunActiveSkillRecast()");
            Debug.Log((runActiveSkill.Count <= 0) ? ("runActiveSkill.Count = 0") : ("runActiveSkill = " + string.Join(", ", runActiveSkill.Select((value, index) => string.Format("[{0}]{1}({2} recast({3}))", index, value.asd.datas.id, value.asd.datas.name, value.asd.recast)).ToArray())));
            for (int i = 0; i < runActiveSkill.Count; i++) {
                Debug.Log(runActiveSkill[i].asd.datas.name + "    recast = " + runActiveSkill[i].asd.recast + "    処理前");
                // SetRecast is called once per collected skill and the list is not emptied here,
                // so a second call applies SetRecast again unless InitRunActiveSkill runs in
                // between.
                runActiveSkill[i].asd.SetRecast();
                Debug.Log(runActiveSkill[i].asd.datas.name +  "    recast = " + runActiveSkill[i].asd.recast + "    SetRecast()後");
            }
            Debug.Log("SetRunActiveSkillRecast()実行後");
            Debug.Log((runActiveSkill.Count <= 0) ? ("runActiveSkill.Count = 0") : ("runActiveSkill = " + string.Join(", ", runActiveSkill.Select((value, index) => string.Format("[{0}]{1}({2} recast({3}))", index, value.asd.datas.id, value.asd.datas.name, value.asd.recast)).ToArray())));
        }

        // 簡易リスト内Id存在チェック
        private bool CheckIdinList(List<string> strlst, string chkId, int startWithCount)
        {
            bool retf = false;

            // Returns false for a null or empty list or an empty chkId.
            if (strlst != null && strlst.Count > 0 && chkId.IsEmpty() == false) {
                // 空文字は除く
                string[] vs = strlst.Where(a => { return !a.IsEmpty(); } ).ToArray();

                // Entries whose length equals startWithCount act as prefixes of chkId, and any
                // other entry matches when it starts with chkId. With startWithCount 2, "SE"
                // matches "SE005", while "SA001" matches chkId "SA001" but not "SA0012".
                if (vs.Where(a => { return (a.Length != startWithCount ? a.StartsWith(chkId) : chkId.StartsWith(a)); } ).ToArray().Length > 0) {
                    retf = true;
                }
            }

            return retf;
        }

        // とのはずし／かんちょうチェック値取得
        private int CheckBTLCheckYM(string skillId)
        {
            // The result is a sum: 2 when skillId falls under the first list, plus 1 when it falls
            // under the second.
            int retval = 0;
            int startWithCount = 2;

            Debug.Log("CheckBTLCheckYM()    skillId = " + skillId);

            // とのはずし判定

            //除外したIDを登録
            List<string> delSkillId = new List<string>() {
                "SE",
            };

            //除外ID
            if (CheckIdinList(delSkillId, skillId, startWithCount)) {
                retval += 2;
            }

            // "SE" is in both lists, so an SE id returns 3; "SA009" returns 1, and an id matching
            // neither list returns 0.
            List<string> anotherDelSkillId = new List<string>() {
                "SA001",
                "SA009",
                "SA010",
                "SA011",
                "SA012",
                "SC019",
                "SC020",
                "SC021",
                "SC031",
                "SE",

                "AC009",
                "AC010",
                "AC011",
                "AC012",

                "AB004",
                "AB005",
                "AB006",

                "AC028",
            };
            if (CheckIdinList(anotherDelSkillId, skillId, startWithCount)) {
                // かんちょう判定
                retval += 1;
            }

            Debug.Log("ret = " + retval);

            return retval;
        }

        // 引用代込みのとのはずし／かんちょう回数や対象の情報を入れる
        private void BTLCheckYM(DataSet.BattleSkillWork.BTLCommand com, int effectIndex, int mod, ref List<int> parIndex, ref List<int> divIndex)
        {
            // The first target alone decides whether targets are parties or divisions, and that
            // choice is applied to every target of this effect.
            bool isParty = (com.defDataList[effectIndex].defData[0].tarParty != null);

            for (int i = 0; i < com.defDataList[effectIndex].defData.Count; i++) {
                bool flgCheck = false;
                int chkIndex = 0;

                // 含まれていなければチェック開始
                if (isParty == true) {
                    // Offsets keep the two sides apart in the shared lists: a party with
                    // EnemyPartyData gets index + 1000, and a non-player division gets index +
                    // 10000, so enemy division 3 becomes 10003.
                    chkIndex = (com.defDataList[effectIndex].defData[i].tarParty.EnemyPartyData == null ? com.defDataList[effectIndex].defData[i].tarParty.index : com.defDataList[effectIndex].defData[i].tarParty.index +1000);
                    // parIndex and divIndex carry over between calls by the caller, so a target
                    // already recorded by an earlier effect gets flgCheck false.
                    flgCheck = ((parIndex.Contains(chkIndex)) ? false : true);
                }
                else {
                    chkIndex = ((com.defDataList[effectIndex].defData[i].def.PLAYER == false) ? (com.defDataList[effectIndex].defData[i].def.index + 10000) : com.defDataList[effectIndex].defData[i].def.index);
                    flgCheck = ((divIndex.Contains(chkIndex)) ? false : true);
                }

                // とのはずし／かんちょうチェック実行
                FunctionDataSet.Instance.battleCalcF.CheckYobou(com.pdatk, com.atk, com.skills.skills, effectIndex, i, !isParty ? null : com.defDataList[effectIndex].defData[i].tarParty, !isParty ? com.defDataList[effectIndex].defData[i].def : null, mod, flgCheck);
                // CheckYobou has just run for every target, with flgCheck marking a first check;
                // its RUNNegateSkill result is copied into damageYM.
                com.defDataList[effectIndex].defData[i].damageYM = (!isParty ? com.defDataList[effectIndex].defData[i].RUNNegateSkill : com.defDataList[effectIndex].defData[i].RUNNegateSkill);

                // The key is recorded after the check, so a repeat of the same target later in
                // this effect also gets flgCheck false.
                if (flgCheck == true) {
                    if (isParty == true) {
                        parIndex.Add(chkIndex);
                    }
                    else {
                        divIndex.Add(chkIndex);
                    }
                }
                    Debug.Log("BTLCheckYM()");
                    Debug.Log("RUNNegateSkill  CheckRun  " + string.Join(", ", com.defDataList[effectIndex].defData[i].negateSkill.Select((value, index) => string.Format("[{0}]{1}", index, value.CheckRun)).ToArray()));
                    Debug.Log("RUNNegateSkill  flgEnable  " + string.Join(", ", com.defDataList[effectIndex].defData[i].negateSkill.Select((value, index) => string.Format("[{0}]{1}", index, value.flgEnable)).ToArray()));
            }
        }

        // divの無効力情報初期化
        public void BTLNegateInit(params DataSet.PartyData[] pdlst)
        {
        }

        // SC023/024を持っているならば、対象を人形（対象のdefがpdatkに含まれているならば、そのdivをdef2に設定）に変更する
        private int CheckProcSC023024(BTLInitiative ini)
        {
            // Redirection needs an SA001 effect with scope 0; def2 on the first attacking unit is
            // cleared beforehand so a target from an earlier initiative does not stay set.
            List<string> chkSkillId = new List<string>() {"SA001", };
            var effIndex = ini.asd.datas.effect.FindIndex((a) => {return chkSkillId.Contains(a.id);} );
            List<DataSet.DivisionData> deflst = new List<DataSet.DivisionData>();
            List<DataSet.PartyData> pdlst = new List<DataSet.PartyData>();
            int chkYM = 0;

            // 初期化
            ini.atk.units[0].work.com.def2 = null;

            // SA001持ってている場合は対象変更チェック
            if (effIndex > DataSetDef.NONINDEX && ini.asd.datas.effect[effIndex].scope == 0) {
                // When GetTarget returns true, def2 becomes the first division it found.
                if (FunctionDataSet.Instance.battleCalcF.GetTarget(ini.atk, ini.atk.units[0].work.com.pdatk, ini.atkdef, ini.def, ini.atk.units[0].work.com.pddef, ini.asd, effIndex, true, ref deflst, ref pdlst, ref chkYM) == true) {
                    ini.atk.units[0].work.com.def2 = deflst[0];
                }
            }

            // chkYM stays 0 unless GetTarget ran and set it.
            return chkYM;
        }

        // AC008持ち情報取得
        private void CheckProcAC008(BTLInitiative ini)
        {
            List<string> chkSA001 = new List<string>() {"SA001", };
            var effIndex = ini.asd.datas.effect.FindIndex((a) => {return chkSA001.Contains(a.id);} );
            Debug.Log("CheckProcAC008()    SA001のセット位置 = " + effIndex);
            List<DataSet.DivisionData> deflst = new List<DataSet.DivisionData>();
            List<DataSet.PartyData> pdlst = new List<DataSet.PartyData>();
            int chkYM = 0;
            // Only the first CalcAC008 value is read; nothing happens unless it is above 0 and the
            // skill has an SA001 effect.
            int ac008Val = ini.atk.units[0].work.CalcAC008[0];
            Debug.Log("ac008Val = " + ac008Val);

            // AC008判定実行
            if (ac008Val > 0 && effIndex > DataSetDef.NONINDEX) {
                // Aims at def2 when CheckProcSC023024 has set it, so that method must run first
                // for the redirection to count; the GetTarget result and chkYM are not used here.
                FunctionDataSet.Instance.battleCalcF.GetTarget(ini.atk, ini.atk.units[0].work.com.pdatk, ini.atkdef, ((ini.atk.units[0].work.com.def2 == null) ? ini.def : ini.atk.units[0].work.com.def2), ini.atk.units[0].work.com.pddef, ini.asd, effIndex, true, ref deflst, ref pdlst, ref chkYM);
                List<SkillConfig.SkillsControl> sclst = new List<SkillConfig.SkillsControl>();
                Debug.Log("deflst.Count = " + deflst.Count);
                Debug.Log("pdlst.Count = " + pdlst.Count);
                // Party skill controls take priority. Skill controls from each division's first
                // unit are used only when no party was found. If neither list has entries, sclst
                // is empty and ProcSA008 still runs.
                if (pdlst != null && pdlst.Count > 0) {
                    for (int i = 0; i < pdlst.Count; ++i) {
                        sclst.Add(pdlst[i].skills.skills);
                    }
                }
                else if (deflst != null && deflst.Count > 0) {
                    for (int i = 0; i < deflst.Count; ++i) {
                        sclst.Add(deflst[i].units[0].skills.skills);
                    }
                }
                _funcDS.skillsControlF.ProcSA008(ini.atk.units[0], sclst, ac008Val);
            }
        }
    }
}
