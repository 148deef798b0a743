/*
 * Holds one medal entry of master data (index, symbol, name, image, comment, price, rank and
 * limit), serialized as DataContract members; LDMedalDataSet is its container type built on
 * LDDataSetBase.
 */
using UnityEngine;
using System.Runtime.Serialization;

using DataSet;

namespace DataSet {
    public class LDMedalDataSet : LDDataSetBase<LDMedalDataSet, MedalDataSet>{}

    [DataContract]
    public class MedalDataSet : DataSetBase {
        [DataMember] public int index;
        [DataMember] public string symbol;
        [DataMember] public string name;
        [DataMember] public string image;
        [DataMember] public string comment;
        [DataMember] public int price;
        [DataMember] public int rank;
        [DataMember] public int limit;

        /// <summary>
        /// New entries start with DataSetDef.NONINDEX as index, DataSetDef.NULL for every string
        /// and zero for the numbers.
        /// </summary>
        public MedalDataSet() {
            this.index = DataSetDef.NONINDEX;
            this.name = DataSetDef.NULL;
            this.symbol = DataSetDef.NULL;
            this.image = DataSetDef.NULL;
            this.comment = DataSetDef.NULL;
            this.price = 0;
            this.rank = 0;
            this.limit = 0;
        }

        public MedalDataSet(MedalDataSet dat) {
            this.Set(dat);
        }
        /// <summary>
        /// Copies all eight fields; they are strings or ints, so the copy shares nothing mutable
        /// with dat.
        /// </summary>
        public void Set(MedalDataSet dat) {
            this.index = dat.index;
            this.name = dat.name;
            this.symbol = dat.symbol;
            this.image = dat.image;
            this.comment = dat.comment;
            this.price = dat.price;
            this.rank = dat.rank;
            this.limit = dat.limit;
        }
    }
}
