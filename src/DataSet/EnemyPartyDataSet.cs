/*
 * Holds one enemy party record as a data-contract object. The backing fields carry [DataMember]
 * and are what gets serialized, while the public properties are excluded and simply read or write
 * those fields. New instances start from DataSetDef's NONINDEX and NULL constants, and copies are
 * made through Set, which takes the member list from DataSetDef.ListClassCopy instead of sharing
 * dat.member directly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
	[DataContract]
	public class EnemyPartyDataSet : DataSetBase
	{
		
		[DataMember]
		protected int _index;
		[DataMember]
		protected string _id;
		[DataMember]
		protected string _name;
		[DataMember]
		protected string _unique;
		[DataMember]
		protected string _music;
		[DataMember]
		protected string _stage;
		[DataMember]
		protected int _field;
		[DataMember]
		protected int _gauge;
		[DataMember]
		private int _limit;
		[DataMember]
		private bool _conditions;
		[DataMember]
		private int _attribute;
		[DataMember]
		private int _script;
		[DataMember]
		protected List<PartyMember> _member;
		
		
		
		
		/// <summary>
		/// The index and script start at DataSetDef.NONINDEX and the strings at DataSetDef.NULL.
		/// Field starts at -1, the counters at zero and conditions at false. The member list comes
		/// from DataSetDef.SetInitialize with the ENEMYPARTYDATASET_MEMBER argument.
		/// </summary>
		public EnemyPartyDataSet ()
		{
		_index = DataSetDef.NONINDEX;
		_id = DataSetDef.NULL;
		_name = DataSetDef.NULL;
		_unique = DataSetDef.NULL;
		_music = DataSetDef.NULL;
		_stage = DataSetDef.NULL;
		_field = -1;
		_gauge = 0;
		_limit = 0;
		_conditions = false;
		_attribute = 0;
		_script = DataSetDef.NONINDEX;
		_member = DataSetDef.SetInitialize<PartyMember> (DataSetDef.ENEMYPARTYDATASET_MEMBER);
		}
		
		/// <summary>
		/// Builds the copy only through Set, which assigns all thirteen fields, so nothing from the
		/// default constructor is needed. dat must not be null, because Set reads its properties
		/// straight away.
		/// </summary>
		public EnemyPartyDataSet (EnemyPartyDataSet dat)
		{
		Set (dat);
		}
		
		[IgnoreDataMember] public int index {
			set { _index = value; }
			get { return _index; }
		}
		[IgnoreDataMember] public string id {
			set { _id = value; }
			get { return _id; }
		}
		[IgnoreDataMember] public string name {
			set { _name = value; }
			get { return _name; }
		}
		[IgnoreDataMember] public string unique {
			set { _unique = value; }
			get { return _unique; }
		}
		[IgnoreDataMember] public string music {
			set { _music = value; }
			get { return _music; }
		}
		[IgnoreDataMember] public string stage {
			set { _stage = value; }
			get { return _stage; }
		}
		[IgnoreDataMember] public int field {
			set { _field = value; }
			get { return _field; }
		}
		[IgnoreDataMember] public int gauge {
			set { _gauge = value; }
			get { return _gauge; }
		}
		[IgnoreDataMember] public int limit {
			set { _limit = value; }
			get { return _limit; }
		}
		[IgnoreDataMember] public bool conditions {
			set { _conditions = value; }
			get { return _conditions; }
		}
		[IgnoreDataMember] public int attribute {
			set { _attribute = value; }
			get { return _attribute; }
		}
		[IgnoreDataMember] public int script {
			set { _script = value; }
			get { return _script; }
		}
		/// <summary>
		/// The setter stores the given list reference as is, unlike Set, which goes through
		/// ListClassCopy.
		/// </summary>
		[IgnoreDataMember] public List<PartyMember> member {
			set { _member = value; }
			get { return _member; }
		}
		
		
		public void Set (EnemyPartyDataSet dat)
		{
			_index = dat.index;
			_id = dat.id;
			_name = dat.name;
			_unique = dat.unique;
			_music = dat.music;
			_stage = dat.stage;
			_field = dat.field;
			_gauge = dat.gauge;
			_limit = dat.limit;
			_conditions = dat.conditions;
			_member = DataSetDef.ListClassCopy <PartyMember> (dat.member);
			_script = dat.script;
			_attribute = dat.attribute;
		}
	
	
	
	}

}
