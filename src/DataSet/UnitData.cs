using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
/// <summary>
/// ユニットのユーザーデータ (マスターデータ UnitDataSet を baseIndex で参照する)
/// </summary>
[DataContract]
public class UnitData : DataSetBase
{
	#region//JSON
	/// <summary>
	/// User data per unit. Master values are read through unitDatas, which is looked up lazily from
	/// _baseIndex.
	/// </summary>
	[DataMember] protected int _index;			// ユーザーデータ内のインデックス
	[DataMember] protected int _baseIndex;		// UnitDataSet のインデックス
	[DataMember] protected string _unique;		// 固有名
	[DataMember] protected int _dominion;		// 所属
	[DataMember] protected int _release;		// 解放状態
	[DataMember] protected int _standby;		// 待機状態
	[DataMember] protected int _employ;			// 産卵回数
	[DataMember] protected int _parent;			// 母体
	[DataMember] protected int _loyalty;		// 忠誠心
	[DataMember] protected int _valor;			// 勇猛度
	[DataMember] protected int _motherBonus;	// 母体ボーナス
	[DataMember] protected int _proficiency;	// 習熟度
	[DataMember] protected bool _favorite;		// お気に入り
	[DataMember] protected int _divisionIndex;	// 部隊インデックス
	[DataMember] protected int _division;		// 師団行番号
	[DataMember] protected int _location;		// 部隊内の位置
	[DataMember] protected LevelData _levelData;
	[DataMember] protected HPMPBTL _hp;
	[DataMember] protected List<AbilityBase> _statusList;
	[DataMember] protected List<int> _activeIndex;
	[DataMember] protected List<EquipData> _equips;
	[DataMember] protected List<int> _titles;
	[DataMember] protected RankingData _ranking;
	[DataMember] protected SkillConfig.SkillDataControl _skills;
	#endregion

	[IgnoreDataMember] private UnitDataSet _unitDatas;
	[IgnoreDataMember] private BattleSkillWork _work;

	public UnitData () {
		Init ();
	}

	public UnitData (UnitDataSet uds, int idx) {
		Init ();
		_index = idx;
		// Only type entry 3 of STR_UNITDATASET_TYPE gives an enemy; every other type gets
		// PLYER_DOMINION.
		_dominion = (uds.type == DataSetDef.STR_UNITDATASET_TYPE[3]) ? (int)UNIT_DOMINION.ENEMY : DataSetDef.PLYER_DOMINION;
		UpdateSet (uds);
		_dominion = (uds.type == DataSetDef.STR_UNITDATASET_TYPE[3]) ? (int)UNIT_DOMINION.ENEMY : DataSetDef.PLYER_DOMINION;
		_unique = uds.name;
		_levelData = new LevelData (uds.rank, 0, uds.growth);
		// Starts the level data at MIN_LEVELDATA_LEVEL with the master rank and growth.
		_levelData.SetExp (DataSetDef.MIN_LEVELDATA_LEVEL);
		for (int i = 0; i < _equips.Count; i++) {
			// Slots past the master's equipID list get NON_EQUIPDATA_EQUIPID.
			_equips[i].equipID = (i < uds.equipID.Count) ? uds.equipID[i] : DataSetDef.NON_EQUIPDATA_EQUIPID;
		}
		// Max HP must be set by CalcStatus before Full, or HP would fill to the old maximum.
		CalcStatus ();
		_hp.Full ();
	}

	public UnitData (UnitData dat) {
		Set (dat);
	}

