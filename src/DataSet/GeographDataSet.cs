/*
 * Holds one Geograph entry of master data: an ID, name, type, image names, effect values, memo
 * text and a wall value. The private fields are the DataContract members, while the public
 * properties are marked to be ignored, so only the fields are serialized. Set copies another entry
 * field by field, and the two wall methods turn the stored wall value into player and enemy
 * figures.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

using DataSet;

namespace DataSet {
    public class LDGeographDataSet : LDDataSetBase<LDGeographDataSet, GeographDataSet> {
	}

	[DataContract]
	public class GeographDataSet : DataSetBase
	{
		//this._id : ID of Geograph dataset
		//this._name : Name of Geograph dataset
		//this._type : type of Geograph dataset
		//this._image : image names of Geograph dataset
		//this._effect : effect values of Geograph dataset
		//this._memo : Comment of Geograph dataset

		[DataMember] private string _id;
		[DataMember] private string _name;
		[DataMember] private int _type;
		[DataMember] private List<string> _image;
		[DataMember] private List<int> _effect;
		[DataMember] private string _memo;
		/// <summary>
		/// Base figure read by both wall methods; a new entry starts at 0.
		/// </summary>
		[DataMember] private int _wall;


		public GeographDataSet() {
			this._id = DataSetDef.NULL;
			this._name = DataSetDef.NULL;
			this._type = DataSetDef.MIN_GEOGRAPHDATASET_TYPE;
			// The image and effect lists start pre-sized to DataSetDef counts, filled with
			// DataSetDef.NULL and 0 respectively.
			this._image = DataSetDef.SetInitialize(DataSetDef.GEOGRAPHDATASET_IMAGE, DataSetDef.NULL);
			this._effect = DataSetDef.SetInitialize(DataSetDef.GEOGRAPHDATASET_EFFECT, 0);
			this._memo = DataSetDef.NULL;
			this._wall = 0;

		}
		public GeographDataSet(GeographDataSet dat) {
			this.Set(dat);
		}
		[IgnoreDataMember]
		public string id {
			get { return _id; }
			set { _id = value; }
		}
		[IgnoreDataMember]
		public string name {
			get { return _name; }
			set { _name = value; }
		}
		[IgnoreDataMember]
		public int type {
			get { return _type; }
			set { _type = value; }
		}
		[IgnoreDataMember]
		public List<string> image {
			get { return _image; }
			set { _image = value; }
		}
		[IgnoreDataMember]
		public List<int> effect {
			get { return _effect; }
			set { _effect = value; }
		}
		[IgnoreDataMember]
		public string memo {
			get { return _memo; }
			set { _memo = value; }
		}
		[IgnoreDataMember]
		public int wall {
			get { return _wall; }
			set { _wall = value; }
		}

		public void Set(GeographDataSet dat) {
			this._id = dat.id;
			this._name = dat.name;
			this._type = dat.type;
			this._image = DataSetDef.ListCopy(dat.image);
			this._effect = DataSetDef.ListCopy(dat.effect);
			this._memo = dat.memo;
			this._wall = dat.wall;
		}

		/// <summary>
		/// The player wall is a plain sum: wall 30 with dat 5 gives 35.
		/// </summary>
		public int GetWallPlayer(int dat = 0) {
			decimal wall = (decimal)this._wall;
			decimal lv = (decimal)dat;
			int result = this._wall + dat;
			return result;
		}
		/// <summary>
		/// The enemy wall is computed in decimal as wall times half of dif1, plus 50 per dif2, then
		/// truncated toward zero by the int cast. Wall 100, dif1 3 and dif2 2 give 150 + 100 = 250.
		/// Wall 7 with dif1 1 gives 3.5, returned as 3.
		/// </summary>
		public int GetWallEnemy(int dif1 = 0, int dif2 = 0) {
			decimal wall = (decimal)this._wall;
			decimal lv = (decimal)dif1;
			decimal type = (decimal)dif2;
			int result = (int)(wall * ( lv / new decimal(2) ) + type * new decimal(50));
			return result;
		}
	}
}
