/*
 * Defines equipment records. EquipData holds an index, a name, an equipment type id and a
 * "possible" string, and it can be filled from another EquipData or from an ItemDataSet. EquipType
 * stores one clamped id and derives its display name from a fixed string table.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

namespace DataSet
{
    [DataContract]
    public class EquipData : DataSetBase
    {
        [DataMember] protected int _index;
        [DataMember] protected string _name;

        [DataMember] protected int _equipID;
        [DataMember] protected string _possible;

        public EquipData()
        {
            _index = DataSetDef.NONINDEX;
            _name = DataSetDef.NULL;

            _equipID = DataSetDef.NON_EQUIPDATA_EQUIPID;
            _possible = DataSetDef.NULL;
        }

        public EquipData(EquipData dat)
        {
            Set(dat);
        }

        [IgnoreDataMember]
        public int index
        {
            // Clamps to NONINDEX through MAXINDEX and stores the clamped value back.
            get { return _index = Math.Min(DataSetDef.MAXINDEX, Math.Max(DataSetDef.NONINDEX, _index)); }
            set { _index = value; }
        }

        [IgnoreDataMember]
        public string name
        {
            // Null is replaced by DataSetDef.NULL and kept, so callers never receive null.
            get { return _name = _name ?? DataSetDef.NULL; }
            set { _name = value; }
        }

        [IgnoreDataMember]
        public int equipID
        {
            get { return _equipID; }
            set { _equipID = value; }
        }

        [IgnoreDataMember]
        public string possible
        {
            get { return _possible = _possible ?? DataSetDef.NULL; }
            set { _possible = value; }
        }


        public void Set(EquipData dat)
        {
            _index = dat.index;
            _name = dat.name;

            _equipID = dat.equipID;
            _possible = dat.possible;
        }

        /// <summary>
        /// Takes the type id and its derived name from the item's equipType, so _possible becomes
        /// the type's table name.
        /// </summary>
        public void Set(ItemDataSet dat)
        {
            _index = dat.index;
            _name = dat.name;
            _equipID = dat.equipType.id;
            _possible = dat.equipType.name;
        }
    }



    /// <summary>
    /// Only _id is serialized; the name is always looked up again from it.
    /// </summary>
    [DataContract]
    public class EquipType : DataSetBase
    {
        [DataMember] private int _id;


        public EquipType()
        {
            _id = DataSetDef.MIN_EQUIPTYPE_ID;
        }

        public EquipType(EquipType dat)
        {
            Set(dat);
        }

        [IgnoreDataMember]
        public int id
        {
            // Clamping to MIN_EQUIPTYPE_ID through MAX_EQUIPTYPE_ID keeps the name lookup's index
            // within that range.
            get { return _id = Math.Min(DataSetDef.MAX_EQUIPTYPE_ID, Math.Max(DataSetDef.MIN_EQUIPTYPE_ID, _id)); }
            set { _id = value; }
        }

        [IgnoreDataMember]
        public string name
        {
            // Read-only and indexed by the clamped id. For example, an out-of-range stored id
            // reads the name at the nearest bound.
            get { return DataSetDef.STR_EQUIPTYPE_NAME[id]; }
        }

        public void Set(EquipType dat)
        {
            _id = dat.id;
        }
    }
}
