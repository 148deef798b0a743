///<file name="TitleDataSet.cs">

using Common;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// 称号データリスト.
    /// </summary>
    public class LDTitleDataSet : LDDataSetBase<LDTitleDataSet, TitleDataSet>
    {

    }


    /// <summary>
    /// 称号データ.
    /// </summary>
    [DataContract]
    public class TitleDataSet : DataSetBase
    {
        // Member.
        [DataMember] private int _index;
        [DataMember] private string _id;
        [DataMember] private List<int> _medal;
        [DataMember] private string _name;
        [DataMember] private int _rank;
        [DataMember] private int _pos;
        /// <summary>
        /// status and attach hold SkillData objects, which Set copies differently from the int list
        /// and the strings.
        /// </summary>
        [DataMember] private List<SkillData> _status;
        [DataMember] private string _tribe;
        [DataMember] private string _special;
        [DataMember] private int _divine;
        [DataMember] private SkillData _attach;
        [DataMember] private string _recipe;
        [DataMember] private string _comment;

        // Accessor
        [IgnoreDataMember] public int index { get { return _index; } set { _index = value; } }
        /// <summary>
        /// Every accessor passes its field through unchanged, with nothing clamped or
        /// null-replaced, so a list missing after deserialization reads as null.
        /// </summary>
        [IgnoreDataMember] public string id { get { return _id; } set { _id = value; } }
        [IgnoreDataMember] public List<int> medal { get { return _medal; } set { _medal = value; } }
        [IgnoreDataMember] public string name { get { return _name; } set { _name = value; } }
        [IgnoreDataMember] public int rank { get { return _rank; } set { _rank = value; } }
        [IgnoreDataMember] public int pos { get { return _pos; } set { _pos = value; } }
        [IgnoreDataMember] public List<SkillData> status { get { return _status; } set { _status = value; } }
        [IgnoreDataMember] public string tribe { get { return _tribe; } set { _tribe = value; } }
        [IgnoreDataMember] public string special { get { return _special; } set { _special = value; } }
        [IgnoreDataMember] public int divine { get { return _divine; } set { _divine = value; } }
        [IgnoreDataMember] public SkillData attach { get { return _attach; } set { _attach = value; } }
        [IgnoreDataMember] public string recipe { get { return _recipe; } set { _recipe = value; } }
        [IgnoreDataMember] public string comment { get { return _comment; } set { _comment = value; } }

        // Constructor.
        public TitleDataSet()
        {
            // These defaults apply only to objects created in code; the serializer does not run
            // this constructor.
            _index = DataSetDef.NONINDEX;
            _id = DataSetDef.NULL;
            _medal = DataSetDef.SetInitialize(DataSetDef.TITLEDATASET_MEDAL, 0);
            _name = DataSetDef.NULL;
            _rank = DataSetDef.MIN_TITLEDATASET_RANK;
            _pos = DataSetDef.MIN_TITLEDATASET_POS;
            _status = DataSetDef.SetInitialize<SkillData>(DataSetDef.TITLEDATASET_STATUS);
            _tribe = DataSetDef.NULL;
            _special = DataSetDef.NULL;
            _divine = DataSetDef.MIN_DIVINE;
            // attach starts as a new SkillData rather than null.
            _attach = new SkillData();
            _recipe = DataSetDef.NULL;
            _comment = DataSetDef.NULL;
        }
        public TitleDataSet(TitleDataSet dat)
        {
            // Only Set assigns the fields; the parameterless constructor does not run.
            Set(dat);
        }

        /// <summary>
        /// 情報のセット.
        /// </summary>
        public void Set(TitleDataSet dat)
        {
            // Values are read through dat's plain getters, so they are copied exactly as stored,
            // with no clamping.
            _index = dat.index;
            _id = dat.id;
            // medal goes through ListCopy and status through ListClassCopy, instead of the source
            // lists being assigned.
            _medal = DataSetDef.ListCopy(dat.medal);
            _name = dat.name;
            // rank and pos here are ints with no bounds check, unlike the clamped counters of the
            // result and mission classes.
            _rank = dat.rank;
            _pos = dat.pos;
            _status = DataSetDef.ListClassCopy(dat.status);
            _tribe = dat.tribe;
            _special = dat.special;
            _divine = dat.divine;
            // attach is always a new SkillData built from dat.attach by its copy constructor, so
            // this object never holds the same SkillData instance as dat.
            _attach = new SkillData(dat.attach);
            _recipe = dat.recipe;
            _comment = dat.comment;
        }
    }
}
