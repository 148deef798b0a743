///<file name="ResultInfo.cs">

using System;
using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// Serialization works on the private fields, while each getter clamps or null-checks its field
    /// and stores the result back, so reading normalizes the stored state.
    /// </summary>
    [DataContract]
    public class ResultInfo : DataSetBase
    {
        // Member.
        [DataMember] private int _win;
        [DataMember] private int _lose;
        [DataMember] private int _killed;
        [DataMember] private int _dead;
        [DataMember] private string _rank;
        [DataMember] private int _score;

        // Accessor.
        [IgnoreDataMember] public int win { get { return _win = (int)Math.Min(DataSetDef.MAX_RESULTINFO_WIN, Math.Max(DataSetDef.MIN_RESULTINFO_WIN, _win)); } set { _win = value; } }
        [IgnoreDataMember] public int lose { get { return _lose = (int)Math.Min(DataSetDef.MAX_RESULTINFO_LOSE, Math.Max(DataSetDef.MIN_RESULTINFO_LOSE, _lose)); } set { _lose = value; } }
        [IgnoreDataMember] public int killed { get { return _killed = (int)Math.Min(DataSetDef.MAX_RESULTINFO_KILLED, Math.Max(DataSetDef.MIN_RESULTINFO_KILLED, _killed)); } set { _killed = value; } }
        [IgnoreDataMember] public int dead { get { return _dead = (int)Math.Min(DataSetDef.MAX_RESULTINFO_DEAD, Math.Max(DataSetDef.MIN_RESULTINFO_DEAD, _dead)); } set { _dead = value; } }
        /// <summary>
        /// rank is not range-checked; a null is swapped for DataSetDef.NULL and kept in the field.
        /// </summary>
        [IgnoreDataMember] public string rank { get { return _rank = _rank ?? DataSetDef.NULL; } set { _rank = value; } }
        /// <summary>
        /// score is clamped between MIN_ and MAX_RESULTINFO_SCORE; the setters on all these
        /// properties store any value as given.
        /// </summary>
        [IgnoreDataMember] public int score { get { return _score = (int)Math.Min(DataSetDef.MAX_RESULTINFO_SCORE, Math.Max(DataSetDef.MIN_RESULTINFO_SCORE, _score)); } set { _score = value; } }

        // Constructor.
        public ResultInfo()
        {
            // Counters start at their minimum bounds and rank starts at DataSetDef.NULL.
            _win = DataSetDef.MIN_RESULTINFO_WIN;
            _lose = DataSetDef.MIN_RESULTINFO_LOSE;
            _killed = DataSetDef.MIN_RESULTINFO_KILLED;
            _dead = DataSetDef.MIN_RESULTINFO_DEAD;
            _rank = DataSetDef.NULL;
            _score = DataSetDef.MIN_RESULTINFO_SCORE;
        }
        public ResultInfo(ResultInfo dat)
        {
            // The parameterless constructor does not run; Set assigns every field.
            Set(dat);
        }

        /// <summary>
        /// 情報のセット.
        /// </summary>
        public void Set(ResultInfo dat)
        {
            // All six fields are copied through dat's getters, so the copy holds clamped counters
            // and a non-null rank.
            _win = dat.win;
            _lose = dat.lose;
            _killed = dat.killed;
            _dead = dat.dead;
            _rank = dat.rank;
            _score = dat.score;
        }
    }
}
