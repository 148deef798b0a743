/*
 * Holds one unit's definition record, split into a general group, an RPG group and an SLG group.
 * Each field is persisted through a DataMember backing field and exposed by a plain get/set
 * property that neither clamps nor replaces nulls. The default constructor fills the general
 * fields from DataSetDef defaults, then calls InitRPG and InitSLG for the other two groups. The
 * copy constructor and Set copy the general fields, then call SetRPG and SetSLG. POW, DEF, SPD,
 * WIS and HP are derived from basic, and GetBasic and GetBasicAD package them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
[DataContract]
public class UnitDataSet : DataSetBase
{
	#region//JSON
	//	index
	[DataMember] protected int _index;
	/// <summary>
	/// LDUnitDataSet.GetUnit matches this against a unit's baseIndex, and the default constructor
	/// starts it at DataSetDef.NONINDEX.
	/// </summary>
	[IgnoreDataMember]
	public int index {
		get{ return this._index; }
		set { this._index = value; }
	}

	//	id
	[DataMember] protected string _id;
	/// <summary>
	/// The constructor defaults this to DataSetDef.NULL, but unlike DiviData.id this property
	/// performs no null substitution, so an assigned null stays null.
	/// </summary>
	[IgnoreDataMember]
	public string id {
		get{ return this._id; }
		set { this._id = value; }
	}

	//	名前
	[DataMember] protected string _name;
	[IgnoreDataMember]
	public string name {
		get{ return this._name; }
		set { this._name = value; }
	}

	//	探索レシピ
	[DataMember] private string _recipe;
	[IgnoreDataMember]
	public string recipe {
		get{ return this._recipe; }
		set { this._recipe = value; }
	}

	//	ドロップ元
	[DataMember] private int _mother;
	[IgnoreDataMember]
	public int mother {
		get{ return this._mother; }
		set { this._mother = value; }
	}

	//	タイプ
	[DataMember] protected string _type;
	[IgnoreDataMember]
	public string type {
		get{ return this._type; }
		set { this._type = value; }
	}

	//	造形カテゴリ
	[DataMember] protected string _category;
	[IgnoreDataMember]
	public string category {
		get{ return this._category; }
		set { this._category = value; }
	}

	//	ランク
	[DataMember] protected int _rank;
	[IgnoreDataMember]
	public int rank {
		get{ return this._rank; }
		set { this._rank = value; }
	}

	//	成長パターン
	[DataMember] protected string _growth;
	[IgnoreDataMember]
	public string growth {
		get{ return this._growth; }
		set { this._growth = value; }
	}

	//	レベルアップのLfコスト
	[DataMember] protected int _cost;
	[IgnoreDataMember]
	public int cost {
		get{ return this._cost; }
		set { this._cost = value; }
	}

	//	職業ＩＤ
	[DataMember] protected int _job;
	[IgnoreDataMember]
	public int job {
		get{ return this._job; }
		set { this._job = value; }
	}

	//	給料
	[DataMember] private int _pay;
	[IgnoreDataMember]
	public int pay {
		get{ return this._pay; }
		set { this._pay = value; }
	}

	//	リンク元	
	[DataMember] protected List<int> _divine;
	[IgnoreDataMember]
	public List<int> divine {
		get{ return this._divine; }
		set { this._divine = value; }
	}

	//	基礎能力
	[DataMember] protected AbilityBase _basic;
	/// <summary>
	/// Source of the derived stats POW, DEF, SPD, WIS and HP. The default constructor creates a
	/// fresh AbilityBase, so those stats can be read right after construction, but assigning null
	/// here makes them throw.
	/// </summary>
	[IgnoreDataMember]
	public AbilityBase basic {
		get{ return this._basic; }
		set { this._basic = value; }
	}

	//	装備スロット数
	[DataMember] protected int _equipSlot;
	[IgnoreDataMember]
	public int equipSlot {
		get{ return this._equipSlot; }
		set { this._equipSlot = value; }
	}

	//	装備品
	[DataMember] protected List<int> _equipID;
	[IgnoreDataMember]
	public List<int> equipID {
		get{ return this._equipID; }
		set { this._equipID = value; }
	}	

	//	種族
	[DataMember] protected string _tribe;
	[IgnoreDataMember]
	public string tribe {
		get{ return this._tribe; }
		set { this._tribe = value; }
	}

	//	特徴
	[DataMember] protected string _special;
	[IgnoreDataMember]
	public string special {
		get{ return this._special; }
		set { this._special = value; }
	}	

	//	etc	
	[DataMember] protected string _comment;
	[IgnoreDataMember]
	public string comment {
		get{ return this._comment; }
		set { this._comment = value; }
	}	

	//	攻撃表現
	[DataMember] protected List<string> _attack;
	[IgnoreDataMember]
	public List<string> attack {
		get{ return this._attack; }
		set { this._attack = value; }
	}	

	//	スクリプト
	[DataMember] protected List<string> _script;
	[IgnoreDataMember]
	public List<string> script {
		get{ return this._script; }
		set { this._script = value; }
	}	

	//	勝利メッセージ
	[DataMember] protected List<string> _winComm;
	[IgnoreDataMember]
	public List<string> winComm {
		get{ return this._winComm; }
		set { this._winComm = value; }
	}	

	//	登場メッセージ
	[DataMember] protected string _entryComm;
	[IgnoreDataMember]
	public string entryComm {
		get{ return this._entryComm; }
		set { this._entryComm = value; }
	}	

	//	効果
	[DataMember] protected List<string> _effects;
	[IgnoreDataMember]
	public List<string> effects {
		get{ return this._effects; }
		set { this._effects = value; }
	}	

	//	備考欄
	[DataMember] protected string _memo;
	[IgnoreDataMember]
	public string memo {
		get{ return this._memo; }
		set { this._memo = value; }
	}

	//	オフセット
	[DataMember] protected List<int> _offset;
	[IgnoreDataMember]
	public List<int> offset {
		get{ return this._offset; }
		set { this._offset = value; }
	}

	//	キャラクターサイズ
	[DataMember] protected string _size;
	[IgnoreDataMember]
	public string size {
		get{ return this._size; }
		set { this._size = value; }
	}

	#endregion

	/// <summary>
	/// Assigns the general fields first, then InitRPG and InitSLG set up the other two groups. No
	/// field initializers exist, so without those two calls the group lists would stay null and the
	/// ints zero.
	/// </summary>
	public UnitDataSet () {
		this._index = DataSetDef.NONINDEX;
		this._id = DataSetDef.NULL;
		this._name = DataSetDef.NULL;
		this._recipe = DataSetDef.NULL;
		this._mother = DataSetDef.MIN_UNITDATASET_MOTHER;
		this._type = DataSetDef.NULL;
		this._category = DataSetDef.NULL;
		this._rank = DataSetDef.MIN_UNITDATASET_RANK;
		this._growth = DataSetDef.NULL;
		this._cost = DataSetDef.MIN_UNITDATASET_COST;
		this._job = DataSetDef.MIN_JOB;
		this._pay = DataSetDef.MIN_PAY;
		this._divine = DataSetDef.SetInitialize <int> (DataSetDef.UNITDATASET_DIVINE, DataSetDef.MIN_DIVINE);
		this._tribe = DataSetDef.NULL;
		this._special = DataSetDef.NULL;
		this._basic = new AbilityBase();
		this._equipSlot = DataSetDef.MIN_UNITDATASET_EQUIPSLOT;
		this._equipID = DataSetDef.SetInitialize <int> (DataSetDef.UNITDATASET_EQUIPID, DataSetDef.NONINDEX);
		this._comment = DataSetDef.NULL;
		this._attack = DataSetDef.SetInitialize <string> (DataSetDef.UNITDATASET_ATTACK, DataSetDef.NULL);
		this._script = DataSetDef.SetInitialize <string> (DataSetDef.UNITDATASET_SCRIPT, DataSetDef.NULL);
		this._winComm = DataSetDef.SetInitialize <string> (DataSetDef.UNITDATASET_WINCOMM, DataSetDef.NULL);
		this._entryComm = DataSetDef.NULL;
		this._effects = DataSetDef.SetInitialize <string> (DataSetDef.UNITDATASET_EFFECTS, DataSetDef.NULL);
		this._memo = DataSetDef.NULL;
		this._size = DataSetDef.NULL;
		this._offset = DataSetDef.SetInitialize <int> (DataSetDef.UNITDATASET_OFFSET, 0);

		InitRPG ();
		InitSLG ();
	}

	/// <summary>
	/// Does not run the default initialization. Set writes every field, including the RPG and SLG
	/// groups through SetRPG and SetSLG. A null dat throws NullReferenceException.
	/// </summary>
	public UnitDataSet (UnitDataSet dat) {
		Set (dat);
	}

	/// <summary>
	/// Strings and ints are assigned directly. Int and string lists go through DataSetDef.ListCopy,
	/// and basic gets a new AbilityBase built from dat's, so after Set the two instances hold
	/// different AbilityBase objects.
	/// </summary>
	public void Set (UnitDataSet dat) {
		this._index = dat.index;
		this._id = dat.id;
		this._name = dat.name;
		this._recipe = dat.recipe;
		this._mother = dat.mother;
		this._type = dat.type;
		this._category = dat.category;
		this._rank = dat.rank;
		this._growth = dat.growth;
		this._cost = dat.cost;
		this._job = dat.job;
		this._pay = dat.pay;
		this._divine = DataSetDef.ListCopy <int> (dat.divine);
		this._tribe = dat.tribe;
		this._special = dat.special;
		this._basic = new AbilityBase(dat.basic);
		this._equipSlot = dat.equipSlot;
		this._equipID = DataSetDef.ListCopy <int> (dat.equipID);
		this._comment = dat.comment;
		this._attack = DataSetDef.ListCopy <string> (dat.attack);
		this._script = DataSetDef.ListCopy <string> (dat.script);
		this._winComm = DataSetDef.ListCopy <string> (dat.winComm);
		this._entryComm = dat.entryComm;
		this._effects = DataSetDef.ListCopy <string> (dat.effects);
		this._memo = dat.memo;
		this._size = dat.size;
		this._offset = DataSetDef.ListCopy <int> (dat.offset);

		// The group setters run after the general fields and are also public, so one group can be
		// refreshed from another instance without touching the rest.
		SetRPG (dat);
		SetSLG (dat);
	}


#region//RPG

	#region//JSON
	//	総合能力
	[DataMember] protected AbilityBase _statusGrowth;
	/// <summary>
	/// A separate AbilityBase from basic; none of the derived stats in this class read it.
	/// </summary>
	[IgnoreDataMember]
	public AbilityBase statusGrowth {
		get{ return this._statusGrowth; }
		set { this._statusGrowth = value; }
	}

	//	持っている能力
	[DataMember] protected List<SkillData> _ability;
	[IgnoreDataMember]
	public List<SkillData> ability {
		get{ return this._ability; }
		set { this._ability = value; }
	}

	//	戦法
	[DataMember] protected List<TacticsData> _active;
	[IgnoreDataMember]
	public List<TacticsData> active {
		get{ return this._active; }
		set { this._active = value; }
	}

	//	AIパターン
	[DataMember] protected int _ai;
	[IgnoreDataMember]
	public int ai {
		get{ return this._ai; }
		set { this._ai = value; }
	}

	//	属性耐性
	[DataMember] protected List<int> _resist;
	[IgnoreDataMember]
	public List<int> resist {
		get{ return this._resist; }
		set { this._resist = value; }
	}

	//	属性
	[DataMember] protected List<int> _attribute;
	[IgnoreDataMember]
	public List<int> attribute {
		get{ return this._attribute; }
		set { this._attribute = value; }
	}

	//	画像
	[DataMember] protected string _image;
	[IgnoreDataMember]
	public string image {
		get{ return this._image; }
		set { this._image = value; }
	}

	//	使用許可
	[DataMember] protected string _permission;
	[IgnoreDataMember]
	public string permission {
		get{ return this._permission; }
		set { this._permission = value; }
	}

	#endregion

	/// <summary>
	/// Resets only the RPG group to its defaults and leaves the general and SLG fields as they are,
	/// so it can clear just this group after construction.
	/// </summary>
	public void InitRPG () {
		this._statusGrowth = new AbilityBase();
		this._ability = DataSetDef.SetInitialize<SkillData> (DataSetDef.UNITDATASET_ABILITY);
		this._active = DataSetDef.SetInitialize<TacticsData> (DataSetDef.UNITDATASET_ACTIVE);
		this._ai = DataSetDef.INIT_UNITDATASET_AI;
		this._resist = DataSetDef.SetInitialize <int> (DataSetDef.UNITDATASET_RESIST, 0);
		this._attribute = DataSetDef.SetInitialize <int> (DataSetDef.UNITDATASET_ATTRIBUTE, 0);
		this._image = DataSetDef.NULL;
		this._permission = DataSetDef.NULL;
	}

	/// <summary>
	/// Delegates to SetRPG, so this overload copies the RPG group from dat instead of resetting it.
	/// </summary>
	public void InitRPG (UnitDataSet dat) {
		SetRPG (dat);
	}

	/// <summary>
	/// ability and active go through ListClassCopy and statusGrowth gets a new AbilityBase built
	/// from dat's. resist and attribute use ListCopy, while image and permission are assigned
	/// directly.
	/// </summary>
	public void SetRPG (UnitDataSet dat) {
		this._statusGrowth = new AbilityBase(dat.statusGrowth);
		this._ability = DataSetDef.ListClassCopy <SkillData> (dat.ability);
		this._active = DataSetDef.ListClassCopy <TacticsData> (dat.active);
		this._ai = dat.ai;
		this._resist = DataSetDef.ListCopy <int> (dat.resist);
		this._attribute = DataSetDef.ListCopy <int> (dat.attribute);
		this._image = dat.image;
		this._permission = dat.permission;
	}

#endregion

#region//SLG

	#region//JSON

	//	戦法戦術スキル
	[DataMember] protected List<SkillData> _skillBase;
	[IgnoreDataMember]
	public List<SkillData> skillBase {
		get{ return this._skillBase; }
		set { this._skillBase = value; }
	}

	//	首領スキル
	[DataMember] protected List<SkillData> _leader;
	[IgnoreDataMember]
	public List<SkillData> leader {
		get{ return this._leader; }
		set { this._leader = value; }
	}

	//	戦術ＩＤ
	[DataMember] protected List<TacticsData> _tactics;
	/// <summary>
	/// Kept apart from the RPG active list even though both hold TacticsData; only InitSLG and
	/// SetSLG manage it.
	/// </summary>
	[IgnoreDataMember]
	public List<TacticsData> tactics {
		get{ return this._tactics; }
		set { this._tactics = value; }
	}

	//	施策タイプ
	[DataMember] protected int _policy;
	[IgnoreDataMember]
	public int policy {
		get{ return this._policy; }
		set { this._policy = value; }
	}

	//	陣営タイプ
	[DataMember] protected int _alignment;
	[IgnoreDataMember]
	public int alignment {
		get{ return this._alignment; }
		set { this._alignment = value; }
	}

	//	内政スキル
	[DataMember] protected List<SkillData> _administration;
	[IgnoreDataMember]
	public List<SkillData> administration {
		get{ return this._administration; }
		set { this._administration = value; }
	}

	//	移動系スキル
	[DataMember] protected List<SkillData> _movement;
	[IgnoreDataMember]
	public List<SkillData> movement {
		get{ return this._movement; }
		set { this._movement = value; }
	}

	//	援護系スキル
	[DataMember] protected List<SkillData> _assist;
	[IgnoreDataMember]
	public List<SkillData> assist {
		get{ return this._assist; }
		set { this._assist = value; }
	}

	//	キャラクター演出
	[DataMember] protected int _effectType;
	[IgnoreDataMember]
	public int effectType {
		get{ return this._effectType; }
		set { this._effectType = value; }
	}

	//	内政モーション画像
	[DataMember] protected List<string> _image1;
	[IgnoreDataMember]
	public List<string> image1 {
		get{ return this._image1; }
		set { this._image1 = value; }
	}

	#endregion

	//	戦力
	[IgnoreDataMember]
	public int POW { get{ return (int)(this.basic.pow * ExtraConstants.STATUS_CORRECTION); } }
	//	防御
	[IgnoreDataMember]
	public int DEF { get{ return (int)(this.basic.def * ExtraConstants.STATUS_CORRECTION); } }
	//	術力
	[IgnoreDataMember]
	public int SPD { get{ return (int)(this.basic.tec * ExtraConstants.STATUS_CORRECTION); } }
	//	精神
	[IgnoreDataMember]
	public int WIS { get{ return (int)(this.basic.mnd * ExtraConstants.STATUS_CORRECTION); } }
		
	//	生命力
	[IgnoreDataMember]
	public int HP { get{ return this.basic.hp; } }

	/// <summary>
	/// Resets only the SLG group. The five SkillData lists and tactics are built by SetInitialize
	/// with their UNITDATASET constants, and policy, alignment and effectType start at their
	/// DataSetDef minimums.
	/// </summary>
	public void InitSLG () {
		this._skillBase = DataSetDef.SetInitialize<SkillData> (DataSetDef.UNITDATASET_SKILLBASE);
		this._leader = DataSetDef.SetInitialize<SkillData> (DataSetDef.UNITDATASET_LEADER);
		this._tactics = DataSetDef.SetInitialize<TacticsData> (DataSetDef.UNITDATASET_TACTICS);
		this._policy = DataSetDef.MIN_UNITDATASET_POLICY;
		this._alignment = DataSetDef.MIN_UNITDATASET_ALIGNMENT;
		this._administration = DataSetDef.SetInitialize<SkillData> (DataSetDef.UNITDATASET_ADMINISTRATION);
		this._movement = DataSetDef.SetInitialize<SkillData> (DataSetDef.UNITDATASET_MOVEMENT);
		this._assist = DataSetDef.SetInitialize<SkillData> (DataSetDef.UNITDATASET_ASSIST);
		this._effectType = DataSetDef.MIN_UNITDATASET_EFFECTTYPE;
		this._image1 = DataSetDef.SetInitialize <string> (DataSetDef.UNITDATASET_IMAGE1, DataSetDef.NULL);
	}

	/// <summary>
	/// Delegates to SetSLG, so this overload copies the SLG group rather than resetting it.
	/// </summary>
	public void InitSLG (UnitDataSet dat) {
		SetSLG (dat);
	}

	/// <summary>
	/// Mirrors SetRPG: SkillData and TacticsData lists go through ListClassCopy, image1 goes
	/// through ListCopy, and the ints are assigned.
	/// </summary>
	public void SetSLG (UnitDataSet dat) {
		this._skillBase = DataSetDef.ListClassCopy <SkillData> (dat.skillBase);
		this._leader = DataSetDef.ListClassCopy <SkillData> (dat.leader);
		this._tactics = DataSetDef.ListClassCopy <TacticsData> (dat.tactics);
		this._policy = dat.policy;
		this._alignment = dat.alignment;
		this._administration = DataSetDef.ListClassCopy <SkillData> (dat.administration);
		this._movement = DataSetDef.ListClassCopy <SkillData> (dat.movement);
		this._assist = DataSetDef.ListClassCopy <SkillData> (dat.assist);
		this._effectType = dat.effectType;
		this._image1 = DataSetDef.ListCopy <string> (dat.image1);
	}

	/// <summary>
	/// POW, DEF, SPD and WIS each multiply a basic field by STATUS_CORRECTION and truncate to int;
	/// SPD reads basic.tec and WIS reads basic.mnd. For example, a pow of 45 with a correction of
	/// 1.5 gives 67.5, which becomes 67. HP is left out, and a new list is built on every call.
	/// </summary>
	public List<int> GetBasic () {
		List<int> stats = new List<int> ();
		stats.Add (POW);
		stats.Add (DEF);
		stats.Add (SPD);
		stats.Add (WIS);
		return stats;
	}

	/// <summary>
	/// Packs the same four scaled stats plus the unscaled basic.hp into a new AbilityBase, passing
	/// 0 as the sixth constructor argument.
	/// </summary>
	public AbilityBase GetBasicAD () {
		return new AbilityBase (
			POW,
			DEF,
			SPD,
			WIS,
			HP,
			0
		);
	}
#endregion

}	// UnitDataSet	
}
