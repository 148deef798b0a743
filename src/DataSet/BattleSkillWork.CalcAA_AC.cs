/*
 * Range-clamped accessors for two-slot int lists that hold BattleSkillWork calculation values,
 * each paired with a backing field of the same name prefixed by an underscore. Each getter first
 * reassigns its field with DataSetDef.SetList(field, 2), then bounds slot 0, slot 1 or both with
 * Math.Min(high, Math.Max(low, value)), writes the bounded numbers back into that list and returns
 * it. Setters store the incoming list with no range or length check, so out-of-range numbers stay
 * in the field until the next read bounds them. IgnoreDataMember keeps these properties out of
 * data-contract serialization.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System;

namespace DataSet
{
	public partial class BattleSkillWork : DataSetBase
	{
		///<summary>
		///計算内部値A1[0](-9999～9999)
		///</summary>
        [IgnoreDataMember]
        public List<int> CalcAA003
		{
			// Reading changes stored state: the bounded numbers are written back into the list
			// held by _CalcAA003, so a read after an out-of-range write returns the same bounded
			// values.
			get
			{
				// Slots 0 and 1 are indexed right after this call, so its result must have at
				// least two entries; storing it in the field keeps that list for later reads.
				_CalcAA003 = DataSetDef.SetList(_CalcAA003, 2);
				// Worked example: 12000 goes to Max(-9999, 12000) = 12000, then Min(9999, 12000) =
				// 9999; -20000 gives -9999; 150 passes unchanged.
				_CalcAA003[0] = Math.Min(9999, Math.Max(-9999, _CalcAA003[0]));
				// Slot 1 has its own, narrower range; 120 reads back as 99 and -3 as 0.
				_CalcAA003[1] = Math.Min(99, Math.Max(0, _CalcAA003[1]));
				return _CalcAA003;
			}
			// A list assigned here with 20000 in slot 0 is kept as given; the getter bounds it
			// only when it is next read.
			set
			{
				_CalcAA003 = value;
			}
		}
		///<summary>
		///計算内部値A1[0](-9999～9999)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAA004
		{
			// Same layout and slot-0 range as CalcAA003; only the lower bound of slot 1 differs.
			get
			{
				_CalcAA004 = DataSetDef.SetList(_CalcAA004, 2);
				_CalcAA004[0] = Math.Min(9999, Math.Max(-9999, _CalcAA004[0]));
				// The lower bound is 1 here, not 0, so a stored 0 reads back as 1: Max(1, 0) = 1,
				// then Min(99, 1) = 1.
				_CalcAA004[1] = Math.Min(99, Math.Max(1, _CalcAA004[1]));
				return _CalcAA004;
			}
			set
			{
				_CalcAA004 = value;
			}
		}
		///<summary>
		///影-1000に対するATKダメージ増加(0～2000)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB001
		{
			get
			{
				// Slot 0 never reads below zero here; negative inputs become 0, and 2500 becomes
				// Min(2000, 2500) = 2000.
				_CalcAB001 = DataSetDef.SetList(_CalcAB001, 2);
				_CalcAB001[0] = Math.Min(2000, Math.Max(0, _CalcAB001[0]));
				// Slot 1 shares the 0..99 range used by the other AB lists that bound it.
				_CalcAB001[1] = Math.Min(99, Math.Max(0, _CalcAB001[1]));
				return _CalcAB001;
			}
			set
			{
				_CalcAB001 = value;
			}
		}
		///<summary>
		///蝿+1000に対するATKダメージ増加(0～1000)
		///</summary>
        [IgnoreDataMember]
        public List<int> CalcAB002
		{
			get
			{
				_CalcAB002 = DataSetDef.SetList(_CalcAB002, 2);
				// Ceiling is 1000 here, half that of CalcAB001: 1500 reads back as 1000.
				_CalcAB002[0] = Math.Min(1000, Math.Max(0, _CalcAB002[0]));
				_CalcAB002[1] = Math.Min(99, Math.Max(0, _CalcAB002[1]));
				return _CalcAB002;
			}
			set
			{
				_CalcAB002 = value;
			}
		}
		///<summary>
		///蝿-1000に対するATKダメージ増加(0～1000)
		///</summary>
        [IgnoreDataMember]
        public List<int> CalcAB003
		{
			get
			{
				_CalcAB003 = DataSetDef.SetList(_CalcAB003, 2);
				// Same 0..1000 bound as CalcAB002; a stored -50 reads back as 0.
				_CalcAB003[0] = Math.Min(1000, Math.Max(0, _CalcAB003[0]));
				_CalcAB003[1] = Math.Min(99, Math.Max(0, _CalcAB003[1]));
				return _CalcAB003;
			}
			set
			{
				_CalcAB003 = value;
			}
		}
		///<summary>
		///獣+1000に対するATKダメージ増加(0～9999)
		///</summary>
        [IgnoreDataMember]
        public List<int> CalcAB004
		{
			get
			{
				_CalcAB004 = DataSetDef.SetList(_CalcAB004, 2);
				// This ceiling is 9999, far above the 1000 of its neighbours, so 5000 passes
				// unchanged here but would read back as 1000 in CalcAB003.
				_CalcAB004[0] = Math.Min(9999, Math.Max(0, _CalcAB004[0]));
				_CalcAB004[1] = Math.Min(99, Math.Max(0, _CalcAB004[1]));
				return _CalcAB004;
			}
			set
			{
				_CalcAB004 = value;
			}
		}
		///<summary>
		///獣-１０００に対するATKダメージ増加(0～9999)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB005
		{
			get
			{
				_CalcAB005 = DataSetDef.SetList(_CalcAB005, 2);
				// Same 0..9999 bound as CalcAB004.
				_CalcAB005[0] = Math.Min(9999, Math.Max(0, _CalcAB005[0]));
				_CalcAB005[1] = Math.Min(99, Math.Max(0, _CalcAB005[1]));
				return _CalcAB005;
			}
			set
			{
				_CalcAB005 = value;
			}
		}
		///<summary>
		///機+1000に対するATKダメージ増加(0～9999)
		///</summary>
        [IgnoreDataMember]
        public List<int> CalcAB006
		{
			get
			{
				_CalcAB006 = DataSetDef.SetList(_CalcAB006, 2);
				// Ceiling 9999, while CalcAB007 just below uses 1000 for the same kind of slot.
				_CalcAB006[0] = Math.Min(9999, Math.Max(0, _CalcAB006[0]));
				_CalcAB006[1] = Math.Min(99, Math.Max(0, _CalcAB006[1]));
				return _CalcAB006;
			}
			set
			{
				_CalcAB006 = value;
			}
		}
		///<summary>
		///機-1000に対するATKダメージ増加(0～1000)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB007
		{
			get
			{
				_CalcAB007 = DataSetDef.SetList(_CalcAB007, 2);
				// Bounded to 0..1000; 9999 reads back as 1000.
				_CalcAB007[0] = Math.Min(1000, Math.Max(0, _CalcAB007[0]));
				_CalcAB007[1] = Math.Min(99, Math.Max(0, _CalcAB007[1]));
				return _CalcAB007;
			}
			set
			{
				_CalcAB007 = value;
			}
		}
		///<summary>
		///人+1000に対するATKダメージ増加(0～1000)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB008
		{
			get
			{
				_CalcAB008 = DataSetDef.SetList(_CalcAB008, 2);
				// Same 0..1000 bound; slot 1 again follows the shared 0..99 rule.
				_CalcAB008[0] = Math.Min(1000, Math.Max(0, _CalcAB008[0]));
				_CalcAB008[1] = Math.Min(99, Math.Max(0, _CalcAB008[1]));
				return _CalcAB008;
			}
			set
			{
				_CalcAB008 = value;
			}
		}
		///<summary>
		///人-1000に対するATKダメージ増加(0～1000)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB009
		{
			get
			{
				_CalcAB009 = DataSetDef.SetList(_CalcAB009, 2);
				// Same two-slot bounding as CalcAB008.
				_CalcAB009[0] = Math.Min(1000, Math.Max(0, _CalcAB009[0]));
				_CalcAB009[1] = Math.Min(99, Math.Max(0, _CalcAB009[1]));
				return _CalcAB009;
			}
			set
			{
				_CalcAB009 = value;
			}
		}
		///<summary>
		///幽+1000に対するATKダメージ増加(0～999)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB010
		{
			get
			{
				_CalcAB010 = DataSetDef.SetList(_CalcAB010, 2);
				// Ceiling is 999, not 1000: a stored 1000 reads back as 999.
				_CalcAB010[0] = Math.Min(999, Math.Max(0, _CalcAB010[0]));
				_CalcAB010[1] = Math.Min(99, Math.Max(0, _CalcAB010[1]));
				return _CalcAB010;
			}
			set
			{
				_CalcAB010 = value;
			}
		}
		///<summary>
		///幽-1000に対するATKダメージ増加(0～999)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB011
		{
			get
			{
				_CalcAB011 = DataSetDef.SetList(_CalcAB011, 2);
				// Same 0..999 bound as CalcAB010.
				_CalcAB011[0] = Math.Min(999, Math.Max(0, _CalcAB011[0]));
				_CalcAB011[1] = Math.Min(99, Math.Max(0, _CalcAB011[1]));
				return _CalcAB011;
			}
			set
			{
				_CalcAB011 = value;
			}
		}
		///<summary>
		///神+1000に対するATKダメージ増加(0～999)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB012
		{
			get
			{
				_CalcAB012 = DataSetDef.SetList(_CalcAB012, 2);
				// Same 0..999 bound; slot 1 still 0..99.
				_CalcAB012[0] = Math.Min(999, Math.Max(0, _CalcAB012[0]));
				_CalcAB012[1] = Math.Min(99, Math.Max(0, _CalcAB012[1]));
				return _CalcAB012;
			}
			set
			{
				_CalcAB012 = value;
			}
		}
		///<summary>
		///指定ユニットのHP-####に対するATKダメージ増加。HP進度が高いほど比率も大きく上昇(1000*(-HP/####))(0～999999)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAB013
		{
			get
			{
				_CalcAB013 = DataSetDef.SetList(_CalcAB013, 2);
				// Ceiling 999999 is the widest in this group: 1500000 reads back as 999999, while
				// 250000 passes unchanged.
				_CalcAB013[0] = Math.Min(999999, Math.Max(0, _CalcAB013[0]));
				_CalcAB013[1] = Math.Min(99, Math.Max(0, _CalcAB013[1]));
				return _CalcAB013;
			}
			set
			{
				_CalcAB013 = value;
			}
		}
		/// <summary>
		/// Only slot 1 is bounded; slot 0 is returned exactly as held, negative values included.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAB014
		{
			get
			{
				_CalcAB014 = DataSetDef.SetList(_CalcAB014, 2);
				_CalcAB014[1] = Math.Min(99, Math.Max(0, _CalcAB014[1]));
				return _CalcAB014;
			}
			set
			{
				_CalcAB014 = value;
			}
		}

        /// <summary>
        /// Like CalcAB014, slot 0 has no bound, so any int stored there reaches callers unchanged.
        /// </summary>
        [IgnoreDataMember]
        public List<int> CalcAB015
        {
            get
            {
                _CalcAB015 = DataSetDef.SetList(_CalcAB015, 2);
                _CalcAB015[1] = Math.Min(99, Math.Max(0, _CalcAB015[1]));
                return _CalcAB015;
            }
            set
            {
                _CalcAB015 = value;
            }
        }

        /// <summary>
        /// Slot 0 unbounded, slot 1 held to 0..99: a stored 150 in slot 1 reads back as 99.
        /// </summary>
        [IgnoreDataMember]
        public List<int> CalcAB016
        {
            get
            {
                _CalcAB016 = DataSetDef.SetList(_CalcAB016, 2);
                _CalcAB016[1] = Math.Min(99, Math.Max(0, _CalcAB016[1]));
                return _CalcAB016;
            }
            set
            {
                _CalcAB016 = value;
            }
        }
        /// <summary>
        /// Last of the AB lists that bound only slot 1; slot 0 passes through.
        /// </summary>
        [IgnoreDataMember]
        public List<int> CalcAB017
        {
            get
            {
                _CalcAB017 = DataSetDef.SetList(_CalcAB017, 2);
                _CalcAB017[1] = Math.Min(99, Math.Max(0, _CalcAB017[1]));
				return _CalcAB017;
			}
			set
			{
				_CalcAB017 = value;
			}
		}
		///<summary>
		///指定ユニットにATKダメージを増加(0～1000)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAC001
		{
			get
			{
				// From here on most lists bound only slot 0; slot 1 is returned as the list held
				// it.
				_CalcAC001 = DataSetDef.SetList(_CalcAC001, 2);
				// 1200 reads back as 1000 and -1 as 0.
				_CalcAC001[0] = Math.Min(1000, Math.Max(0, _CalcAC001[0]));
				return _CalcAC001;
			}
			set
			{
				_CalcAC001 = value;
			}
		}
		///<summary>
		///指定ユニットにATKダメージを増加(0～0)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAC002
		{
			get
			{
				_CalcAC002 = DataSetDef.SetList(_CalcAC002, 2);
				// A range of 0..0 pins slot 0 to zero on every read: 500 gives Max(0, 500) = 500,
				// then Min(0, 500) = 0; -7 also gives 0.
				_CalcAC002[0] = Math.Min(0, Math.Max(0, _CalcAC002[0]));
				return _CalcAC002;
			}
			set
			{
				_CalcAC002 = value;
			}
		}
		///<summary>
		///対象ユニットが保有する異常状態＠の数量に応じてATKダメージを増加、最大数は２(0～9999)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAC003
		{
			get
			{
				_CalcAC003 = DataSetDef.SetList(_CalcAC003, 2);
				// Bounded to 0..9999; slot 1 is left unbounded.
				_CalcAC003[0] = Math.Min(9999, Math.Max(0, _CalcAC003[0]));
				return _CalcAC003;
			}
			set
			{
				_CalcAC003 = value;
			}
		}
		///<summary>
		///対象ユニットがＴＬで＠の影響を受ける最大ユニットの味方ユニットが多いほどATKダメージを増加(0～0)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAC004
		{
			get
			{
				_CalcAC004 = DataSetDef.SetList(_CalcAC004,2);
				// Same 0..0 bound as CalcAC002, so any value in slot 0 reads back as 0.
				_CalcAC004[0] = Math.Min(0, Math.Max(0, _CalcAC004[0]));
				return _CalcAC004;
			}
			set
			{
				_CalcAC004 = value;
			}
		}
		///<summary>
		///対象ユニットがＴＬで＠の影響を受ける最大ユニットの敵ユニットが多いほどATKダメージを増加(0～0)
		///</summary>
		
		[IgnoreDataMember]
        public List<int> CalcAC005
		{
			get
			{
				_CalcAC005 = DataSetDef.SetList(_CalcAC005, 2);
				// Slot 0 is pinned to 0 here too.
				_CalcAC005[0] = Math.Min(0, Math.Max(0, _CalcAC005[0]));
				return _CalcAC005;
			}
			set
			{
				_CalcAC005 = value;
			}
		}
		///<summary>
		///対象ユニットにHIT時のみATKダメージを増加(0～500)
		///</summary>
		[IgnoreDataMember]
        public List<int> CalcAC006
		{
			get
			{
				_CalcAC006 = DataSetDef.SetList(_CalcAC006, 2);
				// Ceiling 500: 800 reads back as 500.
				_CalcAC006[0] = Math.Min(500, Math.Max(0, _CalcAC006[0]));
				return _CalcAC006;
			}
			set
			{
				_CalcAC006 = value;
			}
		}
		/// <summary>
		/// Slot 0 is pinned to 0 by the 0..0 bound; slot 1 is never touched.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC007
		{
			get
			{
				_CalcAC007 = DataSetDef.SetList(_CalcAC007, 2);
				_CalcAC007[0] = Math.Min(0, Math.Max(0, _CalcAC007[0]));
				return _CalcAC007;
			}
			set
			{
				_CalcAC007 = value;
			}
		}
		/// <summary>
		/// Slot 0 is capped at 30, far below its neighbours: 45 reads back as 30, while 12 passes
		/// unchanged.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC008
		{
			get
			{
				_CalcAC008 = DataSetDef.SetList(_CalcAC008, 2);
				_CalcAC008[0] = Math.Min(30, Math.Max(0, _CalcAC008[0]));
				return _CalcAC008;
			}
			set
			{
				_CalcAC008 = value;
			}
		}
		/// <summary>
		/// Both slots are bounded: slot 0 to 0..10000 and slot 1 to 0 through
		/// DataSetDef.MAX_BATTLESKILLWORK_CALC, so changing that constant changes slot 1 of
		/// CalcAC009 to CalcAC012 and slot 0 of CalcAC020 and CalcAC021 together.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC009
		{
			get
			{
				_CalcAC009 = DataSetDef.SetList(_CalcAC009, 2);
				_CalcAC009[0] = Math.Min(10000, Math.Max(0, _CalcAC009[0]));
				// A value above the constant reads back as the constant; negative values read back
				// as 0.
				_CalcAC009[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC, Math.Max(0, _CalcAC009[1]));
				return _CalcAC009;
			}
			set
			{
				_CalcAC009 = value;
			}
		}
		/// <summary>
		/// Same two-slot bounding as CalcAC009.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC010
		{
			get
			{
				_CalcAC010 = DataSetDef.SetList(_CalcAC010, 2);
				_CalcAC010[0] = Math.Min(10000, Math.Max(0, _CalcAC010[0]));
				_CalcAC010[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC, Math.Max(0, _CalcAC010[1]));
				return _CalcAC010;
			}
			set
			{
				_CalcAC010 = value;
			}
		}
		/// <summary>
		/// Same bounds as CalcAC009: slot 0 in 0..10000, slot 1 up to the shared constant.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC011
		{
			get
			{
				_CalcAC011 = DataSetDef.SetList(_CalcAC011, 2);
				_CalcAC011[0] = Math.Min(10000, Math.Max(0, _CalcAC011[0]));
				_CalcAC011[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC, Math.Max(0, _CalcAC011[1]));
				return _CalcAC011;
			}
			set
			{
				_CalcAC011 = value;
			}
		}
		/// <summary>
		/// Last list bounded by the shared constant in slot 1; 12000 in slot 0 reads back as 10000.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC012
		{
			get
			{
				_CalcAC012 = DataSetDef.SetList(_CalcAC012, 2);
				_CalcAC012[0] = Math.Min(10000, Math.Max(0, _CalcAC012[0]));
				_CalcAC012[1] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC, Math.Max(0, _CalcAC012[1]));
				return _CalcAC012;
			}
			set
			{
				_CalcAC012 = value;
			}
		}
		/// <summary>
		/// Slot 0 is held to 0..2000, the range CalcAC013 to CalcAC018 share; slot 1 is unbounded.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC013
		{
			get
			{
				_CalcAC013 = DataSetDef.SetList(_CalcAC013, 2);
				_CalcAC013[0] = Math.Min(2000, Math.Max(0, _CalcAC013[0]));
				return _CalcAC013;
			}
			set
			{
				_CalcAC013 = value;
			}
		}
		[IgnoreDataMember]
        public List<int> CalcAC014
		{
			get
			{
				// 2001 reads back as 2000.
				_CalcAC014 = DataSetDef.SetList(_CalcAC014, 2);
				_CalcAC014[0] = Math.Min(2000, Math.Max(0, _CalcAC014[0]));
				return _CalcAC014;
			}
			set
			{
				_CalcAC014 = value;
			}
		}
		[IgnoreDataMember]
        public List<int> CalcAC015
		{
			get
			{
				// Same 0..2000 bound.
				_CalcAC015 = DataSetDef.SetList(_CalcAC015, 2);
				_CalcAC015[0] = Math.Min(2000, Math.Max(0, _CalcAC015[0]));
				return _CalcAC015;
			}
			set
			{
				_CalcAC015 = value;
			}
		}
		[IgnoreDataMember]
        public List<int> CalcAC016
		{
			get
			{
				// Same 0..2000 bound; slot 1 passes through.
				_CalcAC016 = DataSetDef.SetList(_CalcAC016, 2);
				_CalcAC016[0] = Math.Min(2000, Math.Max(0, _CalcAC016[0]));
				return _CalcAC016;
			}
			set
			{
				_CalcAC016 = value;
			}
		}
		[IgnoreDataMember]
        public List<int> CalcAC017
		{
			get
			{
				// Same 0..2000 bound.
				_CalcAC017 = DataSetDef.SetList(_CalcAC017, 2);
				_CalcAC017[0] = Math.Min(2000, Math.Max(0, _CalcAC017[0]));
				return _CalcAC017;
			}
			set
			{
				_CalcAC017 = value;
			}
		}
		[IgnoreDataMember]
        public List<int> CalcAC018
		{
			get
			{
				// Last of the 0..2000 run.
				_CalcAC018 = DataSetDef.SetList(_CalcAC018, 2);
				_CalcAC018[0] = Math.Min(2000, Math.Max(0, _CalcAC018[0]));
				return _CalcAC018;
			}
			set
			{
				_CalcAC018 = value;
			}
		}
		/// <summary>
		/// Ceiling drops to 1000 here.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC019
		{
			get
			{
				_CalcAC019 = DataSetDef.SetList(_CalcAC019, 2);
				_CalcAC019[0] = Math.Min(1000, Math.Max(0, _CalcAC019[0]));
				return _CalcAC019;
			}
			set
			{
				_CalcAC019 = value;
			}
		}
		/// <summary>
		/// Upper bound of slot 0 is DataSetDef.MAX_BATTLESKILLWORK_CALC rather than a literal, so
		/// it moves with that constant.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC020
		{
			get
			{
				_CalcAC020 = DataSetDef.SetList(_CalcAC020, 2);
				_CalcAC020[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC, Math.Max(0, _CalcAC020[0]));
				return _CalcAC020;
			}
			set
			{
				_CalcAC020 = value;
			}
		}
		/// <summary>
		/// Same constant-based bound as CalcAC020.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC021
		{
			get
			{
				_CalcAC021 = DataSetDef.SetList(_CalcAC021, 2);
				_CalcAC021[0] = Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC, Math.Max(0, _CalcAC021[0]));
				return _CalcAC021;
			}
			set
			{
				_CalcAC021 = value;
			}
		}
		/// <summary>
		/// Ceiling 750: 900 reads back as 750.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC022
		{
			get
			{
				_CalcAC022 = DataSetDef.SetList(_CalcAC022, 2);
				_CalcAC022[0] = Math.Min(750, Math.Max(0, _CalcAC022[0]));
				return _CalcAC022;
			}
			set
			{
				_CalcAC022 = value;
			}
		}
		/// <summary>
		/// Bounds both slots, slot 0 to 0..1000 and slot 1 to 0..99, unlike the slot-0-only lists
		/// around it.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC023
		{
			get
			{
				_CalcAC023 = DataSetDef.SetList(_CalcAC023, 2);
				_CalcAC023[0] = Math.Min(1000, Math.Max(0, _CalcAC023[0]));
				_CalcAC023[1] = Math.Min(99, Math.Max(0, _CalcAC023[1]));
				return _CalcAC023;
			}
			set
			{
				_CalcAC023 = value;
			}
		}
		/// <summary>
		/// Ceiling 500.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC024
		{
			get
			{
				_CalcAC024 = DataSetDef.SetList(_CalcAC024, 2);
				_CalcAC024[0] = Math.Min(500, Math.Max(0, _CalcAC024[0]));
				return _CalcAC024;
			}
			set
			{
				_CalcAC024 = value;
			}
		}
		/// <summary>
		/// Ceiling 1000.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcAC025
		{
			get
			{
				_CalcAC025 = DataSetDef.SetList(_CalcAC025, 2);
				_CalcAC025[0] = Math.Min(1000, Math.Max(0, _CalcAC025[0]));
				return _CalcAC025;
			}
			set
			{
				_CalcAC025 = value;
			}
		}
		/// <summary>
		/// Ceiling 500.
		/// </summary>
		[IgnoreDataMember]
		public List<int> CalcAC026
		{
			get
			{
				_CalcAC026 = DataSetDef.SetList(_CalcAC026, 2);
				_CalcAC026[0] = Math.Min(500, Math.Max(0, _CalcAC026[0]));
				return _CalcAC026;
			}
			set
			{
				_CalcAC026 = value;
			}
		}
		/// <summary>
		/// Ceiling 999: 1000 reads back as 999.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC027
		{
			get
			{
				_CalcAC027 = DataSetDef.SetList(_CalcAC027, 2);
				_CalcAC027[0] = Math.Min(999, Math.Max(0, _CalcAC027[0]));
				return _CalcAC027;
			}
			set
			{
				_CalcAC027 = value;
			}
		}
		/// <summary>
		/// Same 0..999 bound as CalcAC027.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC028
		{
			get
			{
				_CalcAC028 = DataSetDef.SetList(_CalcAC028, 2);
				_CalcAC028[0] = Math.Min(999, Math.Max(0, _CalcAC028[0]));
				return _CalcAC028;
			}
			set
			{
				_CalcAC028 = value;
			}
		}
		/// <summary>
		/// Ceiling 500.
		/// </summary>
		[IgnoreDataMember]
        public List<int> CalcAC029
		{
			get
			{
				_CalcAC029 = DataSetDef.SetList(_CalcAC029, 2);
				_CalcAC029[0] = Math.Min(500, Math.Max(0, _CalcAC029[0]));
				return _CalcAC029;
			}
			set
			{
				_CalcAC029 = value;
			}
		}
        /// <summary>
        /// Slot 0 is held to 0..500, the range CalcAC029 to CalcAC037 share; slot 1 is unbounded.
        /// </summary>
        [IgnoreDataMember]
        public List<int> CalcAC030
        {
            get
            {
                _CalcAC030 = DataSetDef.SetList(_CalcAC030, 2);
                _CalcAC030[0] = Math.Min(500, Math.Max(0, _CalcAC030[0]));
                return _CalcAC030;
            }
            set
            {
                _CalcAC030 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC031
        {
            get
            {
                _CalcAC031 = DataSetDef.SetList(_CalcAC031, 2);
                // 600 reads back as 500.
                _CalcAC031[0] = Math.Min(500, Math.Max(0, _CalcAC031[0]));
                return _CalcAC031;
            }
            set
            {
                _CalcAC031 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC032
        {
            get
            {
                _CalcAC032 = DataSetDef.SetList(_CalcAC032, 2);
                // Same 0..500 bound.
                _CalcAC032[0] = Math.Min(500, Math.Max(0, _CalcAC032[0]));
                return _CalcAC032;
            }
            set
            {
                _CalcAC032 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC033
        {
            get
            {
                _CalcAC033 = DataSetDef.SetList(_CalcAC033, 2);
                // Same 0..500 bound; negative values read back as 0.
                _CalcAC033[0] = Math.Min(500, Math.Max(0, _CalcAC033[0]));
                return _CalcAC033;
            }
            set
            {
                _CalcAC033 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC034
        {
            get
            {
                _CalcAC034 = DataSetDef.SetList(_CalcAC034, 2);
                // Same 0..500 bound.
                _CalcAC034[0] = Math.Min(500, Math.Max(0, _CalcAC034[0]));
                return _CalcAC034;
            }
            set
            {
                _CalcAC034 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC035
        {
            get
            {
                _CalcAC035 = DataSetDef.SetList(_CalcAC035, 2);
                // Same 0..500 bound.
                _CalcAC035[0] = Math.Min(500, Math.Max(0, _CalcAC035[0]));
                return _CalcAC035;
            }
            set
            {
                _CalcAC035 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC036
        {
            get
            {
                _CalcAC036 = DataSetDef.SetList(_CalcAC036, 2);
                // Same 0..500 bound.
                _CalcAC036[0] = Math.Min(500, Math.Max(0, _CalcAC036[0]));
                return _CalcAC036;
            }
            set
            {
                _CalcAC036 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC037
        {
            get
            {
                _CalcAC037 = DataSetDef.SetList(_CalcAC037, 2);
                // Last of the 0..500 run.
                _CalcAC037[0] = Math.Min(500, Math.Max(0, _CalcAC037[0]));
                return _CalcAC037;
            }
            set
            {
                _CalcAC037 = value;
            }
        }
        /// <summary>
        /// Unlike its neighbours, both slots are bounded: slot 0 to 0..500 and slot 1 to 0..99.
        /// </summary>
        [IgnoreDataMember]
        public List<int> CalcAC038
        {
            get
            {
                _CalcAC038 = DataSetDef.SetList(_CalcAC038, 2);
                _CalcAC038[0] = Math.Min(500, Math.Max(0, _CalcAC038[0]));
                // 100 in slot 1 reads back as 99.
                _CalcAC038[1] = Math.Min(99, Math.Max(0, _CalcAC038[1]));
                return _CalcAC038;
            }
            set
            {
                _CalcAC038 = value;
            }
        }
        /// <summary>
        /// Slot 0 is held to 0..1000, the range CalcAC039 to CalcAC048 share; slot 1 is unbounded.
        /// </summary>
        [IgnoreDataMember]
        public List<int> CalcAC039
        {
            get
            {
                _CalcAC039 = DataSetDef.SetList(_CalcAC039, 2);
                _CalcAC039[0] = Math.Min(1000, Math.Max(0, _CalcAC039[0]));
                return _CalcAC039;
            }
            set
            {
                _CalcAC039 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC040
        {
            get
            {
                _CalcAC040 = DataSetDef.SetList(_CalcAC040, 2);
                // 1001 reads back as 1000.
                _CalcAC040[0] = Math.Min(1000, Math.Max(0, _CalcAC040[0]));
                return _CalcAC040;
            }
            set
            {
                _CalcAC040 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC041
        {
            get
            {
                _CalcAC041 = DataSetDef.SetList(_CalcAC041, 2);
                // Same 0..1000 bound.
                _CalcAC041[0] = Math.Min(1000, Math.Max(0, _CalcAC041[0]));
                return _CalcAC041;
            }
            set
            {
                _CalcAC041 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC042
        {
            get
            {
                _CalcAC042 = DataSetDef.SetList(_CalcAC042, 2);
                // Same 0..1000 bound.
                _CalcAC042[0] = Math.Min(1000, Math.Max(0, _CalcAC042[0]));
                return _CalcAC042;
            }
            set
            {
                _CalcAC042 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC043
        {
            get
            {
                _CalcAC043 = DataSetDef.SetList(_CalcAC043, 2);
                // Same 0..1000 bound.
                _CalcAC043[0] = Math.Min(1000, Math.Max(0, _CalcAC043[0]));
                return _CalcAC043;
            }
            set
            {
                _CalcAC043 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC044
        {
            get
            {
                _CalcAC044 = DataSetDef.SetList(_CalcAC044, 2);
                // Same 0..1000 bound.
                _CalcAC044[0] = Math.Min(1000, Math.Max(0, _CalcAC044[0]));
                return _CalcAC044;
            }
            set
            {
                _CalcAC044 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC045
        {
            get
            {
                _CalcAC045 = DataSetDef.SetList(_CalcAC045, 2);
                // Same 0..1000 bound.
                _CalcAC045[0] = Math.Min(1000, Math.Max(0, _CalcAC045[0]));
                return _CalcAC045;
            }
            set
            {
                _CalcAC045 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC046
        {
            get
            {
                _CalcAC046 = DataSetDef.SetList(_CalcAC046, 2);
                // Same 0..1000 bound.
                _CalcAC046[0] = Math.Min(1000, Math.Max(0, _CalcAC046[0]));
                return _CalcAC046;
            }
            set
            {
                _CalcAC046 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC047
        {
            get
            {
                _CalcAC047 = DataSetDef.SetList(_CalcAC047, 2);
                // Same 0..1000 bound.
                _CalcAC047[0] = Math.Min(1000, Math.Max(0, _CalcAC047[0]));
                return _CalcAC047;
            }
            set
            {
                _CalcAC047 = value;
            }
        }
        [IgnoreDataMember]
        public List<int> CalcAC048
        {
            get
            {
                _CalcAC048 = DataSetDef.SetList(_CalcAC048, 2);
                // Last of the 0..1000 run.
                _CalcAC048[0] = Math.Min(1000, Math.Max(0, _CalcAC048[0]));
                return _CalcAC048;
            }
            set
            {
                _CalcAC048 = value;
            }
        }
        /// <summary>
        /// Only slot 1 is bounded, and to the small range 0..5; slot 0 passes through unbounded.
        /// </summary>
        [IgnoreDataMember]
        public List<int> CalcAC049
        {
            get
            {
                _CalcAC049 = DataSetDef.SetList(_CalcAC049, 2);
                // 8 reads back as 5 and -2 as 0.
                _CalcAC049[1] = Math.Min(5, Math.Max(0, _CalcAC049[1]));
                return _CalcAC049;
            }
            // As elsewhere, writing does not bound anything; only the next read does.
            set
            {
                _CalcAC049 = value;
            }
        }
	}
}
