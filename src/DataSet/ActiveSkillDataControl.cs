/*
 * Keeps the list of per-skill runtime states for a party's active skills, with two lookup
 * dictionaries keyed by master skill id. CreatActiveSkillData builds the list from the master
 * table, taking only entries without a premise id, and then marks skills open through CheckOpen.
 * UpdateActiveDic must run before GetActiveSkill, GetActiveSkillIndex or the string and UnitData
 * overloads of ClearRecastCharge, since those read the dictionaries without null checks. The
 * int-index helpers check the range and act only on open skills. The ClearRecastCharge overloads
 * cascade from party to division to unit to skill id, and finally to ActiveSkillData.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// アクティブスキルデータベースコントロール
    /// </summary>
    [DataContract]
    public class ActiveSkillDataControl : DataSetBase
    {
        /// <summary>
        /// Serialized list of per-skill states; its order defines the index that every int overload
        /// here uses.
        /// </summary>
        [DataMember]
        private List<DataSet.ActiveSkillData> _skills;

        /// <summary>
        /// Lookup by master skill id. It is not serialized and is set only by UpdateActiveDic, so
        /// it is null until that call.
        /// </summary>
        [IgnoreDataMember]
        private Dictionary<string, ActiveSkillData> _activeDic;

        /// <summary>
        /// Holds the same keys as _activeDic, each mapped to that skill's position in skills.
        /// </summary>
        [IgnoreDataMember]
        private Dictionary<string, int> _activeIdxDic;

        /// <summary>
        /// コンストラクタ(初期化用)
        /// </summary>
        public ActiveSkillDataControl()
        {
        }

        /// <summary>
        /// コンストラクタ(複製用)
        /// </summary>
        public ActiveSkillDataControl(ActiveSkillDataControl dat)
        {
            Set(dat);
        }

        /// <summary>
        /// アクティブスキルのリストIdx
        /// </summary>
        [IgnoreDataMember]
        public List<ActiveSkillData> skills
        
        {
            get
            {
                // Replaces a missing list with an empty one, so a deserialized record without the
                // field still works, and later reads return that same list.
                return _skills = _skills ?? new List<ActiveSkillData>();
            }
            set
            {
                _skills = value;
            }
        }

        /// <summary>
        /// メンバーをセットする
        /// </summary>
        public void Set(ActiveSkillDataControl dat)
        {
            // Reads the source through its skills getter, so a null source list is copied as an
            // empty one.
            _skills = DataSetDef.ListClassCopy<DataSet.ActiveSkillData>(dat.skills);
        }

        /// <summary>
        /// アクティブスキル情報のディクショナリを作成。
        /// （ゲーム起動後に初回侵入時。アクティブスキル開放する時等に使用する）
        /// </summary>
        public void UpdateActiveDic()
        {
            // Builds only while a dictionary is missing; once both exist, later calls leave them
            // as they are, whatever has changed in skills since.
            if (_activeDic == null || _activeIdxDic == null)
            {
                _activeDic = new Dictionary<string, ActiveSkillData>();
                _activeIdxDic = new Dictionary<string, int>();
                for (int i = 0; i < skills.Count; ++i)
                {
                    // Each skill must resolve datas here. If a master id repeats, the later skill
                    // and its position win.
                    _activeDic[skills[i].datas.id] = skills[i];
                    _activeIdxDic[skills[i].datas.id] = i;
                }
            }
        }

        /// <summary>
        /// アクティブスキルデータを取得
        /// </summary>
        public ActiveSkillData GetActiveSkill(string asdId)
        {
            // An empty id or an id not in the dictionary gives null.
            if (!asdId.IsEmpty() && _activeDic.ContainsKey(asdId))
            {
                return _activeDic[asdId];
            }

            return null;
        }

        /// <summary>
        /// アクティブスキルデータIndex取得
        /// </summary>
        public int GetActiveSkillIndex(string asdId)
        {
            if (!asdId.IsEmpty() && _activeIdxDic.ContainsKey(asdId))
            {
                return _activeIdxDic[asdId];
            }

            // -1 marks an id that is not in the dictionary.
            return -1;
        }

        /// <summary>
        /// アクティブスキル情報を作成
        /// </summary>
        public void CreatActiveSkillData(LDActiveSkillDataSet dat)
        {
            if (dat != null)
            {
                // Replaces the whole list, so earlier levels, timers and open flags are discarded.
                _skills = new List<DataSet.ActiveSkillData>();
        
                int id = 0;
                for (int i = 0; i < dat.Count; ++i)
                {
                    if (dat[i] != null)
                    {
                        // Adds only master entries whose premise list holds no non-empty id;
                        // skills with prerequisites stay out of this list.
                        if (dat[i].premise.Find(a => !string.IsNullOrEmpty(a.id)) == null)
                        {
                            // Master position i becomes baseIndex and the counter becomes index,
                            // so each skill's index equals its position in skills; every skill
                            // starts at level 1.
                            skills.Add(new DataSet.ActiveSkillData(dat[i], i, id++, 1));
                        }
                    }
                }

                // アクティブスキル解放条件フラグON
                CheckOpenAll();
            }
        }


        /// <summary>
        /// すべてのアクティブスキルの開放チェック
        /// </summary>
        private void CheckOpenAll()
        {
            // Runs after the list is complete, so premise lookups can find any skill in it.
            for (int i = 0; i < skills.Count; ++i)
            {
                CheckOpen(skills[i]);
            }
        }

        /// <summary>
        /// アクティブスキルの開放チェック
        /// </summary>
        public void CheckOpen(int skillIndex)
        {
            if (skillIndex < skills.Count)
            {
                CheckOpen(skills[skillIndex]);
            }
        }

        /// <summary>
        /// アクティブスキルの開放チェック
        /// </summary>
        public void CheckOpen(ActiveSkillData dat)
        {
            // flg is true when any premise entry has a non-null id; without one, the skill opens
            // at once.
            bool flg = dat.datas.premise.Find(a => a.id != null) != null;
            ActiveSkillData rtn = null;

            if (!flg)
            {
                rtn = dat;
            }
            else
            {
                bool premiseflg = true;
                // Premise entries are read by position, up to the ACTIVESKILLDATASET_PREMISE count
                // the master constructor sizes the list with; the first empty id ends the scan.
                for (int i = 0; i < DataSetDef.ACTIVESKILLDATASET_PREMISE; ++i)
                {
                    if (!string.IsNullOrEmpty(dat.datas.premise[i].id))
                    {
                        // A premise skill must match both the id and the character of the skill
                        // being checked.
                        ActiveSkillData find = skills.Find(a => a.datas.id == dat.datas.premise[i].id && a.datas.character == dat.datas.character);

                        if (find != null)
                        {
                            // A premise skill below the required level blocks opening: with
                            // required lv 3 and the premise skill at 2, this skill stays closed.
                            if (find.level < dat.datas.premise[i].lv)
                            {
                                premiseflg = false;
                                break;
                            }
                        }
                        else
                        {
                            // When no matching skill exists, the loop ends with premiseflg still
                            // true, so opening goes ahead.
                            flg = false;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                rtn = !premiseflg ? null : dat;
            }

            // This check only ever sets open to true; a skill that fails keeps whatever flag it
            // already had.
            if (rtn != null)
            {
                rtn.open = true;
            }
        }

        /// <summary>
        /// 該当のアクティブスタルの溜を再計算（パーティー編成用）
        /// </summary>
        public void SetCharge(int index)
        {
            // The range check and the open check mean closed skills keep their timers untouched.
            if (index > DataSetDef.NONINDEX && index < skills.Count)
            {
                if (skills[index].open)
                {
                    // Reloads charge only when it is 0 or below or already equals the full CHARGE,
                    // so a charge in progress is kept.
                    skills[index].SetCharge();
                }
            }
        }

        /// <summary>
        /// 該当のアクティブスタルの再詠唱を再計算（パーティー編成用）
        /// </summary>
        public void SetRecast(int index)
        {
            if (index > DataSetDef.NONINDEX && index < skills.Count)
            {
                if (skills[index].open)
                {
                    // Same rule as for charge: an ongoing recast countdown is kept; otherwise
                    // RECAST, with the current haste and slow rates, is loaded.
                    skills[index].SetRecast();
                }
            }
        }

        /// <summary>
        /// 該当のアクティブスタルの再詠唱加減算リストのクリア
        /// </summary>
        public void ClearRecastAddRate(int index)
        {
            if (index > DataSetDef.NONINDEX && index < skills.Count)
            {
                if (skills[index].open)
                {
                    skills[index].ClearRecastAddRate();
                }
            }
        }

        /// <summary>
        /// 指定したアクティブスキルの再詠唱or溜時間を減少
        /// </summary>
        /// <param name="id">> アクティブスキルのID</param>
        /// <param name="subRecast">再詠唱減少時間(マイナスは加算)</param>
        /// <param name="subCharge">溜時間減少時間(マイナスは加算)</param>
        /// <param name="limit">再詠唱・溜時間の下限値</param>
        public void SubRecastCharge(string id, int subRecast, int subCharge, int limit = 0)
        {
            if (id != null && id != string.Empty)
            {
                // Returns the first skill with this master id, or null; SubRecastChargeProc checks
                // for null.
                ActiveSkillData find = skills.Find(a => a.datas.id == id);
                SubRecastChargeProc(find, subRecast, subCharge, limit);
            }

        }

        /// <summary>
        /// 指定したアクティブスキルの再詠唱or溜時間を減少
        /// </summary>
        /// <param name="index">アクティブスキルのスキルIndex</param>
        /// <param name="subRecast">再詠唱減少時間(マイナスは加算)</param>
        /// <param name="subCharge">溜時間減少時間(マイナスは加算)</param>
        /// <param name="limit">再詠唱・溜時間の下限値</param>
        public void SubRecastCharge(int index, int subRecast, int subCharge, int limit = 0)
        {
            if (index > DataSetDef.NONINDEX && index < skills.Count)
            {
                SubRecastChargeProc(skills[index], subRecast, subCharge, limit);
            }
        }

        /// <summary>
        /// アクティブスキルの再詠唱or溜時間を減少
        /// </summary>
        /// <param name="asd">アクティブスキルデータ</param>
        /// <param name="subRecast">再詠唱減少時間(マイナスは加算)</param>
        /// <param name="subCharge">溜時間減少時間(マイナスは加算)</param>
        /// <param name="limit">再詠唱・溜時間の下限値</param>
        private void SubRecastChargeProc(ActiveSkillData asd, int subRecast, int subCharge, int limit = 0)
        {
            // The log text reads asd.datas only when asd is non-null.
            Debug.Log("SubRecastChargeProc()  " + ((asd == null) ? "null" : asd.datas.id + "（" + asd.datas.name + "）"));
            Debug.Log("subRecast = " + subRecast + "    subCharge = " + subCharge + "    limit = " + limit);
            Debug.Log("asd = " + ((asd == null) ? "null" : asd.datas.id + "（" + asd.datas.name + "）") + "    asd.open = " + (asd != null && asd.open));

            if (asd != null && asd.open)
            {
                // Charge is worked off first: while it is above 0 only charge drops, and recast
                // changes only once charge is 0.
                if (asd.charge > 0)
                {
                    // Only positive amounts are applied here; 0 or negative values leave the timer
                    // as it is.
                    if (subCharge > 0)
                    {
                        // SubCharge stops at limit: charge 30, subCharge 50, limit 0 gives 0.
                        asd.SubCharge(subCharge, limit);
                    }
                }
                else
                {
                    if (asd.recast > 0 && subRecast > 0)
                    {
                        Debug.Log("Sub前    asd.recast = " + asd.recast);

                        // With limit 10, recast 100 minus 30 gives 70, but recast 35 minus 30
                        // gives 10, because 35 is not above 30 + 10.
                        asd.SubRecast(subRecast, limit);

                        Debug.Log("Sub後    asd.recast = " + asd.recast);
                    }
                }
            }
        }

        /// <summary>
        /// アクティブスキルの再詠唱or溜時間、再詠唱加算リストを初期化
        /// </summary>
        public void ClearRecastCharge()
        {
            // Resets every skill in the list by position.
            for (int i = 0; i < skills.Count; ++i)
            {
                ClearRecastCharge(i);
            }
        }

        /// <summary>
        /// アクティブスキルの再詠唱or溜時間、再詠唱加算リストを初期化
        /// </summary>
        public void ClearRecastCharge(PartyData pd)
        {
            // Each level of this cascade only loops and skips null arguments, ending in the
            // per-skill reset.
            if (pd != null)
            {
                for (int j = 0; j < pd.division.Count; ++j)
                {
                    ClearRecastCharge(pd.division[j]);
                }
            }
        }

        /// <summary>
        /// アクティブスキルの再詠唱or溜時間、再詠唱加算リストを初期化
        /// </summary>
        public void ClearRecastCharge(DivisionData dd)
        {
            if (dd != null)
            {
                for (int k = 0; k < dd.units.Count; ++k)
                {
                    ClearRecastCharge(dd.units[k]);
                }
            }
        }

        /// <summary>
        /// アクティブスキルの再詠唱or溜時間、再詠唱加算リストを初期化
        /// </summary>
        public void ClearRecastCharge(UnitData ud)
        {
            if (ud != null)
            {
                for (int l = 0; l < ud.unitDatas.active.Count; ++l)
                {
                    // Goes through the string overload, so UpdateActiveDic must already have built
                    // _activeDic.
                    ClearRecastCharge(ud.unitDatas.active[l].id);
                }
            }
        }

        /// <summary>
        /// アクティブスキルの再詠唱or溜時間、再詠唱加算リストを初期化
        /// </summary>
        /// <param name="idx">アクティブスキルのID</param>
        public void ClearRecastCharge(int idx)
        {
            if (idx > DataSetDef.NONINDEX && idx < skills.Count)
            {
                // The skills getter in the range check has already replaced a null list, so
                // _skills is non-null here.
                ClearRecastCharge(_skills[idx]);
            }
        }

        /// <summary>
        /// アクティブスキルの再詠唱or溜時間、再詠唱加算リストを初期化
        /// </summary>
        /// <param name="sid">アクティブスキルのsid</param>
        public void ClearRecastCharge(string sid)
        {
            if (!sid.IsEmpty() && _activeDic.ContainsKey(sid))
            {
                ClearRecastCharge(_activeDic[sid]);
            }
        }

        /// <summary>
        /// アクティブスキルの再詠唱or溜時間、再詠唱加算リストを初期化
        /// </summary>
        /// <param name="asd">アクティブスキルデータ</param>
        private void ClearRecastCharge(ActiveSkillData asd)
        {
            if (asd != null)
            {
                // Recast goes to 0 with its rates reset, while InitCharge sets the full
                // level-scaled charge, so the skill is not usable again until that charge is
                // worked off.
                asd.InitRecast();
                asd.InitCharge();
            }
        }
    }

    /// <summary>
    /// Master table of ActiveSkillDataSet records; ActiveSkillData.datas and CreatActiveSkillData
    /// use its Instance, indexer and Count.
    /// </summary>
    public class LDActiveSkillDataSet : LDDataSetBase<LDActiveSkillDataSet, DataSet.ActiveSkillDataSet>
    {
        public LDActiveSkillDataSet()
        {
        }
    }
}
