///<file name="MissionInfo.cs">

using Common;
using System;
using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// Private fields carry DataMember and the public properties IgnoreDataMember, so serialization
    /// stores the raw fields and skips the getters' clamps.
    /// </summary>
    [DataContract]
    public class MissionInfo : DataSetBase
    {
        // Member.
        [DataMember] private int _index;
        [DataMember] private string _name;
        [DataMember] private int _difficulty;       // 難易度.
        [DataMember] private int _difficulty2;      // 難易度2.
        [DataMember] private int _clash;
        [DataMember] private int _wins;
        [DataMember] private int _lose;
        [DataMember] private string _rank;
        [DataMember] private float _rate;
        [DataMember] private int _log;

        // Accessor.
        [IgnoreDataMember] public int index { get { return _index = (int)Math.Min(DataSetDef.MAXINDEX, Math.Max(DataSetDef.NONINDEX, _index)); } set { _index = value; } }
        /// <summary>
        /// Reading name writes back: a null _name is replaced by DataSetDef.NULL in the field
        /// itself, so this getter never returns null.
        /// </summary>
        [IgnoreDataMember] public string name { get { return _name = _name ?? DataSetDef.NULL; } set { _name = value; } }
        /// <summary>
        /// Like index above, each clamped getter stores its clamped value back into the field,
        /// while setters keep any value. For example, setting difficulty above MAX_DIFFICULTY reads
        /// back as MAX_DIFFICULTY, and the field becomes MAX_DIFFICULTY.
        /// </summary>
        [IgnoreDataMember] public int difficulty { get { return _difficulty = (int)Math.Min(DataSetDef.MAX_DIFFICULTY, Math.Max(DataSetDef.MIN_DIFFICULTY, _difficulty)); } set { _difficulty = value; } }
        [IgnoreDataMember] public int difficulty2 { get { return _difficulty2 = (int)Math.Min(DataSetDef.MAX_DIFFICULTY2, Math.Max(DataSetDef.MIN_DIFFICULTY2, _difficulty2)); } set { _difficulty2 = value; } }
        [IgnoreDataMember] public int clash { get { return _clash = (int)Math.Min(DataSetDef.MAX_MISSIONINFO_CLASH, Math.Max(DataSetDef.MIN_MISSIONINFO_CLASH, _clash)); } set { _clash = value; } }
        [IgnoreDataMember] public int wins { get { return _wins = (int)Math.Min(DataSetDef.MAX_MISSIONINFO_WINS, Math.Max(DataSetDef.MIN_MISSIONINFO_WINS, _wins)); } set { _wins = value; } }
        [IgnoreDataMember] public int lose { get { return _lose = (int)Math.Min(DataSetDef.MAX_MISSIONINFO_LOSE, Math.Max(DataSetDef.MIN_MISSIONINFO_LOSE, _lose)); } set { _lose = value; } }
        /// <summary>
        /// rank returns NTCheckStr's result against the score strings without assigning it back, so
        /// _rank stays as stored.
        /// </summary>
        [IgnoreDataMember] public string rank { get { return _rank.NTCheckStr(DataSetDef.STR_MISSIONINFO_SCORE, true); } set { _rank = value; } }
        [IgnoreDataMember] public float rate { get { return _rate = Math.Min(DataSetDef.MAX_MISSIONINFO_RATE, Math.Max(DataSetDef.MIN_MISSIONINFO_RATE, _rate)); } set { _rate = value; } }
        /// <summary>
        /// Computed on each read and never stored: the clamped rate is tested against thresholds 7
        /// down to 1, and the first one it reaches picks the string at the same index, else index
        /// 0. Example: a rate below thresholds 7 to 4 but at least threshold 3 yields
        /// STR_MISSIONINFO_SCORE[3].
        /// </summary>
        [IgnoreDataMember] public string score{ get { return (rate >= DataSetDef.LIST_MISSIONINFO_SCORE[7]) ? DataSetDef.STR_MISSIONINFO_SCORE[7]
                                                                : (rate >= DataSetDef.LIST_MISSIONINFO_SCORE[6]) ? DataSetDef.STR_MISSIONINFO_SCORE[6]
                                                                : (rate >= DataSetDef.LIST_MISSIONINFO_SCORE[5]) ? DataSetDef.STR_MISSIONINFO_SCORE[5]
                                                                : (rate >= DataSetDef.LIST_MISSIONINFO_SCORE[4]) ? DataSetDef.STR_MISSIONINFO_SCORE[4]
                                                                : (rate >= DataSetDef.LIST_MISSIONINFO_SCORE[3]) ? DataSetDef.STR_MISSIONINFO_SCORE[3]
                                                                : (rate >= DataSetDef.LIST_MISSIONINFO_SCORE[2]) ? DataSetDef.STR_MISSIONINFO_SCORE[2]
                                                                : (rate >= DataSetDef.LIST_MISSIONINFO_SCORE[1]) ? DataSetDef.STR_MISSIONINFO_SCORE[1]
                                                                : DataSetDef.STR_MISSIONINFO_SCORE[0]; } }
        /// <summary>
        /// log is the only number here with no clamp.
        /// </summary>
        [IgnoreDataMember] public int log { get { return _log; } set { _log = value; } }

        // Constructor.
        public MissionInfo()
        {
            // The serializer does not run this constructor, so these starting bounds hold only for
            // objects created in code.
            _index = DataSetDef.NONINDEX;
            _name = DataSetDef.NULL;
            _difficulty = DataSetDef.MIN_DIFFICULTY;
            _difficulty2 = DataSetDef.MIN_DIFFICULTY2;
            _clash = DataSetDef.MIN_MISSIONINFO_CLASH;
            _wins = DataSetDef.MIN_MISSIONINFO_WINS;
            _lose = DataSetDef.MIN_MISSIONINFO_LOSE;
            _rank = DataSetDef.NULL;
            _rate = DataSetDef.MIN_MISSIONINFO_RATE;
            _log = 0;
        }
        public MissionInfo(MissionInfo dat)
        {
            // The parameterless constructor does not run here, so fields get their values from Set
            // or keep their C# defaults.
            Set(dat);
        }

        /// <summary>
        /// 情報のセット.
        /// </summary>
        public void Set(MissionInfo dat)
        {
            // Reads go through dat's getters, so values arrive clamped and a null name arrives as
            // DataSetDef.NULL. These reads also normalize dat's own fields.
            _index = dat.index;
            _name = dat.name;
            _difficulty = dat.difficulty;
            _difficulty2 = dat.difficulty2;
            _rank = dat.rank;
            _rate = dat.rate;
            _log = dat.log;
        }

        /// <summary>
        /// 現在の難易度の登録.
        /// </summary>
        public void SetDifficulty()
        {
            // This is a raw copy from gameD; the difficulty getters clamp it on the next read.
            _difficulty = gameD.difficulty;
            _difficulty2 = gameD.difficulty2;
        }
    }
}
