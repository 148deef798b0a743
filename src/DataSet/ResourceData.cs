///<file name="ResourceData.cs">

using System;
using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// Public properties are ignored by serialization, so the raw fields are stored. The
    /// MIN_/MAX_RESOURCEDATA_ clamps apply only when a property is read, and that read also writes
    /// the clamped value back.
    /// </summary>
    [DataContract]
    public class ResourceData : DataSetBase
    {
        // Member.
        [DataMember] private int _now;
        [DataMember] private int _add;
        [DataMember] private int _reward;

        // Accessor.
        [IgnoreDataMember] public int now { get { return _now = (int)Math.Min(DataSetDef.MAX_RESOURCEDATA_NOW, Math.Max(DataSetDef.MIN_RESOURCEDATA_NOW, _now)); } set { _now = value; } }
        [IgnoreDataMember] public int add { get { return _add = (int)Math.Min(DataSetDef.MAX_RESOURCEDATA_ADD, Math.Max(DataSetDef.MIN_RESOURCEDATA_ADD, _add)); } set { _add = value; } }
        [IgnoreDataMember] public int reward { get { return _reward = (int)Math.Min(DataSetDef.MAX_RESOURCEDATA_REWARD, Math.Max(DataSetDef.MIN_RESOURCEDATA_REWARD, _reward)); } set { _reward = value; } }

        // Constructor.
        public ResourceData()
        {
            // Each value starts at its lower bound.
            _now = DataSetDef.MIN_RESOURCEDATA_NOW;
            _add = DataSetDef.MIN_RESOURCEDATA_ADD;
            _reward = DataSetDef.MIN_RESOURCEDATA_REWARD;
        }
        public ResourceData(ResourceData dat)
        {
            // Only Set fills the fields; the parameterless constructor is not run.
            Set(dat);
        }

        /// <summary>
        /// 情報のセット.
        /// </summary>
        public void Set(ResourceData dat)
        {
            // Copying through dat's getters brings the values over already clamped.
            _now = dat.now;
            _add = dat.add;
            _reward = dat.reward;
        }
    }
}
