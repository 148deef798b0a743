/*
 * Drop reward records: each DropDataSet holds an index, id, experience, gold, per-resource amounts
 * and a list of DropItem, serialized under DataContract rules. LDDropDataSet selects several
 * records by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// ドロップ報酬用データ
/// </summary>
namespace DataSet
{
	public class LDDropDataSet : LDDataSetBase<LDDropDataSet, DropDataSet>
	{
		public LDDropDataSet() { }

		/// <summary>
		/// 排出アイテム取得
		/// </summary>
		public List<DropDataSet> GetDropData(List<string> ids)
		{
			// Keeps every record whose id equals some string in ids; ids that match no record add
			// nothing.
			return FindAll (a => ids.Find (b => b == a.id) != null);
		}
	}

	/// <summary>
	/// ドロップデータ
	/// </summary>
	[DataContract]
	public class DropDataSet : DataSetBase
	{
		[DataMember]
		protected int    _index;			// シリアル値
		[DataMember]
		protected string _id;			// id
		[DataMember]
		protected int    _exp;			// 獲得VP
		[DataMember]
		protected int    _gold;			// GOLD
		[DataMember]
		protected List<int> _resource;	// 資源

		[DataMember]
		protected List<DropItem> _drops;	// ドロップアイテム

		public DropDataSet() 
		{
			// A new record starts with the NONINDEX and DataSetDef.NULL markers and zero rewards.
			// Its resource and drop lists are sized by DROPDATASET_RESOURCE and DROPDATASET_DROPS.
			_index = DataSetDef.NONINDEX;
			_id = DataSetDef.NULL;
			_exp = 0;
			_gold = 0;
			_resource = DataSetDef.SetInitialize (DataSetDef.DROPDATASET_RESOURCE, 0);
			_drops = DataSetDef.SetInitialize<DropItem> (DataSetDef.DROPDATASET_DROPS);
		}

		public DropDataSet(DropDataSet dat) 
		{
			// Does no defaulting of its own; every field comes from dat through Set.
			Set (dat);
		}

		[IgnoreDataMember]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}

		[IgnoreDataMember]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}

		[IgnoreDataMember]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}

		[IgnoreDataMember]
		public int gold
		{
			get { return _gold; }
			set { _gold = value; }
		}

		[IgnoreDataMember]
		public List<int> resource
		{
			get { return _resource; }
			set { _resource = value; }
		}

		[IgnoreDataMember]
		public List<DropItem> drops
		{
			get { return _drops; }
			set { _drops = value; }
		}

		/// <summary>
		/// 複製
		/// </summary>
		public void Set(DropDataSet dat)
		{
			_index     = dat.index;
			_id        = dat.id;
			_exp       = dat.exp;
			_gold      = dat.gold;

			// The lists go through DataSetDef.ListCopy and ListClassCopy instead of being assigned
			// directly from dat.
			_resource  = DataSetDef.ListCopy (dat.resource);
			_drops     = DataSetDef.ListClassCopy (dat.drops);
		}
	}
}
