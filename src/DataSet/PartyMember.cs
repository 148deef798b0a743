/*
 * Stores one party member's character ID, level, equipped weapon, AI value and mark flag as
 * serialized fields behind plain get/set properties.
 */
using System.Runtime.Serialization;
using UnityEngine;

namespace DataSet
{
	[DataContract]
	public class PartyMember : DataSetBase
	{
		[DataMember] protected string  			_id;												// ID(キャラクターID)
		[DataMember] protected int					_level;											// Level
		[DataMember] protected string  			_weapon;											// 装備武器
		[DataMember] protected int					_ai;												// Ai
		[DataMember] protected bool					_mark;											// Mark
		/// <summary>
		/// A new member has no character or weapon (DataSetDef.NULL), level 0, AI 0 and the mark
		/// set.
		/// </summary>
		public PartyMember()
		{
			_id		 = DataSetDef.NULL;
			_level		 = 0;
			_weapon	 = DataSetDef.NULL;
			_ai			 = 0;
			_mark		 = true;
		}
		/// <summary>
		/// Copies each value through dat's properties.
		/// </summary>
		public PartyMember( PartyMember dat )
		{
			_id		 = dat.id;
			_level		 = dat.level;
			_weapon	 = dat.weapon;
			_ai			 = dat.ai;
			_mark		 = dat.mark;
		}
		[IgnoreDataMember] public string id { set {_id = value;} get {return _id;} }
		[IgnoreDataMember] public int level { set {_level = value;} get {return _level;} }
		[IgnoreDataMember] public string weapon { set {_weapon = value;} get {return _weapon;} }
		[IgnoreDataMember] public int ai { set {_ai = value;} get {return _ai;} }
		[IgnoreDataMember] public bool mark { set {_mark = value;} get {return _mark;} }
	}
}
