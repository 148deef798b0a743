///<file name="TacticsDataSet.cs">

using Common;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace DataSet
{
    /// <summary>
    /// 戦術データリスト.
    /// </summary>
    public class LDTacticsDataSet : LDDataSetBase<LDTacticsDataSet, TacticsDataSet>
    {

    }


    /// <summary>
    /// 戦術データ.
    /// </summary>
    [DataContract]
    public class TacticsDataSet : DataSetBase
    {
        // Member.
        [DataMember] private int _index;
        [DataMember] private string _id;
        [DataMember] private string _name;
        [DataMember] private int _level;
        [DataMember] private int _cost;
        [DataMember] private int _power;
        [DataMember] private int _timing;
        [DataMember] private bool _type;
        [DataMember] private string _image;
        [DataMember] private string _voice;
        [DataMember] private string _text;
        [DataMember] private List<string> _display;
        [DataMember] private List<string> _sound;
        [DataMember] private string _memo;
        [DataMember] private string _comment;
        [DataMember] private int _icon;
        /// <summary>
        /// USELEVEL is cost divided by 100, rounded up when there is a positive remainder: cost 250
        /// gives 2 + 1 = 3, and cost 200 gives 2. With a negative cost the remainder is not
        /// positive and integer division truncates toward zero, so -50 gives 0. It has no
        /// DataMember and is recomputed on each read.
        /// </summary>
        [IgnoreDataMember] public int USELEVEL { get { return (cost % 100 <= 0) ? (cost / 100) : (cost / 100) + 1; } }

        // Accessor
        [IgnoreDataMember] public int index { get { return _index; } set { _index = value; } }
        /// <summary>
        /// These accessors pass values through unchanged, with no clamping or null replacement,
        /// unlike MissionInfo.
        /// </summary>
        [IgnoreDataMember] public string id { get { return _id; } set { _id = value; } }
        [IgnoreDataMember] public string name { get { return _name; } set { _name = value; } }
        [IgnoreDataMember] public int level { get { return _level; } set { _level = value; } }
        [IgnoreDataMember] public int cost { get { return _cost; } set { _cost = value; } }
        [IgnoreDataMember] public int power { get { return _power; } set { _power = value; } }
        [IgnoreDataMember] public int timing { get { return _timing; } set { _timing = value; } }
        [IgnoreDataMember] public bool type { get { return _type; } set { _type = value; } }
        [IgnoreDataMember] public string image { get { return _image; } set { _image = value; } }
        [IgnoreDataMember] public string voice { get { return _voice; } set { _voice = value; } }
        [IgnoreDataMember] public string text { get { return _text; } set { _text = value; } }
        /// <summary>
        /// display has no normalizing getter, so a null list that is assigned or left by
        /// deserialization is returned as is.
        /// </summary>
        [IgnoreDataMember] public List<string> display { get { return _display; } set { _display = value; } }
        /// <summary>
        /// Each read of sound reassigns _sound to whatever DataSetDef.SetList returns for the
        /// current list with TACTICSDATASET_DISPLAYSOUND and string.Empty.
        /// </summary>
        [IgnoreDataMember] public List<string> sound { get { return _sound = DataSetDef.SetList(_sound, DataSetDef.TACTICSDATASET_DISPLAYSOUND, string.Empty); } set { _sound = value; } }
        [IgnoreDataMember] public string memo { get { return _memo; } set { _memo = value; } }
        [IgnoreDataMember] public string comment { get { return _comment; } set { _comment = value; } }
        [IgnoreDataMember] public int icon { get { return _icon; } set { _icon = value; } }

        // Constructor.
        public TacticsDataSet()
        {
            // The serializer does not run this constructor, so these defaults hold only for
            // objects created in code.
            _index = DataSetDef.NONINDEX;
            _id = DataSetDef.NULL;
            _name = DataSetDef.NULL;
            _level = DataSetDef.MIN_TACTICSDATASET_LEVEL;
            _cost = DataSetDef.MIN_TACTICSDATASET_COST;
            _power = DataSetDef.MIN_TACTICSDATASET_POWER;
            _timing = DataSetDef.MIN_TACTICSDATASET_TIMING;
            _type = false;
            _image = DataSetDef.NULL;
            _voice = DataSetDef.NULL;
            _text = DataSetDef.NULL;
            // display and sound are both built here with TACTICSDATASET_DISPLAYSOUND and
            // DataSetDef.NULL, while the sound getter later passes through SetList with
            // string.Empty.
            _display = DataSetDef.SetInitialize(DataSetDef.TACTICSDATASET_DISPLAYSOUND, DataSetDef.NULL);
            _sound = DataSetDef.SetInitialize(DataSetDef.TACTICSDATASET_DISPLAYSOUND, DataSetDef.NULL);
            _memo = DataSetDef.NULL;
            _comment = DataSetDef.NULL;
            // icon takes its starting value from MIN_JOB rather than from a tactics-specific
            // constant.
            _icon = DataSetDef.MIN_JOB;
        }
        public TacticsDataSet(TacticsDataSet dat)
        {
            // Set alone fills every field; the parameterless constructor is not run.
            Set(dat);
        }

        /// <summary>
        /// 情報のセット.
        /// </summary>
        public void Set(TacticsDataSet dat)
        {
            // Scalars and strings are assigned directly, which is harmless for immutable strings.
            // The two lists go through DataSetDef.ListCopy instead of being assigned.
            _index = dat.index;
            _id = dat.id;
            _name = dat.name;
            _level = dat.level;
            _cost = dat.cost;
            _power = dat.power;
            _timing = dat.timing;
            _type = dat.type;
            _image = dat.image;
            _voice = dat.voice;
            _text = dat.text;
            _display = DataSetDef.ListCopy(dat.display);
            // Reading dat.sound runs its getter, so dat's _sound passes through SetList before it
            // is copied.
            _sound = DataSetDef.ListCopy(dat.sound);
            _memo = dat.memo;
            _comment = dat.comment;
            _icon = dat.icon;
        }
    }
}