	void Init () {
		_index = DataSetDef.NONINDEX;
		_baseIndex = DataSetDef.NONINDEX;
		_unique = DataSetDef.NULL;
		_dominion = DataSetDef.PLYER_DOMINION;
		_release = DataSetDef.MIN_RELEASE;
		_standby = DataSetDef.MIN_STANDBY;
		_employ = DataSetDef.INIT_EMPLOY;
		_parent = DataSetDef.NONINDEX;
		_loyalty = DataSetDef.INIT_UNITDATA_LOYALTY;
		_valor = DataSetDef.INIT_UNITDATA_VALOR;
		_motherBonus = 0;
		_proficiency = DataSetDef.MIN_UNITDATA_PROFICIENCY;
		_favorite = false;
		_divisionIndex = DataSetDef.NONINDEX;
		_division = DataSetDef.NON_UNITDATA_DIVISION;
		_location = DataSetDef.NONINDEX;
		_levelData = new LevelData ();
		_hp = new HPMPBTL ();
		_statusList = DataSetDef.SetInitialize<AbilityBase> (DataSetDef.UNITDATA_STATUSLIST);
		_activeIndex = DataSetDef.SetInitialize (DataSetDef.UNITDATASET_ACTIVE, DataSetDef.NONINDEX);
		_equips = DataSetDef.SetInitialize<EquipData> (DataSetDef.UNITDATA_EQUIPS);
		_titles = DataSetDef.SetInitialize (DataSetDef.UNITDATA_TITLES, DataSetDef.NONINDEX);
		_ranking = new RankingData ();
		_skills = new SkillConfig.SkillDataControl ();
	}

	public void Set (UnitData dat) {
		_index = dat._index;
		_baseIndex = dat._baseIndex;
		// Shares the master data reference; it is not copied.
		_unitDatas = dat._unitDatas;
		_unique = dat._unique;
		_dominion = dat._dominion;
		_release = dat._release;
		_standby = dat._standby;
		_employ = dat._employ;
		_parent = dat._parent;
		_loyalty = dat._loyalty;
		_valor = dat._valor;
		_motherBonus = dat._motherBonus;
		_proficiency = dat._proficiency;
		_favorite = dat._favorite;
		_divisionIndex = dat._divisionIndex;
		_division = dat._division;
		_location = dat._location;
		_levelData = new LevelData (dat.levelData);
		_hp = new HPMPBTL (dat.hp);
		_statusList = DataSetDef.ListClassCopy (dat.statusList);
		_activeIndex = DataSetDef.ListCopy (dat.activeIndex);
		_equips = DataSetDef.ListClassCopy (dat.equips);
		_titles = DataSetDef.ListCopy (dat.titles);
		_ranking = new RankingData (dat.ranking);
		// スキルは id と威力から作り直す (SkillBase の複製は戦闘中の参照まで複製するため)
		_skills = new SkillConfig.SkillDataControl ();
		foreach (SkillConfig.SkillBase sb in dat.skills.skills.skill) {
			_skills.AddSkillsId (sb.id, false, this, null, sb.power);
		}
	}

	/// <summary>
	/// マスターデータを差し替える
	/// </summary>
	public void UpdateSet (UnitDataSet uds) {
		_unitDatas = uds;
		_baseIndex = uds.index;
		// Must follow setting _unitDatas, because SetActiveIndex reads its active list.
		SetActiveIndex ();
	}

	/// <summary>
	/// マスターデータの戦法 (active) をアクティブスキルのインデックスにする
	/// </summary>
	void SetActiveIndex () {
		// Without save data, every active slot becomes NONINDEX.
		ActiveSkillDataControl asc = (UserDataSet.Save == null) ? null : UserDataSet.Save.activeSkill;
		for (int i = 0; i < _activeIndex.Count; i++) {
			// Slots beyond the master's active list become NONINDEX.
			string aid = (i < _unitDatas.active.Count) ? _unitDatas.active[i].id : DataSetDef.NULL;
			_activeIndex[i] = (asc == null || string.IsNullOrEmpty (aid)) ? DataSetDef.NONINDEX : asc.GetActiveSkillIndex (aid);
		}
	}

	#region//プロパティ
	[IgnoreDataMember] public int index { get { return _index; } set { _index = value; } }
	/// <summary>
	/// Clearing the cache makes the next unitDatas read look up the new index.
	/// </summary>
	[IgnoreDataMember] public int baseIndex { get { return _baseIndex; } set { _baseIndex = value; _unitDatas = null; } }

