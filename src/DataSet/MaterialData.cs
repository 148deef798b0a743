using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// レシピの素材 (アイテムIDと必要数)
    /// </summary>
    [DataContractAttribute]
    public class MaterialData : DataSetBase
    {
        [DataMemberAttribute] protected string _id;     // アイテムID
        [DataMemberAttribute] protected int _cost;      // 必要数

        public MaterialData()
        {
            this._id = DataSetDef.NULL;
            this._cost = 0;
        }

        [IgnoreDataMember] public string id { get { return this._id; } set { this._id = value; } }
        [IgnoreDataMember] public int cost { get { return this._cost; } set { this._cost = value; } }
    }
}
