/*
 * Specializes the generic LDDataSetBase for PassiveDataSet records and adds no members of its own.
 */
using UnityEngine;

namespace DataSet
{
    /// <summary>
    /// パッシブマスターデータ
    /// </summary>
    public class LDPassiveDataSet : LDDataSetBase<LDPassiveDataSet, PassiveDataSet>
    {
        public LDPassiveDataSet() : base() { }
    }
}