	/// <summary> マスターデータ </summary>
	[IgnoreDataMember] public UnitDataSet unitDatas {
		get {
			// A failed lookup leaves null, so the next read tries again. It stays null while
			// baseIndex is NONINDEX or the table is not loaded.
			if (_unitDatas == null && _baseIndex > DataSetDef.NONINDEX && LDUnitDataSet.Instance != null) {
				_unitDatas = LDUnitDataSet.Instance.Find (a => a.index == _baseIndex);
			}
			return _unitDatas;
		}
	}

	[IgnoreDataMember] public string id { get { return (unitDatas == null) ? DataSetDef.NULL : unitDatas.id; } }
	[IgnoreDataMember] public string unique {
		// An empty name falls back to the master name and is stored.
		get { return _unique = (string.IsNullOrEmpty (_unique) && unitDatas != null) ? unitDatas.name : (_unique ?? DataSetDef.NULL); }
		set { _unique = value; }
	}
	[IgnoreDataMember] public int dominion { get { return _dominion; } set { _dominion = value; } }
	[IgnoreDataMember] public int release {
		get { return _release = Math.Min (DataSetDef.MAX_RELEASE, Math.Max (DataSetDef.MIN_RELEASE, _release)); }
		set { _release = value; }
	}
	[IgnoreDataMember] public int standby {
		get { return _standby = Math.Min (DataSetDef.MAX_STANDBY, Math.Max (DataSetDef.MIN_STANDBY, _standby)); }
		set { _standby = value; }
	}
	[IgnoreDataMember] public int employ { get { return _employ; } set { _employ = value; } }
	[IgnoreDataMember] public int parent {
		// The lower bound is NONINDEX, so "no parent" survives clamping.
		get { return _parent = Math.Min (DataSetDef.MAX_UNITDATA_PARENT, Math.Max (DataSetDef.NONINDEX, _parent)); }
		set { _parent = value; }
	}
	[IgnoreDataMember] public int loyalty {
		get { return _loyalty = Math.Min (DataSetDef.MAX_UNITDATA_LOYALTY, Math.Max (DataSetDef.MIN_UNITDATA_LOYALTY, _loyalty)); }
		set { _loyalty = value; }
	}
	[IgnoreDataMember] public int valor {
		get { return _valor = Math.Min (DataSetDef.MAX_UNITDATA_VALOR, Math.Max (DataSetDef.MIN_UNITDATA_VALOR, _valor)); }
		set { _valor = value; }
	}
	[IgnoreDataMember] public int motherBonus { get { return _motherBonus; } set { _motherBonus = value; } }
	[IgnoreDataMember] public int proficiency {
		get { return _proficiency = Math.Min (DataSetDef.MAX_UNITDATA_PROFICIENCY, Math.Max (DataSetDef.MIN_UNITDATA_PROFICIENCY, _proficiency)); }
		set { _proficiency = value; }
	}
	[IgnoreDataMember] public bool favorite { get { return _favorite; } set { _favorite = value; } }
	[IgnoreDataMember] public int divisionIndex { get { return _divisionIndex; } set { _divisionIndex = value; } }
	[IgnoreDataMember] public int division { get { return _division; } set { _division = value; } }
	[IgnoreDataMember] public int location { get { return _location; } set { _location = value; } }
	[IgnoreDataMember] public LevelData levelData { get { return _levelData; } set { _levelData = value; } }
	[IgnoreDataMember] public HPMPBTL hp { get { return _hp; } set { _hp = value; } }
	[IgnoreDataMember] public List<AbilityBase> statusList { get { return _statusList; } set { _statusList = value; } }
	[IgnoreDataMember] public List<int> activeIndex { get { return _activeIndex; } set { _activeIndex = value; } }
	[IgnoreDataMember] public List<EquipData> equips { get { return _equips; } set { _equips = value; } }
	[IgnoreDataMember] public List<int> titles { get { return _titles; } set { _titles = value; } }
	[IgnoreDataMember] public RankingData ranking { get { return _ranking; } set { _ranking = value; } }
	[IgnoreDataMember] public SkillConfig.SkillDataControl skills { get { return _skills; } set { _skills = value; } }
	[IgnoreDataMember] public BattleSkillWork work { get { return _work = _work ?? new BattleSkillWork (); } set { _work = value; } }

