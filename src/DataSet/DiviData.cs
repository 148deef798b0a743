/*
 * Holds an id, a level and a list of item counts. Each getter normalizes its field in place: a
 * null id becomes DataSetDef.NULL, and level and items are clamped to DataSetDef ranges. Set
 * copies another instance through those getters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace DataSet
{
[DataContract]
public class DiviData : DataSetBase
{
	public DiviData () {
		this._id = DataSetDef.NULL;
		this._level = DataSetDef.MIN_DIVIDATA_LEVEL;
		this._items = DataSetDef.SetInitialize <int> (DataSetDef.DIVIDATA_ITEMS, DataSetDef.MIN_DIVIDATA_ITEMS);
	}
	public DiviData (DiviData dat) {
		Set (dat);
	}

	//	id
	[DataMember] private string _id;
	//	レベル
	[DataMember] private int _level;
	//	ロード用アイテムリスト
	[DataMember] private List <int> _items;
	/// <summary>
	/// The ?? assignment stores DataSetDef.NULL into _id on the first read after it was null, so
	/// later reads and serialization see that value.
	/// </summary>
	[IgnoreDataMember] public string id { get{ return this._id = this._id ?? DataSetDef.NULL; } set { this._id = value; } }
	//	レベル
	[IgnoreDataMember] public int level {
		get{ 
			this._level = Math.Min (DataSetDef.MAX_DIVIDATA_LEVEL, Math.Max (DataSetDef.MIN_DIVIDATA_LEVEL, this._level)); 
			return this._level; 
		} 
		set { this._level = value; }
	}
	//	ロード用アイテムの個数
	[IgnoreDataMember] public List <int> items { 
		get { 
			this._items = DataSetDef.SetList <int> (this._items, DataSetDef.DIVIDATA_ITEMS, DataSetDef.MIN_DIVIDATA_ITEMS);
			for (int i = 0; i < this._items.Count; i++) {
				this._items [i] = Math.Min (DataSetDef.MAX_DIVIDATA_ITEMS, Math.Max (DataSetDef.MIN_DIVIDATA_ITEMS, this._items [i]));
			}
			return this._items; 
		} 
		set { this._items = value; }
	}

	public void Set (DiviData dat) {
		this._id = dat.id;
		this._level = dat.level;
		this._items = DataSetDef.ListCopy <int> (dat.items);
	}
}	// DiviData
}
