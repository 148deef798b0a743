/*
 * Keeps one collection's list of SkillBase entries and provides ways to add, merge, query, count
 * down, save and remove them. Adding goes through AddSkill, which overwrites power, value, index,
 * dominion and count from positional arguments. The AddSkillComp, AddSkillCompCountLow,
 * AddSkillTotal and AddSkillTotal2 variants first read same-id entries with GetSkill, then remove
 * them with Del and call AddSkill. Removal methods call each matched entry's own Del before taking
 * it out of the list. SkillIntegrate merges duplicate ids into SkillBaseWork copies, and
 * BattleSkillExecCalc sorts a collection by hierarchy and gathers the log lines from each entry's
 * execCalac.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

using DataSet;
using ConstParam;
using AssemblyCSharp;
using TacticsGameDef;

namespace SkillConfig
{
	/// <summary>
	/// With DataContract, only members marked DataMember take part in data-contract serialization,
	/// so the skill list is the serialized state and SkillCount is explicitly left out.
	/// </summary>
	[DataContractAttribute]
    public class SkillsControl : DataSetBase
    {
        // スキル情報
        [DataMemberAttribute]
        public List<SkillBase> skill;

        /**
         * コンストラクタ
         */
        public SkillsControl () : base ()
        {
            // Starts empty so Count, indexing and the Find calls work on a fresh instance.
            this.skill = new List<SkillBase> ();
        }
        public SkillsControl (SkillsControl dat) : this ()
        {
            // Chains to the parameterless constructor first so base setup runs, then takes its
            // list from dat through Set.
            this.Set (dat);
        }
        public void Set (SkillsControl dat)
        {
            // Replaces the whole list; entries held before are dropped without their Del being
            // called, unlike the Del methods below.
            this.skill = DataSetDef.ListClassCopy (dat.skill);
        }

        public void DelSkillsStrDic (int idx)
        {
            // A missing key is a no-op, so this can be called for any unit index.
            if (UserDataSet.skillsStrDic.ContainsKey (idx) == true) {
                UserDataSet.skillsStrDic.Remove (idx);
            }
        }

        public void NewSkillsStrDic (int idx)
        {
            // Deleting first means Add never throws on a duplicate key; the result is always a
            // fresh empty list at idx, discarding strings stored there before.
            this.DelSkillsStrDic (idx);
            UserDataSet.skillsStrDic.Add (idx, new List<string> ());
        }

        /**
         * スキル個数取得
         */
        [IgnoreDataMemberAttribute]
        public int SkillCount { get {
                return this.skill.Count;
            } }

        /**
         * 保存用データを返す
         */
        public List<SkillSaveData> GetSkillBase ()
        {
            // Builds one SkillSaveData per skill, in list order, so position i of the result
            // matches skill[i] and can be handed back to LoadSet(i, ...).
            var temp = new List<SkillSaveData> ();
            // Only the first skill's unitFrom.index is used to reset the shared skillsStrDic
            // entry; with no skills the dictionary is left untouched.
            if (skill.Count > 0) {
                this.NewSkillsStrDic (skill [0].unitFrom.index);
            }
            for (int i = 0; i < this.skill.Count; i++) {
                temp.Add (new SkillSaveData ());
                temp [temp.Count - 1].SetDataObject (this.skill [i]);
            }
            return temp;
        }

        /**
         * スキルのタイプを返す
         */
        public List<string> GetSkillType ()
        {
            // The names come back in list order, one per skill, so they line up with the list
            // returned by GetSkillBase.
            var temp = new List<string> ();
            for (int i = 0; i < this.skill.Count; i++) {
                temp.Add (this.skill [i].GetTypeName ());
            }
            return temp;
        }
        /**
         * スキルのタイプを返す(単体)
         */
        public string GetSkillType (int idx)
        {
            return this.skill [idx].GetTypeName ();
        }

        /// <summary>
        /// idx must be a valid position, and the entry there must already exist, for example
        /// restored in the same order that GetSkillBase wrote.
        /// </summary>
        public void LoadSet (int idx, SkillSaveData dat)
        {
            this.skill [idx].LoadSet (dat);
        }

        /// <summary>
        /// Positional args are power, value, index, dominion, count; any argument of -1 or lower
        /// keeps the field dat already has. The same object is stored, not a copy, so later changes
        /// to the returned dat also change the stored entry. A null dat adds nothing and returns
        /// null.
        /// </summary>
        public SkillBase AddSkill (SkillBase dat, params int[] args)
        {
            if (dat != null) {
                if (args != null) {
                    // Example: AddSkill(s, 30, -1, 2) takes case 3, sets power to 30, keeps
                    // s.value, sets index to 2 and adds s.
                    switch (args.Length) {
                    case 1:
                        dat.power = (args [0] <= -1 ? dat.power : args [0]);
                        this.skill.Add (dat);
                        break;
                    case 2:
                        dat.power = (args [0] <= -1 ? dat.power : args [0]);
                        dat.value = (args [1] <= -1 ? dat.value : args [1]);
                        this.skill.Add (dat);
                        break;
                    case 3:
                        dat.power = (args [0] <= -1 ? dat.power : args [0]);
                        dat.value = (args [1] <= -1 ? dat.value : args [1]);
                        dat.index = (args [2] <= -1 ? dat.index : args [2]);
                        this.skill.Add (dat);
                        break;
                    case 4:
                        dat.power = (args [0] <= -1 ? dat.power : args [0]);
                        dat.value = (args [1] <= -1 ? dat.value : args [1]);
                        dat.index = (args [2] <= -1 ? dat.index : args [2]);
                        dat.dominion = (args [3] < 0 ? dat.dominion : args [3]);
                        this.skill.Add (dat);
                        break;
                    case 5:
						dat.power = (args [0] <= -1 ? dat.power : args [0]);
						dat.value = (args [1] <= -1 ? dat.value : args [1]);
						dat.index = (args [2] <= -1 ? dat.index : args [2]);
						dat.dominion = (args [3] < 0 ? dat.dominion : args [3]);
						dat.count = (args [4] <= -1 ? dat.count : args [4]);
						this.skill.Add (dat);
						break;
                    // Any other length, including zero or more than five arguments, adds dat with
                    // no field changed.
                    default:
                        this.skill.Add (dat);
                        break;
                    }
                } else {
                    this.skill.Add (dat);
                }
            }
            return dat;
        }

        /// <summary>
        /// Replaces all entries with dat's id only when dat beats each of them: a higher power, or
        /// equal power with a larger count. flgChange reports whether the replacement happened and
        /// is left as passed when dat is null.
        /// </summary>
        public SkillBase AddSkillComp (SkillBase dat, ref bool flgChange, params int[] args)
        {
            if (dat != null) {
                var temp = this.GetSkill (dat.id);
                var flgAdd = true;
                if (temp != null && temp.Count > 0) {
                    // pow and cnt use args[0] and args[4] when present and not negative, otherwise
                    // dat's own fields, matching how AddSkill will apply them.
                    var pow = (args.Length <= 0 || args [0] <= -1 ? dat.power : args [0]);
                    var cnt = (args.Length <= 4 || args [4] <= -1 ? dat.count : args [4]);
                    for (var i = 0; i < temp.Count; i++) {
                        // Example: existing power 20, count 3; a new power 20 with count 3 is
                        // blocked, count 4 replaces it, and power 21 replaces it whatever the
                        // count.
                        if (temp [i].power > pow || (temp [i].power == pow && temp [i].count >= cnt)) {
                            flgAdd = false;
                            flgChange = false;
                            break;
                        }
                    }
                }
                if (flgAdd == true) {
                    this.Del (dat.id);
                    this.AddSkill (dat, args);
                    flgChange = true;
                }
            }
            return dat;
        }

        /// <summary>
        /// Replaces all entries with dat's id only when the new count is strictly lower than every
        /// existing count; example: existing count 5, a new count of 3 replaces it, a new count of
        /// 5 is blocked.
        /// </summary>
        public SkillBase AddSkillCompCountLow (SkillBase dat, ref bool flgChange, int count)
        {
            if (dat != null) {
                var temp = this.GetSkill (dat.id);
                var flgAdd = true;
                if (temp != null && temp.Count > 0) {
                    var cnt = (count <= -1 ? dat.count : count);
                    for (var i = 0; i < temp.Count; i++) {
                        if (temp [i].count <= cnt) {
                            flgAdd = false;
                            flgChange = false;
                            break;
                        }
                    }
                }
                if (flgAdd == true) {
                    this.Del (dat.id);
                    // The four leading -1 values leave power, value, index and dominion as dat has
                    // them, so only the count (fifth argument) is applied.
                    this.AddSkill (dat, -1, -1, -1, -1, count);
                    flgChange = true;
                }
            }
            return dat;
        }

        /// <summary>
        /// Adds the positive power and value of every existing same-id entry onto the new ones,
        /// then replaces those entries with dat. Example: new power 10, existing powers 5 and -3,
        /// giving a stored power of 15. If a sum ends at -1 or lower, AddSkill keeps dat's own
        /// field instead.
        /// </summary>
        public SkillBase AddSkillTotal (SkillBase dat, params int[] args)
        {
            if (dat != null) {
                var temp = this.GetSkill (dat.id);
                var pow = (args.Length <= 0 || args [0] <= -1 ? dat.power : args [0]);
                var val = (args.Length <= 1 || args [1] <= -1 ? dat.value : args [1]);
                // GetSkill returns the result of FindAll, so temp is a list even when no entry
                // matches, and the loop simply does not run.
                for (var i = 0; i < temp.Count; i++) {
                    pow = (temp [i].power <= 0 ? pow : pow + temp [i].power);
                    val = (temp [i].value <= 0 ? val : val + temp [i].value);
                }
                this.Del (dat.id);
                this.AddSkill (dat, pow, val);
            }
            return dat;
        }

        /// <summary>
        /// Keyed by sid rather than dat.id. The stored entry is the object from
        /// userData.skillList.getClassFindId(sid), set up with dat's fields; dat itself is not
        /// added and is what gets returned.
        /// </summary>
        public SkillBase AddSkillTotal2 (string sid, SkillBase dat, params int[] args)
        {
            if (dat != null) {
                var temp = this.GetSkill (sid);
                var skill = userData.skillList.getClassFindId (sid);
                skill.setBase (dat.divFrom, dat.divTo, dat.unitFrom, dat.unitTo, dat.count, dat.power, dat.value, dat.scope);
                var pow = (args.Length <= 0 || args [0] <= -1 ? dat.power : args [0]);
                var val = (args.Length <= 1 || args [1] <= -1 ? dat.value : args [1]);
                // Count is not summed: the largest of dat.count and the existing counts wins.
                // Example: dat power 10, count 2 with an existing power 4, count 5 gives power 14,
                // count 5.
                var cnt = dat.count;
				if (temp != null) {
					for (var i = 0; i < temp.Count; i++) {
						pow = (temp [i].power <= 0 ? pow : pow + temp [i].power);
						val = (temp [i].value <= 0 ? val : val + temp [i].value);
						cnt = (cnt >= temp [i].count ? cnt : temp [i].count);
					}
				}
				skill.power = pow;
                skill.value = val;
                skill.count = cnt;
                this.Del (sid);
                // No args, so AddSkill takes its default branch and stores skill with the totals
                // just assigned.
                this.AddSkill (skill);
            }
            return dat;
        }


        public void RefreshCount ()
        {
            for (int i = 0; i < skill.Count; i++) {

                // 計算について
                if (skill [i].count >= SkillBase.CHECKCOUNT) {
                    skill [i].count = SkillBase.MAXCOUNT;
                }
            }
        }

        /**
     * スキル持続時間デクリメント
     */
        public int Dec (int idx, UnitData ud = null)
        {
            Debug.Log ("skill[" + idx + "].id = " + this.skill [idx].id + "    ud = " + (ud == null ? "null" : ud.id));
            // For ids containing "AB" with a unit given, the count drops only when
            // CheckFlgCountDec(ud.index) is false, and SetFlgCountDec(ud.index) is called right
            // after the decrement; the current count is returned either way.
            if (this.skill [idx].id.Contains ("AB") && ud != null) {
                Debug.Log ("skill[idx].countIndex = " + this.skill [idx].countIndex);
                this.skill [idx].countIndex = ud.index;
                Debug.Log ("skill[idx].countIndex = " + this.skill [idx].countIndex);
                if (this.skill [idx].CheckFlgCountDec (ud.index) == false) {
                    this.skill [idx].count -= 1;
                    this.skill [idx].SetFlgCountDec (ud.index);
                }
                return this.skill [idx].count;
            } else {
                // Every other entry loses one per call with no lower bound; example: count 1
                // returns 0, and a further call returns -1.
                return this.skill [idx].count -= 1;
            }
        }
        // スキル持続時間取得
        public int GetCount (int idx)
        {
            return this.skill [idx].count;
        }


        // スキルを削除
        public bool Del (int idx)
        {
            var flg = false;

            // Only the upper bound is checked here; the entry's own Del runs before it leaves the
            // list, as in each removal method below.
            if (this.skill != null && idx < this.skill.Count) {
                this.skill [idx].Del ();
                this.skill.RemoveAt (idx);
                flg = true;
            }
            return flg;
        }
        // スキルを削除
        public bool Del (string id)
        {
            var flg = false;

            if (this.skill != null) {
                // Matches are gathered first so each can have its Del called, then the same
                // predicate removes them; false means nothing matched.
                var check = this.skill.FindAll (a => a.id == id);
                if (check != null && check.Count > 0) {
                    for (var i = 0; i < check.Count; i++) {
                        check [i].Del ();
                    }
                    this.skill.RemoveAll (a => a.id == id);
                    flg = true;
                }
            }
            return flg;
        }
        // スキルを削除
        public bool Del (params string[] id)
        {
            var flg = false;

            if (this.skill != null) {
                // Matches any id in the array. A call with a single string resolves to Del(string)
                // above, not to this overload.
                var check = this.skill.FindAll (a => id.Contains (a.id));
                if (check != null && check.Count > 0) {
                    for (var i = 0; i < check.Count; i++) {
                        check [i].Del ();
                    }
                    this.skill.RemoveAll (a => id.Contains (a.id));
                    flg = true;
                }
            }
            return flg;
        }

        /**
     * スキル削除(一致するもの) ドミニオンフラグも確認
     */
        public bool Del (string id, int dom)
        {
            var flg = false;

            if (this.skill != null) {
                // Both id and dominion must match exactly.
                var check = this.skill.FindAll (a => a.id == id && a.dominion == dom);
                if (check != null && check.Count > 0) {
                    for (var i = 0; i < check.Count; i++) {
                        check [i].Del ();
                    }
                    this.skill.RemoveAll (a => a.id == id && a.dominion == dom);
                    flg = true;
                }
            }
            return flg;
        }

        public bool Del (int unitIdx, int divIdx)
        {
            var flg = false;

            if (this.skill != null) {
                // A divIdx of -1 or lower means any division; otherwise divFrom must be non-null
                // and have that index. The index field is compared with unitIdx.
                var check = (divIdx <= -1 ? this.skill.FindAll (a => a.index == unitIdx) : this.skill.FindAll (a => a.index == unitIdx && a.divFrom != null && a.divFrom.index == divIdx));
                if (check != null && check.Count > 0) {
                    for (var i = 0; i < check.Count; i++) {
                        check [i].Del ();
                    }
                    if (divIdx > -1) {
                        this.skill.RemoveAll (a => a.index == unitIdx && a.divFrom != null && a.divFrom.index == divIdx);
                    } else {
                        this.skill.RemoveAll (a => a.index == unitIdx);
                    }
                    flg = true;
                }
            }
            return flg;
        }

        public bool Del (string id, int unitIdx, int dom)
        {
            var flg = false;

            if (this.skill != null) {
                // dom -1 is a wildcard for dominion; a dom below -1 makes the condition false, so
                // nothing is removed. index must always equal unitIdx.
                var check = this.skill.FindAll (a => a.id == id && ((dom == -1 || dom > -1 && a.dominion == dom) && a.index == unitIdx));
                if (check != null && check.Count > 0) {
                    for (var i = 0; i < check.Count; i++) {
                        check [i].Del ();
                    }
                    this.skill.RemoveAll (a => a.id == id && ((dom == -1 || dom > -1 && a.dominion == dom) && a.index == unitIdx));
                    flg = true;
                }
            }
            return flg;
        }

        /**
     * スキル削除 ドミニオン指定あり
     */
        public bool Del2 (int idx, int dom)
        {
            var flg = false;

            if (this.skill != null) {
                // Both index and dominion must match exactly.
                var check = this.skill.FindAll (a => a.index == idx && a.dominion == dom);
                if (check != null && check.Count > 0) {
                    for (var i = 0; i < check.Count; i++) {
                        check [i].Del ();
                    }
                    this.skill.RemoveAll (a => a.index == idx && a.dominion == dom);
                    flg = true;
                }
            }
            return flg;
        }
        /**
     * スキル削除 idxに紐づくスキルをすべて削除
     */
        public bool Del3 (int idx)
        {
            var flg = false;

            if (this.skill != null) {
                // Same effect as Del(idx, -1): every entry whose index equals idx.
                var check = this.skill.FindAll (a => a.index == idx);
                if (check != null && check.Count > 0) {
                    for (var i = 0; i < check.Count; i++) {
                        check [i].Del ();
                    }
                    this.skill.RemoveAll (a => a.index == idx);
                    flg = true;
                }
            }
            return flg;
        }

        /**
     * スキル全削除(最大アクションが有効になっていないもの)
     */
        public void DelNoExecActive ()
        {
            if (this.skill != null) {
                if (this.skill != null && this.skill.Count > 0) {
                    // Entries whose execActive is false are removed, whatever their id; nothing
                    // reports whether anything was removed.
                    var check = this.skill.FindAll (a => a.execActive == false);
                    if (check != null && check.Count > 0) {
                        for (var i = 0; i < check.Count; i++) {
                            check [i].Del ();
                        }
                        this.skill.RemoveAll (a => a.execActive == false);
                    }
                }
            }
        }

        /**  スキル削除(パワーが最大のもの以外)  **/
        public void DelMin ()
        {
            if (this.skill != null) {

                // Keeps a single entry with the highest power across all ids, the earliest one on
                // ties, and removes the rest without calling their Del. Example: powers [3, 7, 7,
                // 2] go to [7, 7, 2], then [7, 2], then [7], leaving the first 7.
                if (this.skill != null && this.skill.Count > 1) {
                    var p = this.skill [0].power;
                    while (this.skill.Count > 1) {
                        if (this.skill [1].power > p) {
                            p = this.skill [1].power;
                            this.skill.RemoveAt (0);
                        } else {
                            this.skill.RemoveAt (1);
                        }

                    }
                }
            }
        }

        /**  スキル削除(指定したスキルでパワーが以下のもの)  **/
        public bool DelPower (string id, int pow)
        {
            var flg = false;

            if (this.skill != null) {
                // !(a.power > pow) means power <= pow, so an entry whose power equals pow is
                // removed too.
                var check = this.skill.FindAll (a => a.id == id && !(a.power > pow));
                if (check != null && check.Count > 0) {
                    for (var i = 0; i < check.Count; i++) {
                        check [i].Del ();
                    }
                    this.skill.RemoveAll (a => a.id == id && !(a.power > pow));
                    flg = true;
                }
            }
            return flg;
        }


        /**  スキルリストをソートする  **/
        public void Sort ()
        {
            // Ascending hierarchy order. List.Sort is not stable, so entries with equal hierarchy
            // may change places.
            this.skill.Sort (delegate(SkillBase a, SkillBase b) {
                return (int)a.hierarchy - (int)b.hierarchy;
            });
        }


        public void Integrate ()
        {
            // The list is replaced by merged SkillBaseWork copies; the old entries do not get
            // their Del called.
            this.skill = this.SkillIntegrate ().skill;
        }
        public SkillsControl SkillIntegrate ()
        {
            SkillsControl temp = new SkillsControl ();
            SkillBase twork;
            for (int ii = 0; ii < this.skill.Count; ii++) {
                // The first entry of each id is copied into a SkillBaseWork and becomes the merge
                // target; only power is merged afterwards, while the other fields come from that
                // first entry.
                twork = temp.skill.Find (a => a.id == this.skill [ii].id);
                if (twork == null) {
                    temp.skill.Add (new SkillBaseWork (this.skill [ii]));
                } else {
                    // A later duplicate in Item or ItemSkill mode adds nothing to the target.
                    if (this.skill [ii].mode != SkillBase.SkillMode.Item && this.skill [ii].mode != SkillBase.SkillMode.ItemSkill) {
                        if (this.skill [ii].type == SkillBase.SkillType.Passive0 || this.skill [ii].type == SkillBase.SkillType.Passive1 ||
                            this.skill [ii].type == SkillBase.SkillType.Passive2 || this.skill [ii].type == SkillBase.SkillType.Passive3 ||
                            this.skill [ii].type == SkillBase.SkillType.Passive4 || this.skill [ii].type == SkillBase.SkillType.Passive5 ||
                            this.skill [ii].type == SkillBase.SkillType.Passive6 || this.skill [ii].type == SkillBase.SkillType.Passive7 ||
                            this.skill [ii].type == SkillBase.SkillType.Passive8 || this.skill [ii].type == SkillBase.SkillType.Passive9
                        ) {
                            // Passive types add up, so passive powers 3 and 4 give 7.
                            twork.power += this.skill [ii].power;
                        } else {
                            // Other types keep the power with the larger magnitude, so -8 then 5
                            // stays -8, and a tie keeps the earlier value.
                            if (Math.Abs (twork.power) < Math.Abs (this.skill [ii].power)) {
                                twork.power = this.skill [ii].power;
                            }
                        }
                    }
                }
            }
            // The merged list is sorted by hierarchy like any other collection.
            temp.Sort ();
            return temp;
        }
        public List<SkillBase> GetSkill (string id)
        {
            // FindAll never returns null here; with no match the list is empty.
            return this.skill.FindAll (a => a.id == id);
        }
        public List<SkillBase> GetSkill (List<string> id)
        {
            // Keeps each entry for which its id's NTCheckStr result against the given list is not
            // an empty string.
            return this.skill.FindAll (a => a.id.NTCheckStr (id) != string.Empty);
        }

        public List<int> GetAilment ()
        {
            var checkAilments = new List<int> ();

            return checkAilments;
        }
        public List<string> GetAilmentID ()
        {
            var checkAilments = new List<string> ();

            return checkAilments;
        }

        public void ChangeSkillType (SkillBase.SkillTiming checkTiming)
        {
        }


        public List<string> BattleSkillExecCalc (SkillsControl sc, DivisionData fromDiv, List<DivisionData> toDiv, UnitData fromUnit, List<UnitData> toUnit)
        {
            var editLog = new List<string> ();
            Debug.Log ("BattleSkillExecCalc()");
            // A null or empty sc gives an empty log. sc is sorted in place, so the caller's
            // collection keeps the hierarchy order afterwards.
            if (sc != null && sc.skill.Count > 0) {
                sc.Sort ();
                for (var j = 0; j < sc.skill.Count; j++) {
                    sc.skill [j].setBase (fromDiv, toDiv, fromUnit, toUnit, -1);
                    // Logs are gathered in hierarchy order. A null result, as SkillBaseWork
                    // entries return, adds nothing.
                    var tlog = sc.skill [j].execCalac ();
                    Debug.Log ("execCalac()    " + sc.skill [j].id + "（" + sc.skill [j].name + "）");
                    if (tlog != null && tlog.Count > 0) {
                        editLog.AddRange (tlog);
                    }
                }
            }
            return editLog;
        }

        // 発動元・対象のユニットだけを指定して実行する（null の指定は各スキルの設定のまま）
        public List<string> BattleSkillExecCalc (SkillsControl sc, UnitData ud = null, List<UnitData> uds = null)
        {
            return this.BattleSkillExecCalc (sc, null, null, ud, uds);
        }

        // ------------------------------------------------------------------------------ //

        /**
         * 同じ ID のスキルデータを全て取得する
         */
        public List<SkillBase> GetSkillId (params string[] ids)
        {
            // Membership test against the ids array; the result is a new list in skill-list order.
            return this.skill.FindAll (a => ids.Contains (a.id));
        }
        /**
         * 同じ ID のスキルデータを全て取得する
         */
        public List<SkillBase> GetSkillIdActive (params string[] ids)
        {
            // As GetSkillId, but only entries with execActive set are returned.
            return this.skill.FindAll (a => ids.Contains (a.id) && (a.execActive == true));
        }
        /**
         * 同じ Name のスキルデータを全て取得する
         */
        public List<SkillBase> GetSkillName (params string[] names)
        {
            // Matches on name instead of id; the result is a new list in skill-list order.
            return this.skill.FindAll (a => names.Contains (a.name));
        }
        /**
         * 同じ Name のスキルデータを全て取得する
         */
        public List<SkillBase> GetSkillNameActive (params string[] names)
        {
            // As GetSkillName, but only entries with execActive set are returned.
            return this.skill.FindAll (a => names.Contains (a.name) && (a.execActive == true));
        }

        public SkillBase GetSkillNameSingle (string names)
        {
            // Only the search text is trimmed, not the stored names; the first exact match is
            // returned, or null if none matches.
            names = names.Trim ();
            return this.skill.Find (a => a.name == names);
        }
        
        public int GetSkillIdActiveCount (string id)
        {
            var temp = this.GetSkillId (id);
            var cnt = 0;
            for (var i = 0; i < temp.Count; i++) {
                // Counts only active entries among those with this id.
                cnt = (temp [i].execActive == true ? cnt + 1 : cnt);
            }
            return cnt;
        }

        public int GetSkillNameActiveCount (string nm)
        {
            var temp = this.GetSkillName (nm);
            var cnt = 0;
            for (var i = 0; i < temp.Count; i++) {
                // Counts only active entries among those with this name.
                cnt = (temp [i].execActive == true ? cnt + 1 : cnt);
            }
            return cnt;
        }

        public List<int> GetSkillIdPowerValue (string ids)
        {
            // Slot 0 receives the total power and slot 1 the total value of the active entries
            // with that id; example: two active entries with powers 3 and 5 give 8 in slot 0.
            var rtn = DataSetDef.SetInitialize<int> (2, 0);
            var temp = this.GetSkillIdActive (ids);
            for (var i = 0; i < temp.Count; i++) {
                rtn [0] += temp [i].power;
                rtn [1] += temp [i].value;
            }
            return rtn;
        }

        public List<int> GetSkillNamePowerValue (string nm)
        {
            // Same totals as GetSkillIdPowerValue, but matched by name.
            var rtn = DataSetDef.SetInitialize<int> (2, 0);
            var temp = this.GetSkillNameActive (nm);
            for (var i = 0; i < temp.Count; i++) {
                rtn [0] += temp [i].power;
                rtn [1] += temp [i].value;
            }
            return rtn;
        }


        /**
     * スキルを指定したスキルのみ含んでいるかのチェック
     */
        public bool CheckSkillId (params string[] idlst)
        {
            List<SkillBase> temp = null;
            // Returns true as soon as one listed id has at least one active entry; an empty idlst
            // leaves temp null and gives false.
            for (var i = 0; i < idlst.Length; i++) {
                temp = this.skill.FindAll (a => a.id == idlst [i]);
                if (temp != null && temp.Count > 0) {
                    temp.RemoveAll (a => a.execActive == false);
                    if (temp.Count > 0) {
                        break;
                    }
                }
            }
            return (temp != null && temp.Count > 0) ? true : false;
        }
        public List<SkillBase> GetSkillCreate (SkillBase.SkillTiming skillTiming)
        {
            // Always acts as "any timing"; other values also require the entry's timing to match.
            return (skillTiming != SkillBase.SkillTiming.Always ? skill.FindAll (a => a.type == SkillBase.SkillType.Create && a.timing == skillTiming)
                : skill.FindAll (a => a.type == SkillBase.SkillType.Create));
        }
        /**
         * パッシブスキルを抜き出す
         */
        public List<SkillBase> GetPassiveSkill ()
        {
            // Ten passive types, Passive0 to Passive9, the same set SkillIntegrate sums.
            return skill.FindAll (a => 
                a.type == SkillBase.SkillType.Passive0 || a.type == SkillBase.SkillType.Passive1 || 
                a.type == SkillBase.SkillType.Passive2 || a.type == SkillBase.SkillType.Passive3 || 
                a.type == SkillBase.SkillType.Passive4 || a.type == SkillBase.SkillType.Passive5 || 
                a.type == SkillBase.SkillType.Passive6 || a.type == SkillBase.SkillType.Passive7 || 
                a.type == SkillBase.SkillType.Passive8 || a.type == SkillBase.SkillType.Passive9);
        }
        /**
         * アクティブスキルを抜き出す
         */
        public List<SkillBase> GetActiveSkill ()
        {
            // Five active types, Active0 to Active4.
            return skill.FindAll (a => a.type == SkillBase.SkillType.Active0 || a.type == SkillBase.SkillType.Active1
                || a.type == SkillBase.SkillType.Active2 || a.type == SkillBase.SkillType.Active3 || a.type == SkillBase.SkillType.Active4);
        }
        public void SetExecActiveAll ()
        {
            for (var i = 0; i < skill.Count; i++) {
                skill[i].SetExecActive ();
            }
        }
        public void GetCountPassive (List<string> checkStringList, ref List<int> countList)
        {
        }

        /**
         * 状態異常のスキルを抜き出す
         */
        public List<SkillBase> GetAbnormalSkill ()
        {
            return skill.FindAll (a => a.mode == SkillBase.SkillMode.Abnormal);
        }

        /**
         * 強化のスキルを抜き出す
         */
        public List<SkillBase> GetEnhanceSkill ()
        {
            return skill.FindAll (a => a.mode == SkillBase.SkillMode.Enhance);
        }

        // 状態異常二つ目まで解除 //
        public bool DelAilment2 ()
        {
            var flg = false;
            for (var i = 0; i < DataSetDef.STR_TAGAILMENT2.Count; i++) {
                // Every tag is tried even after one succeeds; the result is true if any tag
                // removed something.
                flg = (this.Del (DataSetDef.STR_TAGAILMENT2 [i]) == false ? flg : true);
            }
            return flg;
        }

        /// <summary>
        /// Merge copy used by SkillIntegrate. setInfo does nothing and execCalac returns null, so
        /// merged entries carry data but add no log lines when run through BattleSkillExecCalc.
        /// </summary>
        private class SkillBaseWork : SkillBase
        {
            public SkillBaseWork ()
            {
            }

            public SkillBaseWork (SkillBase sb) : base ()
            {
                // Fields are copied from sb through Set after the base constructor has run.
                this.Set (sb);
            }

            public override void setInfo ()
            {
            }

            /**
             * スキルの実行
             */
            public override List<string> execCalac ()
            {
                return null;
            }
        }
    }
}