	// マスターデータの値
	[IgnoreDataMember] public int cost { get { return (unitDatas == null) ? 0 : unitDatas.cost; } }
	[IgnoreDataMember] public int pay { get { return (unitDatas == null) ? DataSetDef.MIN_PAY : unitDatas.pay; } }
	[IgnoreDataMember] public string tribe { get { return (unitDatas == null) ? DataSetDef.NULL : unitDatas.tribe; } }
	[IgnoreDataMember] public string special { get { return (unitDatas == null) ? DataSetDef.NULL : unitDatas.special; } }
	[IgnoreDataMember] public List<int> divine { get { return (unitDatas == null) ? new List<int> () : unitDatas.divine; } }
	[IgnoreDataMember] public List<SkillData> assist { get { return (unitDatas == null) ? new List<SkillData> () : unitDatas.assist; } }

	[IgnoreDataMember] public int LEVEL { get { return _levelData.level; } }
	/// <summary>
	/// Any dominion other than ENEMY counts as player.
	/// </summary>
	[IgnoreDataMember] public bool PLAYER { get { return _dominion != (int)UNIT_DOMINION.ENEMY; } }
	[IgnoreDataMember] public bool DEATH { get { return _hp.Death; } }
	//	戦力
	[IgnoreDataMember] public int POW { get { return (int)(_statusList[0].pow * ExtraConstants.STATUS_CORRECTION); } }
	//	防御
	[IgnoreDataMember] public int DEF { get { return (int)(_statusList[0].def * ExtraConstants.STATUS_CORRECTION); } }
	//	術力
	[IgnoreDataMember] public int SPD { get { return (int)(_statusList[0].tec * ExtraConstants.STATUS_CORRECTION); } }
	//	精神
	[IgnoreDataMember] public int WIS { get { return (int)(_statusList[0].mnd * ExtraConstants.STATUS_CORRECTION); } }
	[IgnoreDataMember] public int HP { get { return _hp.now; } }
	[IgnoreDataMember] public int MAXHP { get { return _hp.max; } }
	/// <summary>
	/// A battleMax of 0 means no battle maximum is set, so the normal maximum is used.
	/// </summary>
	[IgnoreDataMember] public int MAXHPBATTLE { get { return (_hp.battleMax == 0) ? _hp.max : _hp.battleMax; } }

	/// <summary> 所属している部隊 </summary>
	[IgnoreDataMember] public DivisionData DIVISION {
		get {
			if (UserDataSet.Save == null || _divisionIndex <= DataSetDef.NONINDEX) {
				return null;
			}
			List<DivisionData> list = PLAYER ? UserDataSet.Save.divisions.player : UserDataSet.Save.divisions.enemy;
			// divisionIndex is only a hint. If that division does not hold this unit, the whole
			// list is searched, giving null when no division holds it.
			DivisionData dd = (_divisionIndex < list.Count) ? list[_divisionIndex] : null;
			return (dd != null && dd.units.Contains (this)) ? dd : list.Find (a => a != null && a.units.Contains (this));
		}
	}

	/// <summary> 部隊に編成できるか (雇用中で、マップに配置されていない) </summary>
	[IgnoreDataMember] public bool IsStandbyEnable {
		get { return release == (int)DataSetDef.ENUM_RELEASE.雇用中 && standby <= (int)DataSetDef.ENUM_STANDBY.編成中; }
	}
	#endregion

	#region//状態
	/// <summary> 解放状態 (雇用中でなくなれば雇用前に戻す) </summary>
	public void SetRelease (int r) {
		release = r;
		if (r != (int)DataSetDef.ENUM_RELEASE.雇用中) {
			standby = (int)DataSetDef.ENUM_STANDBY.雇用前;
		}
	}

