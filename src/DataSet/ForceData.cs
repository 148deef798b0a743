/*
 * Holds one force's saved state for DataContract serialization. Only the private fields are
 * serialized; each public property repairs its backing field when read and writes the result back.
 * Scalars are clamped into DataSetDef ranges, null objects are replaced with new ones, and lists
 * are passed through DataSetDef.SetList with a size constant and usually a fill value. Because
 * reading a property changes the stored field, any read before saving changes what gets saved. Set
 * copies another instance through those getters, so the copy always receives repaired values, and
 * GetLabLevel derives a level from the clamped labExp.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

using DataSet;

namespace DataSet {
    /// <summary>
    /// Only the DataMember fields go into the contract; every property is marked IgnoreDataMember
    /// so the same data is not written twice.
    /// </summary>
    [DataContract]
    public class ForceData : DataSetBase
    {
        [DataMember] private int _index;
        [DataMember] private string _name;	//軍団名
        [DataMember] private List<string> _ensign;	//旗
        [DataMember] private List<bool> _medals;	//勲章獲得数
        [DataMember] private List<int> _ingot;	//所持金：インゴット
        [DataMember] private int _exp;	//習熟度
        [DataMember] private List<int> _budget;		//収入
        [DataMember] private List<int> _payment;	//支出
        [DataMember] private int _labExp;	//開発熟練度
        [DataMember] private List<ResultInfo> _result;
        [DataMember] private List<MissionInfo> _missions;	//ミッションの完了回数
        [DataMember] private DomesticData _domestic; //国内情報
        [DataMember] private List<ResourceData> _resource;	//資源
        [DataMember] private int _killing;	//撃破数
        [DataMember] private List<int> _resultNow;
        [DataMember] private List<int> _labLevels;
        [DataMember] private List<bool> _labOpens;

        /// <summary>
        /// Each list is built with SetInitialize from the same size constant and fill value its
        /// getter later passes to SetList. _missions has no size constant and starts empty.
        /// </summary>
        public ForceData() {
            this._index = DataSetDef.NONINDEX;
            this._name = DataSetDef.NULL;
            this._ensign = DataSetDef.SetInitialize(DataSetDef.FORCEDATA_ENSIGN, DataSetDef.NULL);
            this._medals = DataSetDef.SetInitialize(DataSetDef.FORCEDATA_MEDALS, false);
            this._ingot = DataSetDef.SetInitialize(DataSetDef.FORCEDATA_INGOT, DataSetDef.NON_FORCEDATA_INGOT);
            this._exp = DataSetDef.MIN_FORCEDATA_EXP;
            this._budget = DataSetDef.SetInitialize(DataSetDef.FORCEDATA_BUDGET, DataSetDef.MIN_FORCEDATA_BUDGET);
            this._payment = DataSetDef.SetInitialize(DataSetDef.FORCEDATA_PAYMENT, DataSetDef.MIN_FORCEDATA_PAYMENT);
            this._labExp = DataSetDef.MIN_FORCEDATA_LABEXP;
            this._result = DataSetDef.SetInitialize<ResultInfo>(DataSetDef.FORCEDATA_RESULTINFO);
            this._missions = new List<MissionInfo>();
            this._domestic = new DomesticData();
            this._resource = DataSetDef.SetInitialize<ResourceData>(DataSetDef.FORCEDATA_RESOURCE);
            this._killing = 0;
            this._resultNow = DataSetDef.SetInitialize(DataSetDef.FORCEDATA_RESULTNOW, 0);
            this._labLevels = DataSetDef.SetInitialize(DataSetDef.FORCEDATA_LABLEVELS, 0);
            this._labOpens = DataSetDef.SetInitialize(DataSetDef.FORCEDATA_LABOPENS, false);
        }
        /// <summary>
        /// Set assigns every field, so no field keeps a default value. A null dat throws
        /// NullReferenceException on the first property read inside Set.
        /// </summary>
        public ForceData(ForceData dat) {
            this.Set(dat);
        }
        [IgnoreDataMember]
        public int index {
            // Clamps to NONINDEX..MAXINDEX and stores the result, so an out-of-range deserialized
            // index is overwritten the first time it is read.
            get { return _index = Math.Min(DataSetDef.MAXINDEX, Math.Max(DataSetDef.NONINDEX, _index)); }
            set { _index = value; }
        }
        [IgnoreDataMember]
        public string name {
            // A null name, for example one missing from saved data, is replaced with
            // DataSetDef.NULL and kept.
            get { return _name = _name ?? DataSetDef.NULL; }
            set { _name = value; }
        }
        [IgnoreDataMember]
        public List<string> ensign {
            get { return _ensign = DataSetDef.SetList(_ensign, DataSetDef.FORCEDATA_ENSIGN, DataSetDef.NULL); }
            set { _ensign = value; }
        }
        [IgnoreDataMember]
        public List<bool> medals {
            get { return _medals = DataSetDef.SetList(_medals, DataSetDef.FORCEDATA_MEDALS, false); }
            set { _medals = value; }
        }
        [IgnoreDataMember]
        public List<int> ingot {
            get {
                // SetList runs before the loop so the loop always sees a list built from
                // FORCEDATA_INGOT. Each element is then clamped between NON_FORCEDATA_INGOT and
                // MAX_FORCEDATA_INGOT in place.
                _ingot = DataSetDef.SetList(_ingot, DataSetDef.FORCEDATA_INGOT, DataSetDef.NON_FORCEDATA_INGOT);
                for (int i = 0; i < _ingot.Count; i++) {
                    _ingot[i] = Math.Min(DataSetDef.MAX_FORCEDATA_INGOT, Math.Max(DataSetDef.NON_FORCEDATA_INGOT, _ingot[i]));
                }
                return _ingot;
            }
            set { _ingot = value; }
        }
        [IgnoreDataMember]
        public int exp {
            // Clamped between MIN_FORCEDATA_EXP and MAX_FORCEDATA_EXP and written back.
            get { return _exp = Math.Min(DataSetDef.MAX_FORCEDATA_EXP, Math.Max(DataSetDef.MIN_FORCEDATA_EXP, _exp)); }
            set { _exp = value; }
        }
        [IgnoreDataMember]
        public List<int> budget {
            get {
                // Same pattern as ingot: SetList with FORCEDATA_BUDGET, then each element is
                // clamped between MIN_FORCEDATA_BUDGET and MAX_FORCEDATA_BUDGET.
                _budget = DataSetDef.SetList(_budget, DataSetDef.FORCEDATA_BUDGET, DataSetDef.MIN_FORCEDATA_BUDGET);
                for (int i = 0; i < _budget.Count; i++) {
                    _budget[i] = Math.Min(DataSetDef.MAX_FORCEDATA_BUDGET, Math.Max(DataSetDef.MIN_FORCEDATA_BUDGET, _budget[i]));
                }
                return _budget;
            }
            set { _budget = value; }
        }
        [IgnoreDataMember]
        public List<int> payment {
            get {
                // Same pattern as budget, using the PAYMENT constants.
                _payment = DataSetDef.SetList(_payment, DataSetDef.FORCEDATA_PAYMENT, DataSetDef.MIN_FORCEDATA_PAYMENT);
                for (int i = 0; i < _payment.Count; i++) {
                    _payment[i] = Math.Min(DataSetDef.MAX_FORCEDATA_PAYMENT, Math.Max(DataSetDef.MIN_FORCEDATA_PAYMENT, _payment[i]));
                }
                return _payment;
            }
            set { _payment = value; }
        }
        [IgnoreDataMember]
        public int labExp {
            // GetLabLevel reads this getter, so its result always comes from the clamped value.
            get { return _labExp = Math.Min(DataSetDef.MAX_FORCEDATA_LABEXP, Math.Max(DataSetDef.MIN_FORCEDATA_LABEXP, _labExp)); }
            set { _labExp = value; }
        }
        [IgnoreDataMember]
        public List<ResultInfo> result {
            // This SetList overload takes no fill value. The same form is used for resource.
            get { return _result = DataSetDef.SetList(_result, DataSetDef.FORCEDATA_RESULTINFO); }
            set { _result = value; }
        }
        [IgnoreDataMember]
        public List<MissionInfo> missions {
            // Missions have no fixed size; only null is repaired.
            get { return _missions = _missions ?? new List<MissionInfo>(); }
            set { _missions = value; }
        }
        [IgnoreDataMember]
        public DomesticData domestic {
            get { return _domestic = _domestic ?? new DomesticData(); }
            set { _domestic = value; }
        }
        [IgnoreDataMember]
        public List<ResourceData> resource {
            get {
                _resource = DataSetDef.SetList(_resource, DataSetDef.FORCEDATA_RESOURCE);
                return _resource;
            }
            set { _resource = value; }
        }
        [IgnoreDataMember]
        public int killing {
            // Unlike the other numbers, killing is neither clamped nor repaired.
            get { return _killing; }
            set { _killing = value; }
        }
        [IgnoreDataMember]
        public List<int> resultNow {
            get { return _resultNow = DataSetDef.SetList(_resultNow, DataSetDef.FORCEDATA_RESULTNOW, 0); }
            set { _resultNow = value; }
        }
        [IgnoreDataMember]
        public List<int> labLevels {
            get { return _labLevels = DataSetDef.SetList(_labLevels, DataSetDef.FORCEDATA_LABLEVELS, 0); }
            set { _labLevels = value; }
        }
        [IgnoreDataMember]
        public List<bool> labOpens {
            get { return _labOpens = DataSetDef.SetList(_labOpens, DataSetDef.FORCEDATA_LABOPENS, false); }
            set { _labOpens = value; }
        }

        /// <summary>
        /// Reads dat's properties rather than its fields, so dat is repaired as a side effect.
        /// Lists of values go through ListCopy, lists of class objects through ListClassCopy, and
        /// domestic through the DomesticData copy constructor.
        /// </summary>
        public void Set(ForceData dat) {
            this._index = dat.index;
            this._name = dat.name;
            this._ensign = DataSetDef.ListCopy(dat.ensign);
            this._medals = DataSetDef.ListCopy(dat.medals);
            this._ingot = DataSetDef.ListCopy(dat.ingot);
            this._exp = dat.exp;
            this._budget = DataSetDef.ListCopy(dat.budget);
            this._payment = DataSetDef.ListCopy(dat.payment);
            this._labExp = dat.labExp;
            this._result = DataSetDef.ListClassCopy(dat.result);
            this._missions = DataSetDef.ListClassCopy(dat.missions);
            this._domestic = new DomesticData(dat.domestic);
            this._resource = DataSetDef.ListClassCopy(dat.resource);
            this._killing = dat.killing;
            this._resultNow = DataSetDef.ListCopy(dat.resultNow);
            this._labLevels = DataSetDef.ListCopy(dat.labLevels);
            this._labOpens = DataSetDef.ListCopy(dat.labOpens);
        }
        public int GetLabLevel() {
            // labExp / 10 is integer division, so the remainder is dropped before the float cast.
            // The square root is then truncated and 1 is added. For example, 250 gives 25, then 5,
            // then level 6. A value of 99 gives 9, then 3, then 4. A value of 0 gives level 1.
            return (int)Math.Sqrt((float)(labExp / 10)) + 1;
        }
      
    };
}
