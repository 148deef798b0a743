/*
 * Holds mutable working values as properties over backing fields, and every property is marked
 * IgnoreDataMember, so data-contract serializers skip all of them. The getters do the normalizing
 * work. Object-valued properties create a default instance when their field is null. List-valued
 * ones pass the field through DataSetDef.SetList or SetInitialize, and the two-element Calc lists
 * also clamp each element into a range and write the result back. Because getters return the
 * stored list itself, callers edit state in place, and the Clear methods reset a group by
 * assigning a new list rather than changing the old one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
	public partial class BattleSkillWork : DataSetBase
	{
		/// <summary>
		/// Seeds statusId with sixteen codes in a fixed order, AA001 to AA004 followed by AC051 to
		/// AC062. The list is built fresh here, so each instance gets its own.
		/// </summary>
		public BattleSkillWork()
		{
			List<string> list = new List<string>();
			list.Add("AA001");
			list.Add("AA002");
			list.Add("AA003");
			list.Add("AA004");
			list.Add("AC051");
			list.Add("AC052");
			list.Add("AC053");
			list.Add("AC054");
			list.Add("AC055");
			list.Add("AC056");
			list.Add("AC057");
			list.Add("AC058");
			list.Add("AC059");
			list.Add("AC060");
			list.Add("AC061");
			list.Add("AC062");
			this.statusId = list;
		}

		/// <summary>
		/// Builds the same sixteen-code statusId list as the parameterless constructor, as a new
		/// list owned by the new instance.
		/// </summary>
		public BattleSkillWork(BattleSkillWork dat)
		{
			List<string> list = new List<string>();
			list.Add("AA001");
			list.Add("AA002");
			list.Add("AA003");
			list.Add("AA004");
			list.Add("AC051");
			list.Add("AC052");
			list.Add("AC053");
			list.Add("AC054");
			list.Add("AC055");
			list.Add("AC056");
			list.Add("AC057");
			list.Add("AC058");
			list.Add("AC059");
			list.Add("AC060");
			list.Add("AC061");
			list.Add("AC062");
			this.statusId = list;
		}
		/// <summary>
		/// Never returns null: a null field, including one set to null through the setter, is
		/// replaced by a new AbilityData on the next read. That instance is kept, so later reads
		/// return the same object.
		/// </summary>
		[IgnoreDataMember]
		public AbilityData permanentStatus
		{
			get
			{
				// The ?? keeps an existing instance and creates one only on null, so writing the
				// field back each time changes nothing when it was already set.
				this._permanentStatus = (this._permanentStatus ?? new AbilityData());
				return this._permanentStatus;
			}
			set
			{
				this._permanentStatus = value;
			}
		}
		[IgnoreDataMember]
		public int shiftCount
		{
			get
			{
				return this._shiftCount;
			}
			set
			{
				this._shiftCount = value;
			}
		}
		/// <summary>
		/// Reading normalizes and stores: the field is passed through SetList with length 2, then
		/// elements 0 and 1 are clamped into the D range and written back. The getter therefore
		/// relies on SetList leaving at least two elements to index.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcD001
		{
			get
			{
				this._CalcD001 = DataSetDef.SetList<int>(this._CalcD001, 2);
				// Math.Max lifts the value to the minimum first, then Math.Min caps it at the
				// maximum. The clamped value replaces the stored one, so an out-of-range value set
				// earlier is lost on the first read.
				this._CalcD001[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_D, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_D, this._CalcD001[0]));
				this._CalcD001[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_D, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_D, this._CalcD001[1]));
				return this._CalcD001;
			}
			set
			{
				// The setter stores the list as given without clamping; the bounds apply only when
				// the getter next runs.
				this._CalcD001 = value;
			}
		}
		/// <summary>
		/// Same two-element shape as CalcD001, with the D bounds on both elements.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcD002
		{
			get
			{
				this._CalcD002 = DataSetDef.SetList<int>(this._CalcD002, 2);
				this._CalcD002[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_D, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_D, this._CalcD002[0]));
				this._CalcD002[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_D, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_D, this._CalcD002[1]));
				return this._CalcD002;
			}
			set
			{
				this._CalcD002 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> CalcD003
		{
			get
			{
				this._CalcD003 = DataSetDef.SetList<int>(this._CalcD003, 2);
				this._CalcD003[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_D, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_D, this._CalcD003[0]));
				// Only this second element uses the DIVISIONDATA_BARRIER bounds; the first keeps
				// the D range like the other D lists.
				this._CalcD003[1] = Math.Min(DataSetDef.MAX_DIVISIONDATA_BARRIER, Math.Max(DataSetDef.MIN_DIVISIONDATA_BARRIER, this._CalcD003[1]));
				return this._CalcD003;
			}
			set
			{
				this._CalcD003 = value;
			}
		}
		/// <summary>
		/// Both elements use the D004-specific range rather than the shared D range.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcD004
		{
			get
			{
				this._CalcD004 = DataSetDef.SetList<int>(this._CalcD004, 2);
				this._CalcD004[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_D004, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_D004, this._CalcD004[0]));
				this._CalcD004[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_D004, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_D004, this._CalcD004[1]));
				return this._CalcD004;
			}
			set
			{
				this._CalcD004 = value;
			}
		}
		/// <summary>
		/// Clamped like the D lists, but both elements use the P010 range.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcP010
		{
			get
			{
				this._CalcP010 = DataSetDef.SetList<int>(this._CalcP010, 2);
				this._CalcP010[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_P010, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_P010, this._CalcP010[0]));
				this._CalcP010[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_P010, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_P010, this._CalcP010[1]));
				return this._CalcP010;
			}
			set
			{
				this._CalcP010 = value;
			}
		}
		/// <summary>
		/// CalcX001 through CalcX006 all clamp both elements into the X range, and ClearX resets
		/// all six together.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcX001
		{
			get
			{
				this._CalcX001 = DataSetDef.SetList<int>(this._CalcX001, 2);
				this._CalcX001[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX001[0]));
				this._CalcX001[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX001[1]));
				return this._CalcX001;
			}
			set
			{
				this._CalcX001 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> CalcX002
		{
			get
			{
				this._CalcX002 = DataSetDef.SetList<int>(this._CalcX002, 2);
				this._CalcX002[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX002[0]));
				this._CalcX002[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX002[1]));
				return this._CalcX002;
			}
			set
			{
				this._CalcX002 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> CalcX003
		{
			get
			{
				this._CalcX003 = DataSetDef.SetList<int>(this._CalcX003, 2);
				this._CalcX003[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX003[0]));
				this._CalcX003[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX003[1]));
				return this._CalcX003;
			}
			set
			{
				this._CalcX003 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> CalcX004
		{
			get
			{
				this._CalcX004 = DataSetDef.SetList<int>(this._CalcX004, 2);
				this._CalcX004[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX004[0]));
				this._CalcX004[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX004[1]));
				return this._CalcX004;
			}
			set
			{
				this._CalcX004 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> CalcX005
		{
			get
			{
				this._CalcX005 = DataSetDef.SetList<int>(this._CalcX005, 2);
				this._CalcX005[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX005[0]));
				this._CalcX005[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX005[1]));
				return this._CalcX005;
			}
			set
			{
				this._CalcX005 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> CalcX006
		{
			get
			{
				this._CalcX006 = DataSetDef.SetList<int>(this._CalcX006, 2);
				this._CalcX006[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX006[0]));
				this._CalcX006[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_X, Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, this._CalcX006[1]));
				return this._CalcX006;
			}
			set
			{
				this._CalcX006 = value;
			}
		}

		/// <summary>
		/// Resets the six X lists by assigning new lists from SetInitialize with count 2 and
		/// MIN_BATTLESKILLWORK_X. Lists obtained earlier from the getters stay with their holders
		/// and no longer affect this object.
		/// </summary>
		public void ClearX()
		{
			this._CalcX001 = DataSetDef.SetInitialize<int>(2, DataSetDef.MIN_BATTLESKILLWORK_X);
			this._CalcX002 = DataSetDef.SetInitialize<int>(2, DataSetDef.MIN_BATTLESKILLWORK_X);
			this._CalcX003 = DataSetDef.SetInitialize<int>(2, DataSetDef.MIN_BATTLESKILLWORK_X);
			this._CalcX004 = DataSetDef.SetInitialize<int>(2, DataSetDef.MIN_BATTLESKILLWORK_X);
			this._CalcX005 = DataSetDef.SetInitialize<int>(2, DataSetDef.MIN_BATTLESKILLWORK_X);
			this._CalcX006 = DataSetDef.SetInitialize<int>(2, DataSetDef.MIN_BATTLESKILLWORK_X);
		}
		/// <summary>
		/// Creates a default AbilityBase when the field is null. The assignment inside the
		/// expression stores and returns the same instance, so edits made through the returned
		/// object persist.
		/// </summary>
		[IgnoreDataMember]
		public AbilityBase statusCoeff
		{
			get
			{
				AbilityBase abilityBase;
				this._statusCoeff = (abilityBase = (this._statusCoeff ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusCoeff = value;
			}
		}
		/// <summary>
		/// Same null-to-new pattern as statusCoeff, with its own backing field and instance.
		/// </summary>
		[IgnoreDataMember]
		public AbilityBase statusCoeffAC
		{
			get
			{
				AbilityBase abilityBase;
				this._statusCoeffAC = (abilityBase = (this._statusCoeffAC ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusCoeffAC = value;
			}
		}
		[IgnoreDataMember]
		public AbilityBase statusCoeffAC2
		{
			get
			{
				AbilityBase abilityBase;
				this._statusCoeffAC2 = (abilityBase = (this._statusCoeffAC2 ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusCoeffAC2 = value;
			}
		}
		[IgnoreDataMember]
		public AbilityBase statusBuff
		{
			get
			{
				AbilityBase abilityBase;
				this._statusBuff = (abilityBase = (this._statusBuff ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusBuff = value;
			}
		}
		[IgnoreDataMember]
		public AbilityBase statusDebuff
		{
			get
			{
				AbilityBase abilityBase;
				this._statusDebuff = (abilityBase = (this._statusDebuff ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusDebuff = value;
			}
		}
		/// <summary>
		/// The party-level containers below are created lazily in the same way. Each has its own
		/// field, so buff, debuff and coefficient objects never alias one another unless a caller
		/// assigns one object to two properties.
		/// </summary>
		[IgnoreDataMember]
		public AbilityBase statusCoeffParty
		{
			get
			{
				AbilityBase abilityBase;
				this._statusCoeffParty = (abilityBase = (this._statusCoeffParty ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusCoeffParty = value;
			}
		}
		[IgnoreDataMember]
		public AbilityBase statusBuffParty
		{
			get
			{
				AbilityBase abilityBase;
				this._statusBuffParty = (abilityBase = (this._statusBuffParty ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusBuffParty = value;
			}
		}
		[IgnoreDataMember]
		public AbilityBase statusDebuffParty
		{
			get
			{
				AbilityBase abilityBase;
				this._statusDebuffParty = (abilityBase = (this._statusDebuffParty ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusDebuffParty = value;
			}
		}
		[IgnoreDataMember]
		public AbilityBase statusParty
		{
			get
			{
				AbilityBase abilityBase;
				this._statusParty = (abilityBase = (this._statusParty ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusParty = value;
			}
		}
		[IgnoreDataMember]
		public AbilityBase statusRate
		{
			get
			{
				AbilityBase abilityBase;
				this._statusRate = (abilityBase = (this._statusRate ?? new AbilityBase()));
				return abilityBase;
			}
			set
			{
				this._statusRate = value;
			}
		}
		/// <summary>
		/// Passes the field through SetList with length UNITDATASET_ATTRIBUTE and third argument 0
		/// on every read; no range clamping is applied to the elements.
		/// </summary>
		[IgnoreDataMember]
		public List<int> attribute1
		{
			get
			{
				this._attribute1 = DataSetDef.SetList<int>(this._attribute1, DataSetDef.UNITDATASET_ATTRIBUTE, 0);
				return this._attribute1;
			}
			set
			{
				this._attribute1 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> attribute2
		{
			get
			{
				this._attribute2 = DataSetDef.SetList<int>(this._attribute2, DataSetDef.UNITDATASET_ATTRIBUTE, 0);
				return this._attribute2;
			}
			set
			{
				this._attribute2 = value;
			}
		}
		/// <summary>
		/// The int properties from here to Absorption are plain pass-throughs with no bounds
		/// checks.
		/// </summary>
		[IgnoreDataMember]
		public int criticalExpect
		{
			get
			{
				return this._criticalExpect;
			}
			set
			{
				this._criticalExpect = value;
			}
		}
		[IgnoreDataMember]
		public int criticalDamageUP
		{
			get
			{
				return this._criticalDamageUP;
			}
			set
			{
				this._criticalDamageUP = value;
			}
		}
		[IgnoreDataMember]
		public int criticalMaxLimit
		{
			get
			{
				return this._criticalMaxLimit;
			}
			set
			{
				this._criticalMaxLimit = value;
			}
		}
		[IgnoreDataMember]
		public int initiative
		{
			get
			{
				return this._initiative;
			}
			set
			{
				this._initiative = value;
			}
		}
		[IgnoreDataMember]
		public int Absorption
		{
			get
			{
				return this._absorption;
			}
			set
			{
				this._absorption = value;
			}
		}

		[IgnoreDataMember]
		public int BattleDamages
		{
			get
			{
				return this._damages;
			}
			set
			{
				// Caps stored damage at 2147000000. For example, setting 2147483647 stores
				// 2147000000, while 2146999999 and any negative value are kept as given.
				this._damages = ((value <= 2147000000) ? value : 2147000000);
			}
		}
		[IgnoreDataMember]
		public bool flgSE010
		{
			get
			{
				return this._flgSE010;
			}
			set
			{
				this._flgSE010 = value;
			}
		}
		/// <summary>
		/// Passed through SetList with length 4 on every access and returned by reference. Edits
		/// made by callers stay in the stored list until ClearValAtkInitiative replaces it.
		/// </summary>
		[IgnoreDataMember]
		public List<int> valAtkInitiative
		{
			get
			{
				this._valAtkInitiative = DataSetDef.SetList<int>(this._valAtkInitiative, 4);
				return this._valAtkInitiative;
			}
			set
			{
				this._valAtkInitiative = value;
			}
		}
		/// <summary>
		/// The hit, deadly, hide and critical lists use length 5, and the remaining val lists use
		/// 4. Each Clear method below rebuilds with the matching length.
		/// </summary>
		[IgnoreDataMember]
		public List<int> valAtkHit
		{
			get
			{
				this._valAtkHit = DataSetDef.SetList<int>(this._valAtkHit, 5);
				return this._valAtkHit;
			}
			set
			{
				this._valAtkHit = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefHit
		{
			get
			{
				this._valDefHit = DataSetDef.SetList<int>(this._valDefHit, 5);
				return this._valDefHit;
			}
			set
			{
				this._valDefHit = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valAtkDeadly
		{
			get
			{
				this._valAtkDeadly = DataSetDef.SetList<int>(this._valAtkDeadly, 5);
				return this._valAtkDeadly;
			}
			set
			{
				this._valAtkDeadly = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefHide
		{
			get
			{
				this._valDefHide = DataSetDef.SetList<int>(this._valDefHide, 5);
				return this._valDefHide;
			}
			set
			{
				this._valDefHide = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valAtkCritical
		{
			get
			{
				this._valAtkCritical = DataSetDef.SetList<int>(this._valAtkCritical, 5);
				return this._valAtkCritical;
			}
			set
			{
				this._valAtkCritical = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefCritical
		{
			get
			{
				this._valDefCritical = DataSetDef.SetList<int>(this._valDefCritical, 5);
				return this._valDefCritical;
			}
			set
			{
				this._valDefCritical = value;
			}
		}
		/// <summary>
		/// Atk and Def lists come in pairs with separate backing fields, so the two sides are
		/// stored independently.
		/// </summary>
		[IgnoreDataMember]
		public List<int> valAtkBlock
		{
			get
			{
				this._valAtkBlock = DataSetDef.SetList<int>(this._valAtkBlock, 4);
				return this._valAtkBlock;
			}
			set
			{
				this._valAtkBlock = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefBlock
		{
			get
			{
				this._valDefBlock = DataSetDef.SetList<int>(this._valDefBlock, 4);
				return this._valDefBlock;
			}
			set
			{
				this._valDefBlock = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valAtkResist
		{
			get
			{
				this._valAtkResist = DataSetDef.SetList<int>(this._valAtkResist, 4);
				return this._valAtkResist;
			}
			set
			{
				this._valAtkResist = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefResist
		{
			get
			{
				this._valDefResist = DataSetDef.SetList<int>(this._valDefResist, 4);
				return this._valDefResist;
			}
			set
			{
				this._valDefResist = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valAtkDamage
		{
			get
			{
				this._valAtkDamage = DataSetDef.SetList<int>(this._valAtkDamage, 4);
				return this._valAtkDamage;
			}
			set
			{
				this._valAtkDamage = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefDamage
		{
			get
			{
				this._valDefDamage = DataSetDef.SetList<int>(this._valDefDamage, 4);
				return this._valDefDamage;
			}
			set
			{
				this._valDefDamage = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valAtkDamCut
		{
			get
			{
				this._valAtkDamCut = DataSetDef.SetList<int>(this._valAtkDamCut, 4);
				return this._valAtkDamCut;
			}
			set
			{
				this._valAtkDamCut = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefDamCut
		{
			get
			{
				this._valDefDamCut = DataSetDef.SetList<int>(this._valDefDamCut, 4);
				return this._valDefDamCut;
			}
			set
			{
				this._valDefDamCut = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valAtkAccuracy
		{
			get
			{
				this._valAtkAccuracy = DataSetDef.SetList<int>(this._valAtkAccuracy, 4);
				return this._valAtkAccuracy;
			}
			set
			{
				this._valAtkAccuracy = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefAccuracy
		{
			get
			{
				this._valDefAccuracy = DataSetDef.SetList<int>(this._valDefAccuracy, 4);
				return this._valDefAccuracy;
			}
			set
			{
				this._valDefAccuracy = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valAtkRecovery
		{
			get
			{
				this._valAtkRecovery = DataSetDef.SetList<int>(this._valAtkRecovery, 4);
				return this._valAtkRecovery;
			}
			set
			{
				this._valAtkRecovery = value;
			}
		}
		[IgnoreDataMember]
		public List<int> valDefRecovery
		{
			get
			{
				this._valDefRecovery = DataSetDef.SetList<int>(this._valDefRecovery, 4);
				return this._valDefRecovery;
			}
			set
			{
				this._valDefRecovery = value;
			}
		}
		/// <summary>
		/// Single int working values with no normalization in getter or setter.
		/// </summary>
		[IgnoreDataMember]
		public int valDark
		{
			get
			{
				return this._valDark;
			}
			set
			{
				this._valDark = value;
			}
		}
		[IgnoreDataMember]
		public int valGap
		{
			get
			{
				return this._valGap;
			}
			set
			{
				this._valGap = value;
			}
		}
		[IgnoreDataMember]
		public int valDeadly
		{
			get
			{
				return this._valDeadly;
			}
			set
			{
				this._valDeadly = value;
			}
		}
		[IgnoreDataMember]
		public int resistVal
		{
			get
			{
				return this._resistVal;
			}
			set
			{
				this._resistVal = value;
			}
		}
		[IgnoreDataMember]
		public int resSub
		{
			get
			{
				return this._resSub;
			}
			set
			{
				this._resSub = value;
			}
		}
		[IgnoreDataMember]
		public int atkType
		{
			get
			{
				return this._atkType;
			}
			set
			{
				this._atkType = value;
			}
		}
		[IgnoreDataMember]
		public int addExpBase
		{
			get
			{
				return this._addExpBase;
			}
			set
			{
				this._addExpBase = value;
			}
		}
		[IgnoreDataMember]
		public int addGoldBase
		{
			get
			{
				return this._addGoldBase;
			}
			set
			{
				this._addGoldBase = value;
			}
		}
		/// <summary>
		/// Returns the field as is, with no null check or sizing, unlike addExp.
		/// </summary>
		[IgnoreDataMember]
		public List<int> addResourceBase
		{
			get
			{
				return this._addResourceBase;
			}
			set
			{
				this._addResourceBase = value;
			}
		}
		/// <summary>
		/// Created only when the field is null, via SetInitialize with PARTYDATA_BATTLEMEMBER and
		/// 0. No SetList pass follows, so an assigned list of another length is returned unchanged.
		/// </summary>
		[IgnoreDataMember]
		public List<int> addExp
		{
			get
			{
				List<int> result;
				this._addExp = (result = (this._addExp ?? DataSetDef.SetInitialize<int>(DataSetDef.PARTYDATA_BATTLEMEMBER, 0)));
				return result;
			}
			set
			{
				this._addExp = value;
			}
		}
		[IgnoreDataMember]
		public int addGold
		{
			get
			{
				return this._addGold;
			}
			set
			{
				this._addGold = value;
			}
		}
		/// <summary>
		/// Like addResourceBase, returned as stored with no null check or sizing.
		/// </summary>
		[IgnoreDataMember]
		public List<int> addResource
		{
			get
			{
				return this._addResource;
			}
			set
			{
				this._addResource = value;
			}
		}
		/// <summary>
		/// Plain totals with no bounds, unlike the Calc lists above.
		/// </summary>
		[IgnoreDataMember]
		public int CalcSC023PowerTotal
		{
			get
			{
				return this._CalcSC023PowerTotal;
			}
			set
			{
				this._CalcSC023PowerTotal = value;
			}
		}
		[IgnoreDataMember]
		public int CalcSC024PowerTotal
		{
			get
			{
				return this._CalcSC024PowerTotal;
			}
			set
			{
				this._CalcSC024PowerTotal = value;
			}
		}

		/// <summary>
		/// Each ClearVal method assigns a new list from SetInitialize with the same length its
		/// getter uses, 4 here, and 0 as the second argument. The old list is not modified, so any
		/// reference a caller still holds keeps its values.
		/// </summary>
		public void ClearValAtkInitiative()
		{
			this._valAtkInitiative = DataSetDef.SetInitialize<int>(4, 0);
		}

		/// <summary>
		/// Length 5, matching the valAtkHit getter.
		/// </summary>
		public void ClearValAtkHit()
		{
			this._valAtkHit = DataSetDef.SetInitialize<int>(5, 0);
		}

		public void ClearValDefHit()
		{
			this._valDefHit = DataSetDef.SetInitialize<int>(5, 0);
		}

		public void ClearValAtkDeadly()
		{
			this._valAtkDeadly = DataSetDef.SetInitialize<int>(5, 0);
		}

		public void ClearValDefHide()
		{
			this._valDefHide = DataSetDef.SetInitialize<int>(5, 0);
		}

		public void ClearValAtkCritical()
		{
			this._valAtkCritical = DataSetDef.SetInitialize<int>(5, 0);
		}

		public void ClearValDefCritical()
		{
			this._valDefCritical = DataSetDef.SetInitialize<int>(5, 0);
		}

		/// <summary>
		/// From here on, the Clear methods use length 4, matching the block, resist, damage,
		/// damage-cut, recovery and accuracy getters.
		/// </summary>
		public void ClearValAtkBlock()
		{
			this._valAtkBlock = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValDefBlock()
		{
			this._valDefBlock = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValAtkResist()
		{
			this._valAtkResist = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValDefResist()
		{
			this._valDefResist = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValAtkDamage()
		{
			this._valAtkDamage = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValDefDamage()
		{
			this._valDefDamage = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValAtkDamCut()
		{
			this._valAtkDamCut = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValDefDamCut()
		{
			this._valDefDamCut = DataSetDef.SetInitialize<int>(4, 0);
		}

		/// <summary>
		/// The order of the Clear methods does not matter, because each touches only its own field.
		/// </summary>
		public void ClearValAtkRecovery()
		{
			this._valAtkRecovery = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValDefRecovery()
		{
			this._valDefRecovery = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValAtkAccuracy()
		{
			this._valAtkAccuracy = DataSetDef.SetInitialize<int>(4, 0);
		}

		public void ClearValDefAccuracy()
		{
			this._valDefAccuracy = DataSetDef.SetInitialize<int>(4, 0);
		}
		/// <summary>
		/// Two-element list created with SetInitialize(2, 0) only when the field is null. Unlike
		/// the Calc lists, there is no SetList pass or clamping, so a shorter list assigned by a
		/// caller is returned as is.
		/// </summary>
		[IgnoreDataMember]
		public List<int> preDamage
		{
			get
			{
				List<int> result;
				this._preDamage = (result = (this._preDamage ?? DataSetDef.SetInitialize<int>(2, 0)));
				return result;
			}
			set
			{
				this._preDamage = value;
			}
		}
		[IgnoreDataMember]
		public List<int> preRecovery
		{
			get
			{
				List<int> result;
				this._preRecovery = (result = (this._preRecovery ?? DataSetDef.SetInitialize<int>(2, 0)));
				return result;
			}
			set
			{
				this._preRecovery = value;
			}
		}
		/// <summary>
		/// The post lists come in numbered damage and recovery pairs, each created lazily the same
		/// way and stored separately.
		/// </summary>
		[IgnoreDataMember]
		public List<int> postDamage1
		{
			get
			{
				List<int> result;
				this._postDamage1 = (result = (this._postDamage1 ?? DataSetDef.SetInitialize<int>(2, 0)));
				return result;
			}
			set
			{
				this._postDamage1 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> postRecovery1
		{
			get
			{
				List<int> result;
				this._postRecovery1 = (result = (this._postRecovery1 ?? DataSetDef.SetInitialize<int>(2, 0)));
				return result;
			}
			set
			{
				this._postRecovery1 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> postDamage2
		{
			get
			{
				List<int> result;
				this._postDamage2 = (result = (this._postDamage2 ?? DataSetDef.SetInitialize<int>(2, 0)));
				return result;
			}
			set
			{
				this._postDamage2 = value;
			}
		}
		[IgnoreDataMember]
		public List<int> postRecovery2
		{
			get
			{
				List<int> result;
				this._postRecovery2 = (result = (this._postRecovery2 ?? DataSetDef.SetInitialize<int>(2, 0)));
				return result;
			}
			set
			{
				this._postRecovery2 = value;
			}
		}
		[IgnoreDataMember]
		public bool flgSC026
		{
			get
			{
				return this._flgSC026;
			}
			set
			{
				this._flgSC026 = value;
			}
		}
		/// <summary>
		/// Int value stored as given; the code imposes no range.
		/// </summary>
		[IgnoreDataMember]
		public int switchSE010011
		{
			get
			{
				return this._switchSE010011;
			}
			set
			{
				this._switchSE010011 = value;
			}
		}
		[IgnoreDataMember]
		public bool flgDelSkill
		{
			get
			{
				return this._flgDelSkill;
			}
			set
			{
				this._flgDelSkill = value;
			}
		}
		/// <summary>
		/// Uses literal bounds instead of DataSetDef constants: element 0 is clamped to -9999..9999
		/// and element 1 to 0..99. For example, a stored {12000, -5} reads back as {9999, 0}, and
		/// {-300, 150} as {-300, 99}. The clamped values are written back into the field.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcAA001
		{
			get
			{
				this._CalcAA001 = DataSetDef.SetList<int>(this._CalcAA001, 2);
				this._CalcAA001[0] = Math.Min(9999, Math.Max(-9999, this._CalcAA001[0]));
				this._CalcAA001[1] = Math.Min(99, Math.Max(0, this._CalcAA001[1]));
				return this._CalcAA001;
			}
			set
			{
				this._CalcAA001 = value;
			}
		}
		/// <summary>
		/// Same bounds as CalcAA001, with its own backing list.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcAA002
		{
			get
			{
				this._CalcAA002 = DataSetDef.SetList<int>(this._CalcAA002, 2);
				this._CalcAA002[0] = Math.Min(9999, Math.Max(-9999, this._CalcAA002[0]));
				this._CalcAA002[1] = Math.Min(99, Math.Max(0, this._CalcAA002[1]));
				return this._CalcAA002;
			}
			set
			{
				this._CalcAA002 = value;
			}
		}
	}
}
