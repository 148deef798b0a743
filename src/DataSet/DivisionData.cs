/*
 * Holds one division, a set of unit slots, for both RPG-style and SLG-style use, and is serialized
 * through DataContract. Members are not stored as objects. The units and unit properties rebuild
 * their lists on every read: they take slot values from divisionD.GetDivs(dominion, index) and
 * look them up in unitD's player or enemy tables. Placement changes are written back through
 * divisionD.SetDivs. Stat sums, level averages, cost maxima and death or leader checks filter
 * slots through CheckUnit, CheckAlive or CheckDeath. RPG members (status, HP/MP, equipment,
 * resistances) and SLG members (leader, position, force, tactics) have separate Init and Set
 * pairs, and most numeric getters clamp their field to a DataSetDef range and store the clamped
 * value back.
 */
namespace DataSet
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	[System.Runtime.Serialization.DataContract]
	public partial class DivisionData : DataSetBase
	{
		[System.Runtime.Serialization.DataMember]
		protected int _index = (int)DataSetDef.NONINDEX;
		/// <summary>インデックス(セーブ)</summary>
		new public int index
		{
			get
			{
				// The value is clamped into [NONINDEX, MAXINDEX] and written back, so a stored
				// MAXINDEX + 5 reads as MAXINDEX and stays that way. The setter stores raw values,
				// and new hides the base member.
				return _index = Mathf.Min(DataSetDef.MAXINDEX, Mathf.Max(DataSetDef.NONINDEX, _index));
			}
			set
			{
				_index = value;
			}
		}
		/// <summary>バトルスキルワーク</summary>
		public BattleSkillWork work
		{
			get
			{
				// Reads the first slot of a freshly built units list. With that slot empty, a new
				// BattleSkillWork is returned on every read, so changes made to it are not kept.
				return (units[0] != null) ? units[0].work : new BattleSkillWork();
			}
		}
		/// <summary>死んでいるかどうか？</summary>
		public bool DEATH
		{
			get
			{
				return hp.Death;
			}
		}
		/// <summary>プレイヤーかどうか？</summary>
		public bool PLAYER
		{
			get
			{
				// Any dominion other than ENEMY counts as player here, while ENEMY below tests
				// dominion > PLAYER. units, UNITDATA and DOMINIONS branch on this property.
				return (dominion != (int)UNIT_DOMINION.ENEMY);
			}
		}
		/// <summary>能力無し</summary>
		public bool INABILITY
		{
			get
			{
				// Only the first unit slot's skills are checked for any of the listed skill ids,
				// and units is rebuilt for the check.
				return units[0].skills.skills.CheckSkillId(new string[] { "SE008", "SE021", "SE022" });
			}
		}
		/// <summary>スキル封印</summary>
		public bool SKILLUNUSABLE
		{
			get
			{
				return units[0].skills.skills.CheckSkillId(new string[] { "SE004" });
			}
		}
		/// <summary>コンストラクタ</summary>
		/// <param name="ud">部隊編成情報</param>
		/// <param name="idx">インデックス - 未設定にすると指揮官のインデックスが設定される</param>
		public DivisionData(UnitData ud, int idx = -1)
		{
			// An idx equal to NONINDEX falls back to the unit's own index, so the division takes
			// the commander's index.
			int i = ((idx != DataSetDef.NONINDEX) ? idx : ud.index);
			index = i;
			ud.divisionIndex = i;
			_equipNum = DataSetDef.NON_DIVISIONDATA_EQUIPNUM;
			// dominion must be set before SetDivs, because the save table is addressed by
			// (dominion, index). Slot 0 then receives the unit's index, making it the first
			// member.
			dominion = ud.dominion;
			UserDataSet.Save.divisions.SetDivs(dominion, index, 0, ud.index);
			// The leader points at the E_UNITOBJECT.LEADER slot, and the equipment list starts out
			// filled with nulls.
			_leader = (int)DataSetDef.E_UNITOBJECT.LEADER;
			_equips = DataSetDef.SetInitialize(DataSetDef.DIVISIONDATA_EQUIPS, (UnitData)null);
			_mark = true;
		}
		/// <summary>コンストラクタ</summary>
		public DivisionData()
		{
			Init();
		}
		/// <summary>コンストラクタ</summary>
		/// <param name="dat">部隊編成情報</param>
		public DivisionData(DivisionData dat)
		{
			Set(dat);
		}
		/// <summary>初期化</summary>
		public void Init()
		{
			Init(0);
		}
		/// <summary>初期化</summary>
		/// <param name="sw">
		/// 0:インデックス、ID（引数の部隊編成情報）以外
		/// 1:ID以外
		/// 2:全て
		/// </param>
		public void Init(int sw)
		{
			if (sw <= 1)
			{
			}
			// Only sw 0 clears the index; sw 1 and 2 leave it unchanged.
			if (sw == 0)
			{
				_index = DataSetDef.NONINDEX;
			}
		}
		/// <summary>「RPG固有」の部隊編成情報として仮引数の指定インデックスの部隊編成の情報と同じものに設定する（new ではない「クラス.クラス.クラス」？）</summary>
		public void Set(DivisionData dat)
		{
			// The index is read through dat's clamping getter, then SetRPG copies the RPG members.
			// SLG members are copied only by SetSLG.
			_index = dat.index;
			SetRPG(dat);
		}
		/// <summary>ユニットの存在数</summary>
		/// <returns>ユニットの存在数</returns>
		public int CheckUnit()
		{
			int num = 0;
			// The loop runs over units.Count, but each slot is tested by CheckUnit, which reads
			// the unit list and the UNITDATA table.
			for (int i = 0; i < units.Count; i++)
			{
				if (CheckUnit(i))
				{
					num++;
				}
			}
			return num;
		}
		/// <summary>ユニットデータを取得</summary>
		/// <returns>ユニットデータ</returns>
		public List<UnitData> GetUnitData()
		{
			List<UnitData> list = new List<UnitData>();
			for (int i = 0; i < units.Count; i++)
			{
				// Uses the same filter as CheckUnit(), so null or out-of-range slots are skipped
				// and the result can be shorter than units.
				if (CheckUnit(i))
				{
					list.Add(units[i]);
				}
			}
			return list;
		}
		/// <summary>ユニットの位置を取得</summary>
		/// <param name="ud">ユニットデータ</param>
		/// <returns>位置</returns>
		public int GetUnitLocation(UnitData ud)
		{
			// Delegates with the unit's index, so a null ud throws here.
			return GetUnitLocation(ud.index);
		}
		/// <summary>ユニットの位置を取得</summary>
		/// <param name="unitIndex">ユニットデータインデックス</param>
		/// <returns>位置</returns>
		public int GetUnitLocation(int unitIndex)
		{
			int i = 0;
			// Linear scan bounded by DIVISIONDATASET_UNITS, where the first matching slot wins. If
			// the loop ends without break, i equals the bound and NONINDEX is returned.
			for (; i < DataSetDef.DIVISIONDATASET_UNITS; i++)
			{
				if (units[i] != null && units[i].index == unitIndex)
				{
					break;
				}
			}
			return (i < DataSetDef.DIVISIONDATASET_UNITS) ? i : DataSetDef.NONINDEX;
		}
		/// <summary>ユニーク</summary>
		public string unique
		{
			get
			{
				// An empty first slot gives DataSetDef.NULL.
				return (units[0] != null) ? units[0].unique : DataSetDef.NULL;
			}
		}
		[System.Runtime.Serialization.DataMember]
		private string _id = DataSetDef.NULL;
		/// <summary>ID</summary>
		new public string id
		{
			get
			{
				// An empty stored id falls back to the id of the first unit slot.
				return (_id.IsEmpty()) ? units[0].id : _id;
			}
			set
			{
				_id = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		private int _dominion = (int)DataSetDef.MIN_DOMINION;
		/// <summary>所属国か</summary>
		public int dominion
		{
			get
			{
				// Clamped into [MIN_DOMINION, MAX_DOMINION] and written back. PLAYER, ENEMY and
				// the shared divs table key all depend on this value.
				return _dominion = Mathf.Min(DataSetDef.MAX_DOMINION, Mathf.Max(DataSetDef.MIN_DOMINION, _dominion));
			}
			set
			{
				_dominion = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		protected int _partyIndex = (int)DataSetDef.NONINDEX;
		/// <summary>パーティーのインデックス</summary>
		public int partyIndex
		{
			get
			{
				// Uses the same clamp range as index.
				return _partyIndex = Mathf.Min(DataSetDef.MAXINDEX, Mathf.Max(DataSetDef.NONINDEX, _partyIndex));
			}
			set
			{
				_partyIndex = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		protected int _legion = DataSetDef.NON_UNITDATA_LEGION;
		/// <summary>軍団のインデックス</summary>
		public int legion
		{
			get
			{
				return _legion = Mathf.Min(DataSetDef.MAX_UNITDATA_LEGION, Mathf.Max(DataSetDef.NON_UNITDATA_LEGION, _legion));
			}
			set
			{
				_legion = value;
			}
		}
		/// <summary>ユニットデータ</summary>
		public List<UnitData> units
		{
			get
			{
				// Built anew on every read, so editing the returned list changes nothing.
				// Placement lives in the table read through divisionD.GetDivs(dominion, index).
				List<UnitData> units = new List<UnitData>();
				if (PLAYER)
				{
					List<List<UnitData>> udcList = unitD.udcList;
					List<int> divs = divisionD.GetDivs(dominion, index);
					for (int i = 0; i < DataSetDef.DIVISIONDATA_UNIT; i++)
					{
						// Slot i holds a position inside udcList[i], the per-slot player list. A
						// missing table, a negative entry or one past the end of that list yields
						// null, which keeps the list at DIVISIONDATA_UNIT entries.
						if (divs != null && divs[i] > DataSetDef.NONINDEX && divs[i] < udcList[i].Count)
						{
							units.Add(udcList[i][divs[i]]);
						}
						else
						{
							units.Add(null);
						}
					}
				}
				else
				{
					List<int> divsSet = divisionD.GetDivs(dominion, index);
					// Enemy divisions use only slot 0 of the table, and its value is matched
					// against each enemy unit's index rather than used as a list position. Find
					// yields null when nothing matches, and the remaining slots are padded with
					// null.
					units.Add(unitD.enemy.Find((UnitData a) => a.index == divsSet[0]));
					for (int j = 1; j < DataSetDef.DIVISIONDATA_UNIT; j++)
					{
						units.Add(null);
					}
				}
				return units;
			}
		}
		/// <summary>状態（バトル装備適用時処理用）（セーブ）</summary>
		[System.Runtime.Serialization.DataMember]
		protected AbilityData _status;
		/// <summary>状態（バトル装備適用時処理用）</summary>
		public AbilityData status
		{
			get
			{
			    // Created on first read so callers never get null; hp, mp, tactics and the backup
			    // members follow the same pattern.
			    return _status = _status ?? new AbilityData();

			}
			set
			{
				_status = value;
			}
		}
		/// <summary>HP（セーブ）</summary>
		[System.Runtime.Serialization.DataMember]
		protected HPMPBAR _hp;
		/// <summary>HP</summary>
		public HPMPBAR hp
		{
			get
			{
				return _hp = _hp ?? new HPMPBAR();
			}
			set
			{
				_hp = value;
			}
		}
		/// <summary>MP（セーブ）</summary>
		[System.Runtime.Serialization.DataMember]
		protected HPMP _mp;
		/// <summary>MP</summary>
		public HPMP mp
		{
			get
			{
				return _mp = _mp ?? new HPMP();
			}
			set
			{
				_mp = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		protected int _equipNum = DataSetDef.NON_DIVISIONDATA_EQUIPNUM;
		/// <summary>装備数</summary>
		public int equipNum
		{
			get
			{
				return _equipNum = Mathf.Min(DataSetDef.MAX_DIVISIONDATA_EQUIPNUM, Mathf.Max(DataSetDef.NON_DIVISIONDATA_EQUIPNUM, _equipNum));
			}
			set
			{
				_equipNum = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		protected List<UnitData> _equips;
		/// <summary>装備{0:装備.units}</summary>
		public List<UnitData> equips
		{
			get
			{
				// Each read passes the list through SetList with length DIVISIONDATA_EQUIPS and a
				// null fill value, and the result replaces the field.
				return _equips = DataSetDef.SetList(_equips, DataSetDef.DIVISIONDATA_EQUIPS, (UnitData)null);
			}
			set
			{
				_equips = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		protected bool _mark = true;
		/// <summary>マーク</summary>
		public bool mark
		{
			get
			{
				return _mark;
			}
			set
			{
				_mark = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		protected List<int> _resist;
		/// <summary>耐性（装備装着時使用）</summary>
		public List<int> resist
		{
			get
			{
				// resist and attribute are passed through SetList on every read, so ClearResist
				// and ClearAttribute work on the list stored here.
				_resist = DataSetDef.SetList(_resist, DataSetDef.UNITDATASET_RESIST, 0);
				return _resist;
			}
			set
			{
				_resist = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		protected List<int> _attribute;
		/// <summary>属性（装備装着時使用）</summary>
		public List<int> attribute
		{
			get
			{
				_attribute = DataSetDef.SetList(_attribute, DataSetDef.UNITDATASET_ATTRIBUTE, 0);
				return _attribute;
			}
			set
			{
				_attribute = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		protected int _activeSkillPos = -1;
		/// <summary>行動可能なスキルポジション</summary>
		public int activeSkillPos
		{
			get
			{
				return _activeSkillPos;
			}
			set
			{
				_activeSkillPos = value;
			}
		}
		/// <summary>初期化（RPG固有）</summary>
		public void InitRPG(UnitData ud, int idx = -1, int idxParty = 0, int dom = 0)
		{
			// Only units whose unitDatas.type equals the first entry of STR_UNITDATASET_TYPE are
			// set up; any other unit leaves the division untouched.
			if (ud.unitDatas.type == DataSetDef.STR_UNITDATASET_TYPE[0])
			{
				index = ((idx != DataSetDef.NONINDEX) ? idx : ud.index);
				dominion = dom;
				partyIndex = idxParty;
				// The index set above survives, because InitRPGProc never touches _index.
				InitRPGProc();
			}
		}
		/// <summary>初期化（RPG固有）</summary>
		public void InitRPG()
		{
			InitRPG(0);
		}
		/// <summary>初期化（RPG固有）</summary>
		public void InitRPG(int sw)
		{
			InitRPGProc();
		}
		/// <summary>メンバ初期化</summary>
		private void InitRPGProc()
		{
			// Resets the RPG members together with _dominion, _id and _barrierSB. Fresh status, HP
			// and MP objects replace the old ones, so other code holding the old objects keeps
			// their values.
			_dominion = DataSetDef.MIN_DOMINION;
			_id = DataSetDef.NULL;
			partyIndex = 0;
			_legion = DataSetDef.NON_UNITDATA_LEGION;
			_status = new AbilityData();
			_hp = new HPMPBAR();
			_mp = new HPMP();
			_equipNum = DataSetDef.NON_DIVISIONDATA_EQUIPNUM;
			_equips = DataSetDef.SetInitialize(DataSetDef.DIVISIONDATA_EQUIPS, (UnitData)null);
			_mark = true;
			_resist = DataSetDef.SetInitialize(DataSetDef.UNITDATASET_RESIST, 0);
			_attribute = DataSetDef.SetInitialize(DataSetDef.UNITDATASET_ATTRIBUTE, 0);
			_activeSkillPos = -1;
			_barrierSB = (SkillConfig.SkillBase)null;
		}
		/// <summary>「RPG固有」の部隊編成情報として仮引数の指定インデックスの部隊編成の情報と同じものに設定する（new ではない「クラス.クラス.クラス」？）</summary>
		public void SetRPG(DivisionData dat)
		{
			// _dominion is copied first because the HP and MP caps below branch on dominion.
			_dominion = dat.dominion;
			_partyIndex = dat.partyIndex;
			_legion = dat.legion;
			// New objects are built from dat's status, HP and MP, so this division holds its own
			// instances of them.
			_status = new AbilityData(dat.status);
			_hp = new HPMPBAR(dat.hp);
			// SetMax receives int.MaxValue for any non-PLAYER dominion and MAX_HP for PLAYER. MP
			// follows the same rule with MAX_MP.
			_hp.SetMax((dominion != (int)UNIT_DOMINION.PLAYER) ? int.MaxValue : DataSetDef.MAX_HP);
			_mp = new HPMP(dat.mp);
			_mp.SetMax((dominion != (int)UNIT_DOMINION.PLAYER) ? int.MaxValue : DataSetDef.MAX_MP);
			_equipNum = dat.equipNum;
			// Equipment is copied with ListClassCopy and the int lists with ListCopy. _barrierSB
			// is assigned directly, so both divisions refer to the same SkillBase object.
			_equips = DataSetDef.ListClassCopy(dat.equips);
			_mark = dat.mark;
			_resist = DataSetDef.ListCopy(dat.resist);
			_attribute = DataSetDef.ListCopy(dat.attribute);
			_activeSkillPos = dat.activeSkillPos;
			_barrierSB = dat.barrierSB;
		}
		/// <summary>耐性初期化（ユニットデータによる装備参照情報を除く）</summary>
		public void ClearResist()
		{
			// Zeroes each entry in place; the list length comes from SetList in the getter.
			for (int i = 0; i < resist.Count; i++)
			{
				resist[i] = 0;
			}
		}
		/// <summary>属性初期化（ユニットデータによる装備参照情報を除く）</summary>
		public void ClearAttribute()
		{
			for (int i = 0; i < attribute.Count; i++)
			{
				attribute[i] = 0;
			}
		}
		/// <summary>ユニットデータの存在確認</summary>
		/// <param name="pos">配置位置</param>
		public bool CheckUnits(int pos)
		{
			// Bounds are checked against units, unlike CheckUnit, which checks unit. An entry
			// whose index is at or below NONINDEX counts as absent.
			if (pos <= DataSetDef.NONINDEX || pos >= units.Count || units[pos] == null || units[pos].index <= DataSetDef.NONINDEX)
			{
				return false;
			}
			return true;
		}
		/// <summary>バックアップ</summary>
		public void BackUpStatus()
		{
			// The backup members are IgnoreDataMember and so are not saved. Calling RestorStatus
			// before any backup in the session restores freshly created defaults.
			bkstatus.Set(status);
			bkhp.Set(hp.max, hp.now);
			bkmp.Set(mp.max, mp.now);
		}
		/// <summary>バックアップ</summary>
		public void RestorStatus()
		{
			status.Set(bkstatus);
			hp.Set(bkhp.max, bkhp.now);
			mp.Set(bkmp.max, bkmp.now);
		}
		/// <summary>バックアップ</summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		protected AbilityData _bkstatus;
		/// <summary>バックアップ</summary>
		public AbilityData bkstatus
		{
			get
			{
				return _bkstatus = _bkstatus ?? new AbilityData();
			}
			set
			{
				_bkstatus = value;
			}
		}
		/// <summary>バックアップ</summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		protected HPMPBAR _bkhp;
		/// <summary>バックアップ</summary>
		public HPMPBAR bkhp
		{
			get
			{
				return _bkhp = _bkhp ?? new HPMPBAR();
			}
			set
			{
				_bkhp = value;
			}
		}
		/// <summary>バックアップ</summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		protected HPMP _bkmp;
		/// <summary>バックアップ</summary>
		public HPMP bkmp
		{
			get
			{
				return _bkmp = _bkmp ?? new HPMP();
			}
			set
			{
				_bkmp = value;
			}
		}
		/// <summary>スキルバリア（効果かけられた場合スキルバリア生成。効果終了時解除）</summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		protected SkillConfig.SkillBase _barrierSB;
		public SkillConfig.SkillBase barrierSB
		{
			get
			{
				return _barrierSB;
			}
			set
			{
				_barrierSB = value;
			}
		}

		/// <summary>使用中の敵の編成データテーブル</summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		protected LDDivisionDataSet enemyDivisionsDS
		{
			get
			{
				// A new LDDivisionDataSet is built on every read.
				return new LDDivisionDataSet();
			}
		}
		/// <summary>使用中の敵の編成データ</summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		public DataSet.DivisionDataSet enemyDivision
		{
			get
			{
				// Only enemy divisions get a value. An index at or past the table's Count yields
				// null, otherwise the entry at index is returned.
				return (ENEMY && enemyDivisionsDS != null) ? (enemyDivisionsDS.Count <= index) ? null : enemyDivisionsDS[index] : null;
			}
		}
		/// <summary>指揮官</summary>
		[System.Runtime.Serialization.DataMember]
		private int _leader = DataSetDef.NON_DIVISIONDATA_LEADER;
		public int leader
		{
			get
			{
				// Clamped into [NON_DIVISIONDATA_LEADER, MAX_DIVISIONDATA_LEADER]. LEADER and land
				// use it as a slot number in unit.
				return _leader = Mathf.Min(DataSetDef.MAX_DIVISIONDATA_LEADER, Mathf.Max(DataSetDef.NON_DIVISIONDATA_LEADER, _leader));
			}
			set
			{
				_leader = value;
			}
		}
		/// <summary>配置位置</summary>
		[System.Runtime.Serialization.DataMember]
		private int _position = DataSetDef.NONINDEX;
		public int position
		{
			get
			{
				return _position;
			}
			set
			{
				_position = value;
			}
		}
		/// <summary>配置されているか</summary>
		public bool IsPosition
		{
			get
			{
				// Tests the raw field without clamping.
				return (_position != -1);
			}
		}
		/// <summary>配置位置が可能か</summary>
		public bool IsPositionEnable
		{
			get
			{
				// True when the division is already placed or when it is disabled.
				return (_position != -1 || !_enable);
			}
		}
		/// <summary>指揮官がいるか？</summary>
		public bool IsLeader
		{
			get
			{
				// Reads the raw _leader, not the clamped getter.
				return (_leader != -1);
			}
		}
		/// <summary>増援まで</summary>
		[System.Runtime.Serialization.DataMember]
		private int _reinforcements = DataSetDef.MIN_DIVISIONDATA_REINFORCEMENTS;
		public int reinforcements
		{
			get
			{
				return _reinforcements = Mathf.Min(DataSetDef.MAX_DIVISIONDATA_REINFORCEMENTS, Mathf.Max(DataSetDef.MIN_DIVISIONDATA_REINFORCEMENTS, _reinforcements));
			}
			set
			{
				_reinforcements = value;
			}
		}
		/// <summary>目標</summary>
		[System.Runtime.Serialization.DataMember]
		private int _target = DataSetDef.MIN_DIVISIONDATA_TARGET;
		public int target
		{
			get
			{
				return _target = Mathf.Min(DataSetDef.MAX_DIVISIONDATA_TARGET, Mathf.Max(DataSetDef.MIN_DIVISIONDATA_TARGET, _target));
			}
			set
			{
				_target = value;
			}
		}
		/// <summary>ユニットデータ - 配置位置[DIVS]</summary>
		public List<UnitData> unit
		{
			get
			{
				List<UnitData> list = new List<UnitData>();
				// Unlike units, this list has DIVISIONDATASET_DIVS entries, and every slot of an
				// enemy division draws from unitD.enemy. divs[i] is a list position in the chosen
				// list, and anything out of range gives null.
				for (int i = 0; i < DataSetDef.DIVISIONDATASET_DIVS; i++)
				{
					List<UnitData> list2 = ((!ENEMY) ? unitD.udcList[i] : unitD.enemy);
					if (divs[i] > DataSetDef.NONINDEX && divs[i] < list2.Count)
					{
						list.Add(list2[divs[i]]);
					}
					else
					{
						list.Add(null);
					}
				}
				return list;
			}
		}
		/// <summary>ユニットの配置位置[DIVS]（セーブ）</summary>
		[System.Runtime.Serialization.DataMember]
		private List<int> _divs;
		/// <summary>ユニットの配置位置[DIVS]</summary>
		public List<int> divs
		{
			get
			{
				// The local _divs is passed through SetList with a NONINDEX fill, but it is
				// returned only when the shared table has no entry for (dominion, index).
				_divs = DataSetDef.SetList(_divs, DataSetDef.DIVISIONDATASET_DIVS, DataSetDef.NONINDEX);
				return divisionD.GetDivs(dominion, index) ?? _divs;
			}
			set
			{
				_divs = value;
			}
		}
		/// <summary>軍勢</summary>
		[System.Runtime.Serialization.DataMember]
		private int _force = DataSetDef.MIN_DIVISIONDATA_FORCE;
		public int force
		{
			get
			{
				return _force = Mathf.Min(DataSetDef.MAX_DIVISIONDATA_FORCE, Mathf.Max(DataSetDef.MIN_DIVISIONDATA_FORCE, _force));
			}
			set
			{
				_force = value;
			}
		}
		/// <summary>進捗</summary>
		[System.Runtime.Serialization.DataMember]
		private int _progress = DataSetDef.MIN_DIVISIONDATA_PROGRESS;
		public int progress
		{
			get
			{
				return _progress = Mathf.Min(DataSetDef.MAX_DIVISIONDATA_PROGRESS, Mathf.Max(DataSetDef.MIN_DIVISIONDATA_PROGRESS, _progress));
			}
			set
			{
				_progress = value;
			}
		}
		/// <summary>方針</summary>
		public int policy
		{
			get
			{
				// Returns -1 when the division has no valid leader; alignment below works the same
				// way.
				return (LEADER != null) ? LEADER.unitDatas.policy : -1;
			}
		}
		/// <summary>指揮官の行動様式（セーブ）</summary>
		[System.Runtime.Serialization.DataMember]
		private int _alignment;
		/// <summary>指揮官の行動様式</summary>
		public int alignment
		{
			get
			{
				return (LEADER != null) ? LEADER.unitDatas.alignment : -1;
			}
		}
		/// <summary>混成</summary>
		[System.Runtime.Serialization.DataMember]
		private int _strategy = DataSetDef.MIN_DIVISIONDATA_STRATEGY;
		/// <summary>混成</summary>
		public int strategy
		{
			get
			{
				return _strategy = Mathf.Min(DataSetDef.MAX_DIVISIONDATA_STRATEGY, Mathf.Max(DataSetDef.MIN_DIVISIONDATA_STRATEGY, _strategy));
			}
			set
			{
				_strategy = value;
			}
		}
		[System.Runtime.Serialization.DataMember]
		private int _state = DataSetDef.MIN_DIVISIONDATA_STATE;
		public int state
		{
			get
			{
				return _state = Mathf.Min(DataSetDef.MAX_DIVISIONDATA_STATE, Mathf.Max(DataSetDef.MIN_DIVISIONDATA_STATE, _state));
			}
			set
			{
				_state = value;
			}
		}
		/// <summary>ステージ</summary>
		[System.Runtime.Serialization.DataMember]
		private bool _stage = false;
		/// <summary>ステージ</summary>
		public bool stage
		{
			get
			{
				return _stage;
			}
			set
			{
				_stage = value;
			}
		}
		/// <summary>有効</summary>
		[System.Runtime.Serialization.DataMember]
		private bool _enable = false;
		/// <summary>有効</summary>
		public bool enable
		{
			get
			{
				return _enable;
			}
			set
			{
				_enable = value;
			}
		}
		/// <summary>画像１[DIVS]</summary>
		[System.Runtime.Serialization.DataMember]
		private List<string> _image1;
		/// <summary>画像１[DIVS]</summary>
		public List<string> image1
		{
			get
			{
				return _image1 = DataSetDef.SetList(_image1, DataSetDef.DIVISIONDATASET_IMAGE1, DataSetDef.NULL);
			}
			set
			{
				_image1 = value;
			}
		}
		/// <summary>援軍ユニット配置位置リスト</summary>
		[System.Runtime.Serialization.DataMember]
		private List<int> _assistUnitPosition;
		/// <summary>援軍ユニット配置位置リスト</summary>
		public List<int> assistUnitPosition
		{
			get
			{
				_assistUnitPosition = DataSetDef.SetList(_assistUnitPosition, DataSetDef.DIVISIONDATA_ASSISTUNIT, DataSetDef.NONINDEX);
				// For divisions with an enemyDivision entry, the list is rebuilt on every read.
				// Values set through the setter or SetAssistUnitPosition last only until the next
				// read.
				if (enemyDivision != null)
				{
					// With useAssist 1, the slot is leader + work.shiftCount, wrapped by one
					// subtraction of DIVISIONDATASET_DIVS. If that constant were 5, leader 3 and
					// shiftCount 4 would give 7, stored as 2. Any other useAssist stores NONINDEX.
					_assistUnitPosition = new List<int>
					{
						(enemyDivision.useAssist == 1) ? ((enemyDivision.leader + work.shiftCount < DataSetDef.DIVISIONDATASET_DIVS) ? (enemyDivision.leader + work.shiftCount) : (enemyDivision.leader + work.shiftCount - DataSetDef.DIVISIONDATASET_DIVS)) : DataSetDef.NONINDEX
					};
				}
				return _assistUnitPosition;
			}
			set
			{
				_assistUnitPosition = value;
			}
		}
		/// <summary>援軍スキル</summary>
		public List<SkillData> assist
		{
			get
			{
				List<SkillData> list = new List<SkillData>();
				for (int i = 0; i < assistUnitPosition.Count; i++)
				{
					// Positions failing CheckUnit are skipped. Skill lists come from unitD.player
					// or unitD.enemy, indexed by the unit's own index rather than by slot.
					if (CheckUnit(assistUnitPosition[i]))
					{
						list.AddRange((!ENEMY) ? unitD.player[unit[assistUnitPosition[i]].index].assist : unitD.enemy[unit[assistUnitPosition[i]].index].assist);
					}
				}
				return list;
			}
		}
		/// <summary>戦術</summary>
		[System.Runtime.Serialization.DataMember]
		private TacticalData _tactics;
		/// <summary>戦術</summary>
		public TacticalData tactics
		{
			get
			{
				return _tactics = _tactics ?? new TacticalData();
			}
			set
			{
				_tactics = value;
			}
		}
		/// <summary>指揮官の地形適性</summary>
		public int land
		{
			get
			{
				int result = 0;
				// Returns 0 when there is no leader slot or it fails CheckUnit.
				if (leader != -1 && LEADER != null)
				{
					result = funcDS.unitDataF.GetLandType(LEADER);
				}
				return result;
			}
		}
		/// <summary>指揮官</summary>
		public UnitData LEADER
		{
			get
			{
				// Null when the leader slot fails CheckUnit.
				return (CheckUnit(leader)) ? unit[leader] : null;
			}
		}
		/// <summary>指揮官が生きているか？</summary>
		public bool ALIVELEADER
		{
			get
			{
				return CheckAlive(leader);
			}
		}
		/// <summary>すべて死んだか？</summary>
		public bool DEATHALL
		{
			get
			{
				int num = CheckUnit();
				// A division with no present units is not all dead: three present and three dead
				// gives true, while zero present gives false.
				return num > 0 && CheckDeath() == num;
			}
		}
		/// <summary>指揮官が死んだか？</summary>
		public bool DEATHLEADER
		{
			get
			{
				return CheckDeath(leader);
			}
		}
		/// <summary>部隊が有効か確認する</summary>
		public bool ENABLE
		{
			get
			{
				return CheckUnit() > 0 && !DEATHALL;
			}
		}
		/// <summary>敵か？</summary>
		public bool ENEMY
		{
			get
			{
				// Strictly above PLAYER, so PLAYER itself and lower values are not enemy.
				return dominion > (int)(UNIT_DOMINION.PLAYER);
			}
		}
		/// <summary>プレイヤー？か敵か？ セーブデータ参照テーブルに確実に入る方を返す</summary>
		public int DOMINIONS
		{
			get
			{
				// Reduces every dominion to PLAYER or ENEMY using PLAYER, so save-table lookups
				// get one of the two keys.
				return (PLAYER) ? (int)UNIT_DOMINION.PLAYER : (int)UNIT_DOMINION.ENEMY;
			}
		}
		/// <summary>ユニットデータ</summary>
		public List<UnitData> UNITDATA
		{
			get
			{
				return (!PLAYER) ? unitD.enemy : unitD.player;
			}
		}
		/// <summary>指揮官影響下のトータルの攻撃増減値</summary>
		public List<int> TOTALP010
		{
			get
			{
				// work.CalcP010 is first set to two zero entries in assign mode, then each alive
				// unit's CalcP010 is added in add mode. work resolves to the first slot's
				// BattleSkillWork.
				DataSetDef.SetList2Val(work.CalcP010, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入, new int[2]);
				List<UnitData> aliveUnitData = GetAliveUnitData();
				for (int i = 0; i < aliveUnitData.Count; i++)
				{
					work.CalcP010 = DataSetDef.SetList2List(work.CalcP010, aliveUnitData[i].work.CalcP010, DataSetDef.ENUM_SETPOWVAL.加算);
				}
				return work.CalcP010;
			}
		}
		/// <summary>POW小計</summary>
		public int POW
		{
			get
			{
				// Sums over present units via GetUnitData; each ALIVE variant uses
				// GetAliveUnitData instead.
				return GetUnitData().Sum((UnitData a) => a.POW);
			}
		}
		/// <summary>POW小計（生存者）</summary>
		public int POWALIVE
		{
			get
			{
				return GetAliveUnitData().Sum((UnitData a) => a.POW);
			}
		}
		/// <summary>DEF小計</summary>
		public int DEF
		{
			get
			{
				return GetUnitData().Sum((UnitData a) => a.DEF);
			}
		}
		/// <summary>DEF小計（生存者）</summary>
		public int DEFALIVE
		{
			get
			{
				return GetAliveUnitData().Sum((UnitData a) => a.DEF);
			}
		}
		/// <summary>SPD小計</summary>
		public int SPD
		{
			get
			{
				return GetUnitData().Sum((UnitData a) => a.SPD);
			}
		}
		/// <summary>SPD小計（生存者）</summary>
		public int SPDALIVE
		{
			get
			{
				return GetAliveUnitData().Sum((UnitData a) => a.SPD);
			}
		}
		/// <summary>WIS小計</summary>
		public int WIS
		{
			get
			{
				return GetUnitData().Sum((UnitData a) => a.WIS);
			}
		}
		/// <summary>WIS小計（生存者）</summary>
		public int WISALIVE
		{
			get
			{
				// Sums each alive unit's work.permanentStatus.mnd, not the WIS property that WIS
				// sums.
				return GetAliveUnitData().Sum((UnitData a) => a.work.permanentStatus.mnd);
			}
		}
		/// <summary>HP小計</summary>
		public int HP
		{
			get
			{
				return GetUnitData().Sum((UnitData a) => a.HP);
			}
		}
		/// <summary>HP小計（生存者）</summary>
		public int HPALIVE
		{
			get
			{
				return GetAliveUnitData().Sum((UnitData a) => a.HP);
			}
		}
		/// <summary>MAXHP小計</summary>
		public int MAXHP
		{
			get
			{
				return GetUnitData().Sum((UnitData a) => a.MAXHP);
			}
		}
		/// <summary>MAXHP小計（生存者）</summary>
		public int MAXHPALIVE
		{
			get
			{
				return GetAliveUnitData().Sum((UnitData a) => a.MAXHP);
			}
		}
		/// <summary>MAXHPBATTLE小計</summary>
		public int MAXHPBATTLE
		{
			get
			{
				return GetUnitData().Sum((UnitData a) => a.MAXHPBATTLE);
			}
		}
		/// <summary>MAXHPBATTLE小計（生存者）</summary>
		public int MAXHPALIVEBATTLE
		{
			get
			{
				return GetAliveUnitData().Sum((UnitData a) => a.MAXHPBATTLE);
			}
		}
		/// <summary>ステータス</summary>
		public List<int> STATUS
		{
			get
			{
				// Index order is 0 POW, 1 DEF, 2 SPD, 3 WIS, 4 HP, 5 MAXHPBATTLE, in a list
				// created with DIVISIONDATA_STATUS entries.
				List<int> list = DataSetDef.SetInitialize(DataSetDef.DIVISIONDATA_STATUS, 0);
				List<UnitData> unitData = GetUnitData();
				for (int i = 0; i < unitData.Count; i++)
				{
					list[0] += unitData[i].POW;
					list[1] += unitData[i].DEF;
					list[2] += unitData[i].SPD;
					list[3] += unitData[i].WIS;
					list[4] += unitData[i].HP;
					list[5] += unitData[i].MAXHPBATTLE;
				}
				return list;
			}
		}
		/// <summary>ステータス（生存者）</summary>
		public List<int> STATUSALIVE
		{
			get
			{
				// Same layout as STATUS but over alive units. Index 3 sums WIS here, whereas
				// WISALIVE sums permanentStatus.mnd.
				List<int> list = DataSetDef.SetInitialize(DataSetDef.DIVISIONDATA_STATUS, 0);
				List<UnitData> aliveUnitData = GetAliveUnitData();
				for (int i = 0; i < aliveUnitData.Count; i++)
				{
					UnitData unitData = aliveUnitData[i];
					list[0] += unitData.POW;
					list[1] += unitData.DEF;
					list[2] += unitData.SPD;
					list[3] += unitData.WIS;
					list[4] += unitData.HP;
					list[5] += unitData.MAXHPBATTLE;
				}
				return list;
			}
		}
		/// <summary>指定援軍ユニット</summary>
		public UnitData ASSISTUNIT
		{
			get
			{
				// Only the first assist entry is used. The chosen slot can still hold null, which
				// ALIVEASSISTUNIT checks for.
				return (assistUnitPosition[0] <= DataSetDef.NONINDEX || assistUnitPosition[0] >= DataSetDef.DIVISIONDATASET_DIVS) ? (UnitData)null : unit[assistUnitPosition[0]];
			}
		}
		/// <summary>指定援軍ユニットが生存しているか</summary>
		public bool ALIVEASSISTUNIT
		{
			get
			{
				UnitData assistUnit = ASSISTUNIT;
				return assistUnit != null && !assistUnit.DEATH;
			}
		}
		/// <summary>レベル合計（存在者）</summary>
		public int LEVELTOTAL
		{
			get
			{
				int num = 0;
				// Counts only slots that pass CheckUnit; the loop is bounded by divs.Count.
				for (int i = 0; i < divs.Count; i++)
				{
					if (CheckUnit(i))
					{
						num += unit[i].LEVEL;
					}
				}
				return num;
			}
		}
		/// <summary>レベル均値（存在者）</summary>
		public int LEVELAVERAGE
		{
			get
			{
				int num = CheckUnit();
				// Integer division over present units: a total of 25 across 3 units gives 8, and
				// no units gives 0.
				return (num > 0) ? LEVELTOTAL / num : 0;
			}
		}
		/// <summary>レベル均値（全員）</summary>
		public int LEVELAVERAGEBARRIER
		{
			get
			{
				// Divides by every slot, empty ones included: a total of 25 over 5 slots gives 5.
				return LEVELTOTAL / divs.Count;
			}
		}
		/// <summary>獲得中枢兵士数</summary>
		public int WININGS
		{
			get
			{
				// Uses the highest-cost present unit, dead or alive, in integer arithmetic: MAXHP
				// 120 and cost 5 give 600 / 20 = 30. With no such unit the result is 0.
				int idx = MAXCOSTINDEX;
				if (idx <= DataSetDef.NONINDEX)
				{
					return 0;
				}
				UnitData maxCostUnit = unit[idx];
				return maxCostUnit.MAXHP * maxCostUnit.cost / 20;
			}
		}
		/// <summary>最大コスト（生存者）</summary>
		public int MAXCOSTALIVE
		{
			get
			{
				int result = DataSetDef.NONINDEX;
				int num = 0;
				for (int i = 0; i < unit.Count; i++)
				{
					if (!CheckAlive(i))
					{
						continue;
					}
					// Strict > keeps the earliest slot on ties and never picks a cost of 0 or
					// less; with no qualifying unit the result stays NONINDEX. Returns a slot
					// index, the same as MAXCOSTALIVEINDEX.
					if (unit[i].cost > num)
					{
						result = i;
						num = unit[i].cost;
					}
				}
				return result;
			}
		}
		/// <summary>最大コスト</summary>
		public int MAXCOSTINDEX
		{
			get
			{
				int result = DataSetDef.NONINDEX;
				int num = 0;
				for (int i = 0; i < unit.Count; i++)
				{
					if (!CheckUnit(i))
					{
						continue;
					}
					// Same selection as MAXCOSTALIVE, but over present units whether alive or
					// dead.
					if (unit[i].cost > num)
					{
						result = i;
						num = unit[i].cost;
					}
				}
				return result;
			}
		}
		/// <summary>最大コスト（生存者）</summary>
		public int MAXCOSTALIVEINDEX
		{
			get
			{
				int result = DataSetDef.NONINDEX;
				int num = 0;
				for (int i = 0; i < unit.Count; i++)
				{
					if (!CheckAlive(i))
					{
						continue;
					}
					if (unit[i].cost > num)
					{
						result = i;
						num = unit[i].cost;
					}
				}
				return result;
			}
		}
		/// <summary>初期化（SLG固有で使うメンバで、なにかと暗黙的？にintの最小値になったりfalseになったりする残りの格納地へのNONINDEXの設定はしない）</summary>
		public void InitSLG()
		{
			InitSLG(0);
		}
		/// <summary>初期化（SLG固有で使うメンバで、なにかと暗黙的？にintの最小値になったりfalseになったりする残りの格納地へのNONINDEXの設定はしない）</summary>
		public void InitSLG(int sw)
		{
			// sw 0 or 1 resets the SLG members, and only sw 0 also resets index, dominion and
			// enable. sw 2 or above changes nothing.
			if (sw <= 1)
			{
				_leader = DataSetDef.NONINDEX;
				_position = DataSetDef.NONINDEX;
				_reinforcements = DataSetDef.MIN_DIVISIONDATA_REINFORCEMENTS;
				_target = DataSetDef.MIN_DIVISIONDATA_TARGET;
				_force = DataSetDef.MIN_DIVISIONDATA_FORCE;
				_progress = DataSetDef.MIN_DIVISIONDATA_PROGRESS;
				_strategy = DataSetDef.MIN_DIVISIONDATA_STRATEGY;
				_state = DataSetDef.MIN_DIVISIONDATA_STATE;
				_stage = false;
				_image1 = DataSetDef.SetInitialize(DataSetDef.DIVISIONDATASET_IMAGE1, DataSetDef.NULL);
				_assistUnitPosition = DataSetDef.SetInitialize(DataSetDef.DIVISIONDATA_ASSISTUNIT, DataSetDef.NONINDEX);
				// The tactics getter recreates an empty TacticalData on its next read.
				_tactics = (TacticalData)null;
			}
			if (sw == 0)
			{
				_index = DataSetDef.NONINDEX;
				_dominion = DataSetDef.MIN_DOMINION;
				_enable = false;
			}
		}
		/// <summary>「SLG固有」の当該部隊編成情報として仮引数の指定インデックスの部隊編成の情報と同じものに設定する（new ではない「クラス.クラス.クラス」？）</summary>
		public void SetSLG(DivisionData dat)
		{
			// Values are read through dat's clamping getters. image1 and assistUnitPosition are
			// list copies, but _tactics takes dat's object itself, so both divisions share one
			// TacticalData.
			_index = dat.index;
			_leader = dat.leader;
			_position = dat.position;
			_reinforcements = dat.reinforcements;
			_target = dat.target;
			_dominion = dat.dominion;
			_force = dat.force;
			_progress = dat.progress;
			_strategy = dat.strategy;
			_state = dat.state;
			_stage = dat.stage;
			_enable = dat.enable;
			_image1 = DataSetDef.ListCopy(dat.image1);
			_assistUnitPosition = DataSetDef.ListCopy(dat.assistUnitPosition);
			_tactics = dat.tactics;
		}
		/// <summary>ユニットデータの存在確認</summary>
		public bool CheckUnit(int idx)
		{
			// A slot is present only when it is in range of unit, non-null, and its unit index is
			// not NONINDEX and is below the count of UNITDATA. CheckAlive, CheckDeath, LEADER and
			// the aggregates all rely on this test.
			if (idx <= DataSetDef.NONINDEX || idx >= unit.Count || unit[idx] == null || unit[idx].index == DataSetDef.NONINDEX || unit[idx].index >= UNITDATA.Count)
			{
				return false;
			}
			return true;
		}
		/// <summary>ユニットが生きているか確認する</summary>
		public int CheckAlive()
		{
			int num = 0;
			// Counts over divs.Count slots, and each CheckAlive call rebuilds unit.
			for (int i = 0; i < divs.Count; i++)
			{
				if (CheckAlive(i))
				{
					num++;
				}
			}
			return num;
		}
		/// <summary>ユニットが生きているか確認する</summary>
		public bool CheckAlive(int idx)
		{
			if (CheckUnit(idx) && !unit[idx].DEATH)
			{
				return true;
			}
			return false;
		}
		/// <summary>ユニットが死んでいるか確認する</summary>
		public int CheckDeath()
		{
			int num = 0;
			for (int i = 0; i < divs.Count; i++)
			{
				num = ((!CheckDeath(i)) ? num : (num + 1));
			}
			return num;
		}
		/// <summary>ユニットが死んでいるか確認する</summary>
		public bool CheckDeath(int idx)
		{
			// Absent slots count as neither alive nor dead.
			if (CheckUnit(idx) && unit[idx].DEATH)
			{
				return true;
			}
			return false;
		}
		/// <summary>ユニットデータを取得</summary>
		/// <returns>ユニットデータ</returns>
		public List<UnitData> GetAliveUnitData()
		{
			List<UnitData> list = new List<UnitData>();
			// Bounded by divs.Count, whereas GetUnitData is bounded by units.Count; both filter
			// against unit.
			for (int i = 0; i < divs.Count; i++)
			{
				if (CheckAlive(i))
				{
					list.Add(unit[i]);
				}
			}
			return list;
		}
		/// <summary>指揮官のユニットデータを取得</summary>
		public UnitData GetLeaderUnit()
		{
			// Takes the E_UNITOBJECT.LEADER slot of units, not the leader slot that LEADER uses.
			UnitData result = units[(int)DataSetDef.E_UNITOBJECT.LEADER];
			return result;
		}
		/// <summary>部隊配置位置を返す</summary>
		public int GetDivsIndex(int unitIndex)
		{
			int result = DataSetDef.NONINDEX;
			for (int i = 0; i < divs.Count; i++)
			{
				// Matches a unit index stored in divs and returns the first slot holding it.
				if (divs[i] == unitIndex)
				{
					result = i;
					break;
				}
			}
			return result;
		}
		/// <summary>ユニットの状態を全快にする</summary>
		public void Full(int idx)
		{
			if (CheckUnit(idx))
			{
				// Absent slots are skipped. For present units the battle-time maximum is cleared
				// first, then HP is refilled.
				unit[idx].hp.ClearBattleMax();
				unit[idx].hp.Full();
			}
		}
		/// <summary>部隊の全ユニットを全快にする</summary>
		public void FullAll()
		{
			for (int i = 0; i < divs.Count; i++)
			{
				Full(i);
			}
		}
		/// <summary>部隊の全ユニットのHPを1にする</summary>
		public void HP1All()
		{
			List<UnitData> unitData = GetUnitData();
			for (int i = 0; i < unitData.Count; i++)
			{
				// Only units at 0 HP or below are raised to 1; living units keep their HP.
				if (unitData[i].HP <= 0)
				{
					unitData[i].hp.SetNow1();
				}
			}
		}
		/// <summary>軍勢回復</summary>
		public void TurnRecoveryForce()
		{
			Debug.Log("TurnRecoveryForce()  start force = " + force);
			// += reads the clamped force and stores the raw sum. The next read, including the log
			// below, clamps it to MAX_DIVISIONDATA_FORCE.
			force += DataSetDef.FORCE_TURN_RECOVERY;
			Debug.Log("TurnRecoveryForce()  end force = " + force);
		}
		/// <summary>援軍ユニットの配置を設定する</summary>
		public void SetAssistUnitPosition(int i)
		{
			// Fills only an empty first assist entry and keeps an existing one. For divisions with
			// an enemyDivision entry, the next read of assistUnitPosition replaces it.
			if (assistUnitPosition[0] == DataSetDef.NONINDEX)
			{
				if (i < unit.Count)
				{
					assistUnitPosition[0] = i;
				}
			}
		}
		/// <summary>プレイヤーのユニットを外す</summary>
		/// <param name="divsIndex">部隊配置位置</param>
		/// <returns>0</returns>
		public int RemovePlayerUnit(int divsIndex)
		{
			// Clears the slot in the shared table but leaves the unit's divisionIndex as it is;
			// the result is always 0.
			divisionD.SetDivs(dominion, index, divsIndex, DataSetDef.NONINDEX);
			return 0;
		}
		/// <summary>ユニットデータの交換</summary>
		/// <param name="suidx">移動する部隊配置位置</param>
		/// <param name="duidx">移動先の対象ユニットデータ</param>
		public void SwitchUnit(int suidx, int duidx)
		{
			// suidx is compared with the unit indices stored in divs, not used as a slot. duidx
			// indexes UNITDATA directly, and an out-of-range value gives null.
			int divsIndex = divs.FindIndex((int a) => a == suidx);
			UnitData unitData = ((duidx <= DataSetDef.NONINDEX || duidx >= UNITDATA.Count) ? null : UNITDATA[duidx]);
			if (divsIndex > DataSetDef.NONINDEX && unitData != null)
			{
				enable = true;
				int l = leader;
				Debug.Log("SwitchUnit    " + unit[divsIndex].unique + " > " + unitData.unique);
			}
		}
		/// <summary>ユニットデータ配置</summary>
		/// <param name="divsIndex">配置位置</param>
		/// <param name="unitIndex">ユニットデータインデックス</param>
		public void SetUnit(int divsIndex, int unitIndex)
		{
			// Looks up by each unit's own index field, not by list position, and does nothing if
			// no unit matches.
			UnitData ud = UNITDATA.Find((UnitData a) => a.index == unitIndex);
			if (ud != null)
			{
				SetUnit(divsIndex, ud);
			}
		}
		/// <summary>ユニットデータ配置</summary>
		/// <param name="divsIndex">配置位置</param>
		/// <param name="ud">ユニットデータ</param>
		public void SetUnit(int divsIndex, UnitData ud)
		{
			// Writes the shared table first, then points the unit back at this division through
			// divisionIndex.
			divisionD.SetDivs(dominion, index, divsIndex, ud.index);
			ud.divisionIndex = index;
		}
		/// <summary>指揮官の入れ替え</summary>
		/// <param name="divsIndex0">部隊配置位置</param>
		/// <param name="divsIndex1">部隊配置位置</param>
		public void ExchangeUnit(int divsIndex0, int divsIndex1)
		{
			// The old value is read before the first SetDivs, because divs reads the same table
			// that call updates. The second write then places the saved index, swapping the two
			// slots.
			int unitIndex = divs[divsIndex0];
			divisionD.SetDivs(dominion, index, divsIndex0, divs[divsIndex1]);
			divisionD.SetDivs(dominion, index, divsIndex1, unitIndex);
		}

	}
}