	public void SetStandbyList (int s) {
		standby = s;
	}

	public void SetParent (int p) {
		parent = p;
	}

	/// <summary> 忠誠心から勇猛度を定める </summary>
	public void SetValor () {
		valor = loyalty;
	}

	/// <summary> 忠誠心が尽きたら離脱する </summary>
	public void ForcedReject () {
		if (loyalty <= DataSetDef.MIN_UNITDATA_LOYALTY && release == (int)DataSetDef.ENUM_RELEASE.雇用中) {
			// Equipment is removed first, while still employed, so the owned item counts are
			// returned.
			RemoveEquipAll ();
			SetRelease ((int)DataSetDef.ENUM_RELEASE.離脱中);
		}
	}

	/// <summary> 給料 (コスト x (レベル+add)) </summary>
	public int Payment (int add) {
		// A negative level sum pays 0. E.g. cost 3, LEVEL 5 and add 1 give 18.
		return cost * Math.Max (0, LEVEL + add);
	}

	/// <summary> 地形タイプ (移動スキル) </summary>
	public int GetLandType () {
		return (unitDatas == null) ? 0 : funcDS.unitDataF.GetLandType (this);
	}
	#endregion

	#region//ステータス
	/// <summary>
	/// 基礎能力とレベル成長から能力を計算する (スキルは含まない)
	/// </summary>
	/// <returns>POW, DEF, SPD, WIS, MAXHP, HP</returns>
	public List<int> CalcStatus () {
		AbilityBase st = _statusList[0];
		// Reset on every call, so repeated calls do not stack growth.
		st.Init ();
		if (unitDatas != null) {
			st.Add (unitDatas.basic);
			AbilityBase growth = new AbilityBase (unitDatas.statusGrowth);
			// Level 1 adds no growth. E.g. a growth of 2 at level 4 adds 6.
			int ups = LEVEL - 1;
			growth.Mul (ups, ups, ups, ups, ups, ups);
			st.Add (growth);
		}
		// Max HP is kept within [MIN_HP, MAX_HP].
		_hp.SetMax (Math.Min (DataSetDef.MAX_HP, Math.Max (DataSetDef.MIN_HP, st.hp)));
		return new List<int> () { POW, DEF, SPD, WIS, MAXHP, HP };
	}

	/// <summary>
	/// 能力とスキル (基本・装備・称号) を作り直す
	/// </summary>
	public void GetStatusRefresh (int dom) {
		dominion = dom;
		// The status is recalculated before equipment and title skills are added again.
		CalcStatus ();
		funcDS.calcStatusF.RefreshStatusBaseUnit (this, true, false);
		for (int i = 0; i < _equips.Count; i++) {
			AddSkillEquip (i);
		}
		for (int i = 0; i < _titles.Count; i++) {
			AddSkillTitle (i);
		}
	}

	public int Heal (DOUBLE per) {
		return _hp.Heal (per);
	}

	public int Heal (int val) {
		return _hp.Heal (val);
	}

	/// <summary> 回復コスト (回復量 x コスト / 10) </summary>
	public int GetHealthCost (DOUBLE per) {
		// The heal amount is truncated to an int, cost counts as at least 1, and the division by
		// 10 is integer. E.g. 50 missing HP, per 0.4 and cost 3 give 20 * 3 / 10 = 6.
		int heal = (int)(double)((DOUBLE)(float)_hp.DiffMaxNow * per);
		return heal * Math.Max (1, cost) / 10;
	}

	public int AddExp (int val) {
		_levelData.exp += val;
		return _levelData.exp;
	}
	#endregion

	#region//装備
	ItemDataSet GetEquipItem (int equipIndex) {
		int idx = _equips[equipIndex].index;
		// Returns null for an empty slot or when the item table is not loaded.
		return (idx <= DataSetDef.NONINDEX || UserDataSet.itemDataSet == null) ? null : UserDataSet.itemDataSet.Find (a => a.index == idx);
	}

