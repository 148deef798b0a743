/*
 * Holds one serializable tactical entry: an index, a user slot, an id, a name, a timing value and
 * a permanency flag. The getters normalize as they read, clamping the numbers or replacing null
 * strings, and they store the normalized value back into the field. Set(TacticalData) copies
 * through those getters, while the argument overload accepts values only if they pass its checks
 * and otherwise resets everything. ExchangeTiming turns the stored timing number into a skill
 * timing enum value.
 */
using System;
using System.Runtime.Serialization;

namespace DataSet
{
    [DataContract]
    public class TacticalData : DataSetBase
    {
        [DataMember]
        private int _index;
        [DataMember]
        private int _user;

        [DataMember]
        private string _id;
        [DataMember]
        private string _name;

        [DataMember]
        private int _timing;
        [DataMember]
        private bool _permanency;

        //コンストラクタ
        public TacticalData() { Init(); }
        public TacticalData(TacticalData dat) { Set(dat); }

        //プロパティ
        [IgnoreDataMember]
        public int index
        {
            // Clamps into [NONINDEX, MAXINDEX] and writes the result back, so a stored value below
            // NONINDEX reads, and stays, as NONINDEX.
            get { return _index = Math.Min(DataSetDef.MAXINDEX, Math.Max(DataSetDef.NONINDEX, _index)); }
            set { _index = value; }
        }
        [IgnoreDataMember]
        public int user
        {
            get { return _user; }
            set { _user = value; }
        }

        [IgnoreDataMember]
        public string id
        {
            // A null field, such as one left unset by deserialization, reads as DataSetDef.NULL
            // and is replaced with it.
            get { return _id = _id != null ? _id : DataSetDef.NULL; }
            set { _id = value; }
        }
        [IgnoreDataMember]
        public string name
        {
            get { return _name = _name != null ? _name : DataSetDef.NULL; }
            set { _name = value; }
        }

        [IgnoreDataMember]
        public int timing
        {
            // Clamped between the tactical timing minimum and maximum and written back, the same
            // way index is.
            get { return _timing = Math.Min(DataSetDef.MAX_TACTICALDATA_TIMING, Math.Max(DataSetDef.MIN_TACTICALDATA_TIMING, _timing)); }
            set { _timing = value; }
        }
        [IgnoreDataMember]
        public bool permanency
        {
            get { return _permanency; }
            set { _permanency = value; }
        }

        //初期化
        public void Init()
        {
            _index = DataSetDef.NONINDEX;
            _user = DataSetDef.NON_DIVISIONDATASET_POSITION;

            _id = DataSetDef.NULL;
            _name = DataSetDef.NULL;

            _timing = DataSetDef.MIN_TACTICALDATA_TIMING;
            _permanency = false;
        }
        /// <summary>
        /// Clears only the identity fields; _timing and _permanency keep their current values.
        /// </summary>
        public void Init2()
        {
            _index = DataSetDef.NONINDEX;
            _user = DataSetDef.NON_DIVISIONDATASET_POSITION;

            _id = DataSetDef.NULL;
            _name = DataSetDef.NULL;
        }

        //実体
        public void Set(TacticalData dat)
        {
            // Reads through dat's getters, so the copy is already clamped and non-null; dat itself
            // must not be null.
            _user = dat.user;
            _index = dat.index;

            _id = dat.id;
            _name = dat.name;

            _timing = dat.timing;
            _permanency = dat.permanency;
        }
        public void Set(int usr,int idx, string tid, string nam, int tmg, bool pmc)
        {
            // User and index must both exceed NONINDEX and tid must differ from NULL; if any check
            // fails, every argument is discarded and Init restores the defaults.
            if ((usr > DataSetDef.NONINDEX) && (idx > DataSetDef.NONINDEX) && (tid != DataSetDef.NULL))
            {
                _user = usr;
                _index = idx;

                _id = tid;
                _name = nam;

                _timing = tmg;
                _permanency = pmc;
            }
            else { Init(); }
        }

        /// <summary>
        /// Uses the clamped timing: 1 maps to ラウンド開始時のみ, 2 maps to ラウンド終了時のみ, and any other value
        /// falls back to チャージ後即発動.
        /// </summary>
        public SkillConfig.SkillBase.SkillTiming ExchangeTiming()
        {
            switch(this.timing)
            {
                case 1 : return SkillConfig.SkillBase.SkillTiming.ラウンド開始時のみ; 
                case 2 : return SkillConfig.SkillBase.SkillTiming.ラウンド終了時のみ;
                default: return SkillConfig.SkillBase.SkillTiming.チャージ後即発動;
            }
        }

        //空虚
        public void SetUnitTacticalData(TacticsData tsd)
        {

        }
        /// <summary>
        /// Uses Init2 rather than Init, so the timing and permanency survive the reset.
        /// </summary>
        public void ResetUnitTacticalData() { Init2(); }
    }
}
