/*
 * Holds one serializable title entry made of an index and a name. Its getters clamp the index and
 * replace a null name as they read, and Set copies through them.
 */
using System;
using System.Runtime.Serialization;

namespace DataSet
{
    [DataContract]
    public class TitleData : DataSetBase
    {
        [DataMember]
        private int _index;
        [DataMember]
        private string _name;

        //コンストラクタ
        public TitleData() { Init(); }
        public TitleData(TitleData dat) { Set(dat); }

        //プロパティ
        [IgnoreDataMember]
        public int index
        {
            // Clamps into [NONINDEX, MAXINDEX] and stores the clamped value back.
            get { return _index = Math.Min(DataSetDef.MAXINDEX, Math.Max(DataSetDef.NONINDEX, _index)); }
            set { _index = value; }
        }

        [IgnoreDataMember]
        public string name
        {
            // A null name reads as DataSetDef.NULL and is written back.
            get { return _name = _name != null ? _name : DataSetDef.NULL; }
            set { _name = value; }
        }

        //初期化
        public void Init()
        {
            _index = DataSetDef.NONINDEX;
            _name = DataSetDef.NULL;
        }

        //実体
        public void Set(TitleData dat)
        {
            // The values come through dat's getters, so they arrive normalized; dat must not be
            // null.
            _index = dat.index;
            _name = dat.name;
        }

    }

}