	/// <summary> 装備する (マスターデータから) </summary>
	public void SetEquip (int equipIndex, ItemDataSet ids) {
		// Must run before the slot is overwritten, because it finds the skills to remove through
		// the slot's current item index.
		DelSkillEquip (equipIndex);
		EquipData ed = new EquipData ();
		ed.Set (ids);
		_equips[equipIndex] = ed;
		SetSkillEquip (equipIndex, ed);
		GetStatusRefresh (dominion);
	}

	/// <summary> 所持アイテムを装備する </summary>
	public void SetEquipItem (int equipIndex, ItemData im) {
		int prev = _equips[equipIndex].index;
		// The previous item's equipped count is returned before the new item is counted.
		ItemData old = (prev <= DataSetDef.NONINDEX || UserDataSet.Save == null) ? null : UserDataSet.Save.itemData.Find (x => x.index == prev);
		if (old != null) {
			old.equips -= 1;
		}
		SetEquip (equipIndex, im.dataset);
		im.equips += 1;
	}

	/// <summary> 装備スキルを付ける </summary>
	public void SetSkillEquip (int equipIndex, EquipData ed) {
		_equips[equipIndex] = ed;
		AddSkillEquip (equipIndex);
	}

	void AddSkillEquip (int equipIndex) {
		ItemDataSet ids = GetEquipItem (equipIndex);
		if (ids != null && ids.status != null) {
			foreach (SkillData sd in ids.status) {
				if (!string.IsNullOrEmpty (sd.id)) {
					_skills.AddSkillsId (sd.id, sd.power);
				}
			}
		}
	}

	/// <summary> 装備スキルを外す </summary>
	public void DelSkillEquip (int equipIndex) {
		ItemDataSet ids = GetEquipItem (equipIndex);
		if (ids != null && ids.status != null) {
			foreach (SkillData sd in ids.status) {
				_skills.DelSkill (sd.id);
			}
		}
	}

	/// <summary> 全装備を外す (所持数を戻す) </summary>
	public void RemoveEquipAll () {
		for (int i = 0; i < _equips.Count; i++) {
			if (_equips[i].index <= DataSetDef.NONINDEX) {
				continue;
			}
			int idx = _equips[i].index;
			ItemData im = (UserDataSet.Save == null) ? null : UserDataSet.Save.itemData.Find (x => x.index == idx);
			if (im != null) {
				im.equips -= 1;
			}
			// Skills go before the slot is replaced, for the same lookup reason as in SetEquip.
			DelSkillEquip (i);
			int eid = _equips[i].equipID;
			// The slot's equipID is kept; only the item in the slot is cleared.
			_equips[i] = new EquipData ();
			_equips[i].equipID = eid;
		}
	}
	#endregion

	#region//称号
	/// <summary> 称号を付ける </summary>
	public void SetSkillTitleSkill (int n, int titleIndex, MedalDataSet title) {
		_titles[n] = titleIndex;
		AddSkillTitle (n);
	}

	void AddSkillTitle (int n) {
		MedalDataSet m = GetTitle (n);
		if (m != null && !string.IsNullOrEmpty (m.symbol)) {
			_skills.AddSkillsId (m.symbol, m.rank);
		}
	}

	MedalDataSet GetTitle (int n) {
		int idx = _titles[n];
		return (idx <= DataSetDef.NONINDEX) ? null : LDMedalDataSet.Instance.Find (a => a.index == idx);
	}

	/// <summary> 全称号を外す </summary>
	public void DelSkillTitleAll () {
		for (int i = 0; i < _titles.Count; i++) {
			MedalDataSet m = GetTitle (i);
			// The skill is removed before the index is cleared, because GetTitle reads that index.
			if (m != null) {
				_skills.DelSkill (m.symbol);
			}
			_titles[i] = DataSetDef.NONINDEX;
		}
	}
	#endregion
}
}
