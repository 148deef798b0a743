using System.Runtime.Serialization;

namespace DataSet
{
	/// <summary>
	/// ドロップアイテム (id, 名前, 確率(千分率), 個数)
	/// </summary>
	[DataContract]
	public class DropItem : DataSetBase
	{
		[DataMember]
		protected string _id;		// アイテムID
		[DataMember]
		protected string _name;		// 名前
		[DataMember]
		protected int    _rate;		// 確率
		[DataMember]
		protected int    _number;	// 個数

		public DropItem()
		{
			_id = DataSetDef.NULL;
			_name = DataSetDef.NULL;
			// A new drop has rate 0 and number 0 until set.
			_rate = 0;
			_number = 0;
		}

		public DropItem(DropItem dat)
		{
			// Copies through the properties; a null dat throws NullReferenceException.
			_id = dat.id;
			_name = dat.name;
			_rate = dat.rate;
			_number = dat.number;
		}

		[IgnoreDataMember] public string id { get { return _id; } set { _id = value; } }
		[IgnoreDataMember] public string name { get { return _name; } set { _name = value; } }
		[IgnoreDataMember] public int rate { get { return _rate; } set { _rate = value; } }
		[IgnoreDataMember] public int number { get { return _number; } set { _number = value; } }
	}
}
