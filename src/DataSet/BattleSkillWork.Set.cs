/*
 * Resets, reads, decrements and copies the per-skill two-value Calc lists of BattleSkillWork, and
 * defines nested holders for attribute damage, skill negation and per-defender battle results.
 * ClearSelect, SubSelect and GetSelect take a skill id, skip it when statusId contains it, and
 * otherwise reach the matching property by reflection on the name "Calc" plus the id. The SetXX
 * methods each copy one group of Calc lists from another BattleSkillWork through
 * DataSetDef.ListCopy, while SetStatus passes the status coefficient and buff data to Set on this
 * instance's own objects. BTLDefData gathers a defender, its party, damage lists, hit, critical,
 * block and resist flags, attribute values and NegateSkill entries, and both of its constructors
 * give them the same defaults.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace DataSet
{
	/// <summary>
	/// バトルスキルプロセス用ワーク.
	/// </summary>
	public partial class BattleSkillWork : DataSetBase
	{
		#region _CalcSEXXX

		/// <summary>
		/// Resets all 34 SE entries, writing each field directly with the list
		/// DataSetDef.SetInitialize&lt;int&gt;( 2, 0 ) returns, the same call GetSelect uses for
		/// its fallback result. Among the groups handled in this part of the class, only SE and SF
		/// have a clear method.
		/// </summary>
		public void ClearSE()
		{
			_CalcSE001 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE002 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE003 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE004 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE005 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE006 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE007 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE008 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE009 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE010 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE011 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE012 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE013 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE014 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE015 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE016 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE017 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE018 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE019 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE020 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE021 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE022 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE023 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE024 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE025 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE026 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE027 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE028 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE029 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE030 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE031 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE032 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE033 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSE034 = DataSetDef.SetInitialize<int>( 2, 0 );
		}
		#endregion

		#region _CalcSFXXX

		/// <summary>
		/// Same reset as ClearSE, applied to the two SF entries.
		/// </summary>
		public void ClearSF()
		{
			_CalcSF001 = DataSetDef.SetInitialize<int>( 2, 0 );
			_CalcSF002 = DataSetDef.SetInitialize<int>( 2, 0 );
		}
		#endregion

		/// <summary>
		/// Zeroes one Calc entry chosen by name: skillId is appended to "Calc", so "SE003" reaches
		/// the CalcSE003 property, and that property is set to a new list {0, 0}. Ids contained in
		/// statusId are left untouched. skillId must name a public instance property of this class
		/// that holds a List&lt;int&gt;; for any other name GetProperty returns null and the
		/// GetValue call throws before anything is written.
		/// </summary>
		public void ClearSelect( string skillId )
		{
			if( !statusId.Contains( skillId ) ) {
				string	sel = "Calc";
				PropertyInfo info = typeof(BattleSkillWork).GetProperty( sel + skillId );
				List<int>	valTmp = new List<int>( new int[]{0, 0} );
				List<int>	val = (List<int>)info.GetValue( this, null );

				info.SetValue( this, valTmp, null );
			}
		}
		/// <summary>
		/// Subtracts val from the two values of the Calc entry named by skillId, flooring each slot
		/// at zero: when val[i] is larger than the stored value, that slot becomes 0 instead of
		/// going negative. For example, stored {5, 3} minus val {2, 4} gives {3, 0}. Both val and
		/// the stored list need at least two elements, or the list indexer throws. As in
		/// ClearSelect, ids in statusId are skipped, and an id without a matching property makes
		/// the reflection lookup fail.
		/// </summary>
		public void SubSelect( string skillId, List<int> val )
		{
			if( !statusId.Contains( skillId ) ) {
				string	sel = "Calc";
				PropertyInfo info = typeof(BattleSkillWork).GetProperty( sel + skillId );
				// The list read from the property is edited in place by the next two lines and
				// then handed back to the property setter.
				List<int>	valSel = (List<int>)info.GetValue( this, null );
				valSel[0] = (val[0] <= valSel[0]) ? (valSel[0] - val[0]) : 0;
				valSel[1] = (val[1] <= valSel[1]) ? (valSel[1] - val[1]) : 0;
				info.SetValue( this, valSel, null );
			}
		}

		/// <summary>
		/// Returns the two-value list of the Calc entry named by skillId, or, for an id in
		/// statusId, the default built below, so callers do not need to check statusId themselves.
		/// The reflected value is whatever the property returns, cast to List&lt;int&gt;.
		/// </summary>
		public List<int> GetSelect( string skillId )
		{
			// Default result, kept only when the id is in statusId; otherwise the property value
			// replaces it.
			List<int>	valSel = DataSetDef.SetInitialize<int>( 2, 0 );

			if( !statusId.Contains( skillId ) ) {
				string	sel = "Calc";
				PropertyInfo info = typeof(BattleSkillWork).GetProperty( sel + skillId );
				valSel = (List<int>)info.GetValue( this, null );
			}
			return valSel;
		}

		#region _CalcXXXXX

		/// <summary>
		/// Takes dat's status coefficients and buffs by calling Set on this instance's existing
		/// _statusCoeff and _statusBuff objects, whereas the group copiers below assign the results
		/// of ListCopy to their fields. None of the Calc lists are touched here.
		/// </summary>
		public void SetStatus( BattleSkillWork dat )
		{
			_statusCoeff.Set( dat.statusCoeff );
			_statusBuff.Set( dat.statusBuff );
		}
		#endregion

		#region _CalcAAXXX

		/// <summary>
		/// Copies the four AA entries from dat, reading its public Calc properties and writing this
		/// instance's private fields through DataSetDef.ListCopy. Each SetXX method below follows
		/// the same pattern for its own group, so each group can be taken over from another work
		/// object separately.
		/// </summary>
		public void SetAA( BattleSkillWork dat )
		{
			_CalcAA001 = DataSetDef.ListCopy( dat.CalcAA001 );
			_CalcAA002 = DataSetDef.ListCopy( dat.CalcAA002 );
			_CalcAA003 = DataSetDef.ListCopy( dat.CalcAA003 );
			_CalcAA004 = DataSetDef.ListCopy( dat.CalcAA004 );
		}
		#endregion

		#region _CalcABXXX

		/// <summary>
		/// Same per-group copy, for the 17 AB entries.
		/// </summary>
		public void SetAB( BattleSkillWork dat )
		{
			_CalcAB001 = DataSetDef.ListCopy( dat.CalcAB001 );
			_CalcAB002 = DataSetDef.ListCopy( dat.CalcAB002 );
			_CalcAB003 = DataSetDef.ListCopy( dat.CalcAB003 );
			_CalcAB004 = DataSetDef.ListCopy( dat.CalcAB004 );
			_CalcAB005 = DataSetDef.ListCopy( dat.CalcAB005 );
			_CalcAB006 = DataSetDef.ListCopy( dat.CalcAB006 );
			_CalcAB007 = DataSetDef.ListCopy( dat.CalcAB007 );
			_CalcAB008 = DataSetDef.ListCopy( dat.CalcAB008 );
			_CalcAB009 = DataSetDef.ListCopy( dat.CalcAB009 );
			_CalcAB010 = DataSetDef.ListCopy( dat.CalcAB010 );
			_CalcAB011 = DataSetDef.ListCopy( dat.CalcAB011 );
			_CalcAB012 = DataSetDef.ListCopy( dat.CalcAB012 );
			_CalcAB013 = DataSetDef.ListCopy( dat.CalcAB013 );
			_CalcAB014 = DataSetDef.ListCopy( dat.CalcAB014 );
			_CalcAB015 = DataSetDef.ListCopy( dat.CalcAB015 );
			_CalcAB016 = DataSetDef.ListCopy( dat.CalcAB016 );
			_CalcAB017 = DataSetDef.ListCopy( dat.CalcAB017 );
		}
		#endregion

		#region _CalcACXXX

		/// <summary>
		/// Same per-group copy, for the 50 AC entries.
		/// </summary>
		public void SetAC( BattleSkillWork dat )
		{
			_CalcAC001 = DataSetDef.ListCopy( dat.CalcAC001 );
			_CalcAC002 = DataSetDef.ListCopy( dat.CalcAC002 );
			_CalcAC003 = DataSetDef.ListCopy( dat.CalcAC003 );
			_CalcAC004 = DataSetDef.ListCopy( dat.CalcAC004 );
			_CalcAC005 = DataSetDef.ListCopy( dat.CalcAC005 );
			_CalcAC006 = DataSetDef.ListCopy( dat.CalcAC006 );
			_CalcAC007 = DataSetDef.ListCopy( dat.CalcAC007 );
			_CalcAC008 = DataSetDef.ListCopy( dat.CalcAC008 );
			_CalcAC009 = DataSetDef.ListCopy( dat.CalcAC009 );
			_CalcAC010 = DataSetDef.ListCopy( dat.CalcAC010 );
			_CalcAC011 = DataSetDef.ListCopy( dat.CalcAC011 );
			_CalcAC012 = DataSetDef.ListCopy( dat.CalcAC012 );
			_CalcAC013 = DataSetDef.ListCopy( dat.CalcAC013 );
			_CalcAC014 = DataSetDef.ListCopy( dat.CalcAC014 );
			_CalcAC015 = DataSetDef.ListCopy( dat.CalcAC015 );
			_CalcAC016 = DataSetDef.ListCopy( dat.CalcAC016 );
			_CalcAC017 = DataSetDef.ListCopy( dat.CalcAC017 );
			_CalcAC018 = DataSetDef.ListCopy( dat.CalcAC018 );
			_CalcAC019 = DataSetDef.ListCopy( dat.CalcAC019 );
			_CalcAC020 = DataSetDef.ListCopy( dat.CalcAC020 );
			_CalcAC021 = DataSetDef.ListCopy( dat.CalcAC021 );
			_CalcAC022 = DataSetDef.ListCopy( dat.CalcAC022 );
			_CalcAC023 = DataSetDef.ListCopy( dat.CalcAC023 );
			_CalcAC024 = DataSetDef.ListCopy( dat.CalcAC024 );
			_CalcAC025 = DataSetDef.ListCopy( dat.CalcAC025 );
			_CalcAC026 = DataSetDef.ListCopy( dat.CalcAC026 );
			_CalcAC027 = DataSetDef.ListCopy( dat.CalcAC027 );
			_CalcAC028 = DataSetDef.ListCopy( dat.CalcAC028 );
			_CalcAC029 = DataSetDef.ListCopy( dat.CalcAC029 );
			_CalcAC030 = DataSetDef.ListCopy( dat.CalcAC030 );
			_CalcAC031 = DataSetDef.ListCopy( dat.CalcAC031 );
			_CalcAC032 = DataSetDef.ListCopy( dat.CalcAC032 );
			_CalcAC033 = DataSetDef.ListCopy( dat.CalcAC033 );
			_CalcAC034 = DataSetDef.ListCopy( dat.CalcAC034 );
			_CalcAC035 = DataSetDef.ListCopy( dat.CalcAC035 );
			_CalcAC036 = DataSetDef.ListCopy( dat.CalcAC036 );
			_CalcAC037 = DataSetDef.ListCopy( dat.CalcAC037 );
			_CalcAC038 = DataSetDef.ListCopy( dat.CalcAC038 );
			_CalcAC039 = DataSetDef.ListCopy( dat.CalcAC039 );
			_CalcAC040 = DataSetDef.ListCopy( dat.CalcAC040 );
			_CalcAC041 = DataSetDef.ListCopy( dat.CalcAC041 );
			_CalcAC042 = DataSetDef.ListCopy( dat.CalcAC042 );
			_CalcAC043 = DataSetDef.ListCopy( dat.CalcAC043 );
			_CalcAC044 = DataSetDef.ListCopy( dat.CalcAC044 );
			_CalcAC045 = DataSetDef.ListCopy( dat.CalcAC045 );
			_CalcAC046 = DataSetDef.ListCopy( dat.CalcAC046 );
			_CalcAC047 = DataSetDef.ListCopy( dat.CalcAC047 );
			_CalcAC048 = DataSetDef.ListCopy( dat.CalcAC048 );
			_CalcAC049 = DataSetDef.ListCopy( dat.CalcAC049 );
			_CalcAC050 = DataSetDef.ListCopy( dat.CalcAC050 );
		}
		#endregion

		#region _CalcADXXX

		/// <summary>
		/// Same per-group copy, for the 12 AD entries.
		/// </summary>
		public void SetAD( BattleSkillWork dat )
		{
			_CalcAD001 = DataSetDef.ListCopy( dat.CalcAD001 );
			_CalcAD002 = DataSetDef.ListCopy( dat.CalcAD002 );
			_CalcAD003 = DataSetDef.ListCopy( dat.CalcAD003 );
			_CalcAD004 = DataSetDef.ListCopy( dat.CalcAD004 );
			_CalcAD005 = DataSetDef.ListCopy( dat.CalcAD005 );
			_CalcAD006 = DataSetDef.ListCopy( dat.CalcAD006 );
			_CalcAD007 = DataSetDef.ListCopy( dat.CalcAD007 );
			_CalcAD008 = DataSetDef.ListCopy( dat.CalcAD008 );
			_CalcAD009 = DataSetDef.ListCopy( dat.CalcAD009 );
			_CalcAD010 = DataSetDef.ListCopy( dat.CalcAD010 );
			_CalcAD011 = DataSetDef.ListCopy( dat.CalcAD011 );
			_CalcAD012 = DataSetDef.ListCopy( dat.CalcAD012 );
		}
		#endregion

		#region _CalcAGXXX

		/// <summary>
		/// Same per-group copy, for the three AG entries.
		/// </summary>
		public void SetAG( BattleSkillWork dat )
		{
			_CalcAG001 = DataSetDef.ListCopy( dat.CalcAG001 );
			_CalcAG002 = DataSetDef.ListCopy( dat.CalcAG002 );
			_CalcAG003 = DataSetDef.ListCopy( dat.CalcAG003 );
		}
		#endregion

		#region _CalcSAXXX

		/// <summary>
		/// Same per-group copy, for the 24 SA entries.
		/// </summary>
		public void SetSA( BattleSkillWork dat )
		{
			_CalcSA001 = DataSetDef.ListCopy( dat.CalcSA001 );
			_CalcSA002 = DataSetDef.ListCopy( dat.CalcSA002 );
			_CalcSA003 = DataSetDef.ListCopy( dat.CalcSA003 );
			_CalcSA004 = DataSetDef.ListCopy( dat.CalcSA004 );
			_CalcSA005 = DataSetDef.ListCopy( dat.CalcSA005 );
			_CalcSA006 = DataSetDef.ListCopy( dat.CalcSA006 );
			_CalcSA007 = DataSetDef.ListCopy( dat.CalcSA007 );
			_CalcSA008 = DataSetDef.ListCopy( dat.CalcSA008 );
			_CalcSA009 = DataSetDef.ListCopy( dat.CalcSA009 );
			_CalcSA010 = DataSetDef.ListCopy( dat.CalcSA010 );
			_CalcSA011 = DataSetDef.ListCopy( dat.CalcSA011 );
			_CalcSA012 = DataSetDef.ListCopy( dat.CalcSA012 );
			_CalcSA013 = DataSetDef.ListCopy( dat.CalcSA013 );
			_CalcSA014 = DataSetDef.ListCopy( dat.CalcSA014 );
			_CalcSA015 = DataSetDef.ListCopy( dat.CalcSA015 );
			_CalcSA016 = DataSetDef.ListCopy( dat.CalcSA016 );
			_CalcSA017 = DataSetDef.ListCopy( dat.CalcSA017 );
			_CalcSA018 = DataSetDef.ListCopy( dat.CalcSA018 );
			_CalcSA019 = DataSetDef.ListCopy( dat.CalcSA019 );
			_CalcSA020 = DataSetDef.ListCopy( dat.CalcSA020 );
			_CalcSA021 = DataSetDef.ListCopy( dat.CalcSA021 );
			_CalcSA022 = DataSetDef.ListCopy( dat.CalcSA022 );
			_CalcSA023 = DataSetDef.ListCopy( dat.CalcSA023 );
			_CalcSA024 = DataSetDef.ListCopy( dat.CalcSA024 );
		}
		#endregion

		#region _CalcSBXXX

		/// <summary>
		/// Same per-group copy, for the six SB entries.
		/// </summary>
		public void SetSB( BattleSkillWork dat )
		{
			_CalcSB001 = DataSetDef.ListCopy( dat.CalcSB001 );
			_CalcSB002 = DataSetDef.ListCopy( dat.CalcSB002 );
			_CalcSB003 = DataSetDef.ListCopy( dat.CalcSB003 );
			_CalcSB004 = DataSetDef.ListCopy( dat.CalcSB004 );
			_CalcSB005 = DataSetDef.ListCopy( dat.CalcSB005 );
			_CalcSB006 = DataSetDef.ListCopy( dat.CalcSB006 );
		}
		#endregion

		#region _CalcSCXXX

		/// <summary>
		/// Same per-group copy, for the 63 SC entries, the largest group handled here.
		/// </summary>
		public void SetSC( BattleSkillWork dat )
		{
			_CalcSC001 = DataSetDef.ListCopy( dat.CalcSC001 );
			_CalcSC002 = DataSetDef.ListCopy( dat.CalcSC002 );
			_CalcSC003 = DataSetDef.ListCopy( dat.CalcSC003 );
			_CalcSC004 = DataSetDef.ListCopy( dat.CalcSC004 );
			_CalcSC005 = DataSetDef.ListCopy( dat.CalcSC005 );
			_CalcSC006 = DataSetDef.ListCopy( dat.CalcSC006 );
			_CalcSC007 = DataSetDef.ListCopy( dat.CalcSC007 );
			_CalcSC008 = DataSetDef.ListCopy( dat.CalcSC008 );
			_CalcSC009 = DataSetDef.ListCopy( dat.CalcSC009 );
			_CalcSC010 = DataSetDef.ListCopy( dat.CalcSC010 );
			_CalcSC011 = DataSetDef.ListCopy( dat.CalcSC011 );
			_CalcSC012 = DataSetDef.ListCopy( dat.CalcSC012 );
			_CalcSC013 = DataSetDef.ListCopy( dat.CalcSC013 );
			_CalcSC014 = DataSetDef.ListCopy( dat.CalcSC014 );
			_CalcSC015 = DataSetDef.ListCopy( dat.CalcSC015 );
			_CalcSC016 = DataSetDef.ListCopy( dat.CalcSC016 );
			_CalcSC017 = DataSetDef.ListCopy( dat.CalcSC017 );
			_CalcSC018 = DataSetDef.ListCopy( dat.CalcSC018 );
			_CalcSC019 = DataSetDef.ListCopy( dat.CalcSC019 );
			_CalcSC020 = DataSetDef.ListCopy( dat.CalcSC020 );
			_CalcSC021 = DataSetDef.ListCopy( dat.CalcSC021 );
			_CalcSC022 = DataSetDef.ListCopy( dat.CalcSC022 );
			_CalcSC023 = DataSetDef.ListCopy( dat.CalcSC023 );
			_CalcSC024 = DataSetDef.ListCopy( dat.CalcSC024 );
			_CalcSC025 = DataSetDef.ListCopy( dat.CalcSC025 );
			_CalcSC026 = DataSetDef.ListCopy( dat.CalcSC026 );
			_CalcSC027 = DataSetDef.ListCopy( dat.CalcSC027 );
			_CalcSC028 = DataSetDef.ListCopy( dat.CalcSC028 );
			_CalcSC029 = DataSetDef.ListCopy( dat.CalcSC029 );
			_CalcSC030 = DataSetDef.ListCopy( dat.CalcSC030 );
			_CalcSC031 = DataSetDef.ListCopy( dat.CalcSC031 );
			_CalcSC032 = DataSetDef.ListCopy( dat.CalcSC032 );
			_CalcSC033 = DataSetDef.ListCopy( dat.CalcSC033 );
			_CalcSC034 = DataSetDef.ListCopy( dat.CalcSC034 );
			_CalcSC035 = DataSetDef.ListCopy( dat.CalcSC035 );
			_CalcSC036 = DataSetDef.ListCopy( dat.CalcSC036 );
			_CalcSC037 = DataSetDef.ListCopy( dat.CalcSC037 );
			_CalcSC038 = DataSetDef.ListCopy( dat.CalcSC038 );
			_CalcSC039 = DataSetDef.ListCopy( dat.CalcSC039 );
			_CalcSC040 = DataSetDef.ListCopy( dat.CalcSC040 );
			_CalcSC041 = DataSetDef.ListCopy( dat.CalcSC041 );
			_CalcSC042 = DataSetDef.ListCopy( dat.CalcSC042 );
			_CalcSC043 = DataSetDef.ListCopy( dat.CalcSC043 );
			_CalcSC044 = DataSetDef.ListCopy( dat.CalcSC044 );
			_CalcSC045 = DataSetDef.ListCopy( dat.CalcSC045 );
			_CalcSC046 = DataSetDef.ListCopy( dat.CalcSC046 );
			_CalcSC047 = DataSetDef.ListCopy( dat.CalcSC047 );
			_CalcSC048 = DataSetDef.ListCopy( dat.CalcSC048 );
			_CalcSC049 = DataSetDef.ListCopy( dat.CalcSC049 );
			_CalcSC050 = DataSetDef.ListCopy( dat.CalcSC050 );
			_CalcSC051 = DataSetDef.ListCopy( dat.CalcSC051 );
			_CalcSC052 = DataSetDef.ListCopy( dat.CalcSC052 );
			_CalcSC053 = DataSetDef.ListCopy( dat.CalcSC053 );
			_CalcSC054 = DataSetDef.ListCopy( dat.CalcSC054 );
			_CalcSC055 = DataSetDef.ListCopy( dat.CalcSC055 );
			_CalcSC056 = DataSetDef.ListCopy( dat.CalcSC056 );
			_CalcSC057 = DataSetDef.ListCopy( dat.CalcSC057 );
			_CalcSC058 = DataSetDef.ListCopy( dat.CalcSC058 );
			_CalcSC059 = DataSetDef.ListCopy( dat.CalcSC059 );
			_CalcSC060 = DataSetDef.ListCopy( dat.CalcSC060 );
			_CalcSC061 = DataSetDef.ListCopy( dat.CalcSC061 );
			_CalcSC062 = DataSetDef.ListCopy( dat.CalcSC062 );
			_CalcSC063 = DataSetDef.ListCopy( dat.CalcSC063 );
		}
		#endregion

		#region _CalcSEXXX

		/// <summary>
		/// Counterpart of ClearSE: takes the same 34 SE entries from dat instead of resetting them.
		/// </summary>
		public void SetSE( BattleSkillWork dat )
		{
			_CalcSE001 = DataSetDef.ListCopy( dat.CalcSE001 );
			_CalcSE002 = DataSetDef.ListCopy( dat.CalcSE002 );
			_CalcSE003 = DataSetDef.ListCopy( dat.CalcSE003 );
			_CalcSE004 = DataSetDef.ListCopy( dat.CalcSE004 );
			_CalcSE005 = DataSetDef.ListCopy( dat.CalcSE005 );
			_CalcSE006 = DataSetDef.ListCopy( dat.CalcSE006 );
			_CalcSE007 = DataSetDef.ListCopy( dat.CalcSE007 );
			_CalcSE008 = DataSetDef.ListCopy( dat.CalcSE008 );
			_CalcSE009 = DataSetDef.ListCopy( dat.CalcSE009 );
			_CalcSE010 = DataSetDef.ListCopy( dat.CalcSE010 );
			_CalcSE011 = DataSetDef.ListCopy( dat.CalcSE011 );
			_CalcSE012 = DataSetDef.ListCopy( dat.CalcSE012 );
			_CalcSE013 = DataSetDef.ListCopy( dat.CalcSE013 );
			_CalcSE014 = DataSetDef.ListCopy( dat.CalcSE014 );
			_CalcSE015 = DataSetDef.ListCopy( dat.CalcSE015 );
			_CalcSE016 = DataSetDef.ListCopy( dat.CalcSE016 );
			_CalcSE017 = DataSetDef.ListCopy( dat.CalcSE017 );
			_CalcSE018 = DataSetDef.ListCopy( dat.CalcSE018 );
			_CalcSE019 = DataSetDef.ListCopy( dat.CalcSE019 );
			_CalcSE020 = DataSetDef.ListCopy( dat.CalcSE020 );
			_CalcSE021 = DataSetDef.ListCopy( dat.CalcSE021 );
			_CalcSE022 = DataSetDef.ListCopy( dat.CalcSE022 );
			_CalcSE023 = DataSetDef.ListCopy( dat.CalcSE023 );
			_CalcSE024 = DataSetDef.ListCopy( dat.CalcSE024 );
			_CalcSE025 = DataSetDef.ListCopy( dat.CalcSE025 );
			_CalcSE026 = DataSetDef.ListCopy( dat.CalcSE026 );
			_CalcSE027 = DataSetDef.ListCopy( dat.CalcSE027 );
			_CalcSE028 = DataSetDef.ListCopy( dat.CalcSE028 );
			_CalcSE029 = DataSetDef.ListCopy( dat.CalcSE029 );
			_CalcSE030 = DataSetDef.ListCopy( dat.CalcSE030 );
			_CalcSE031 = DataSetDef.ListCopy( dat.CalcSE031 );
			_CalcSE032 = DataSetDef.ListCopy( dat.CalcSE032 );
			_CalcSE033 = DataSetDef.ListCopy( dat.CalcSE033 );
			_CalcSE034 = DataSetDef.ListCopy( dat.CalcSE034 );
		}
		#endregion

		#region _CalcSFXXX

		/// <summary>
		/// Counterpart of ClearSF: takes the two SF entries from dat.
		/// </summary>
		public void SetSF( BattleSkillWork dat )
		{
			_CalcSF001 = DataSetDef.ListCopy( dat.CalcSF001 );
			_CalcSF002 = DataSetDef.ListCopy( dat.CalcSF002 );
		}
		#endregion

		/// <summary>
		/// 属性ダメージリストクラス定義.
		/// </summary>
		public class AttributeDamageList
		{
			/// <summary>
			/// val has as many slots as DataSetDef.STR_ATTRIBUTE has entries. IgnoreDataMember
			/// keeps it out of data-contract serialization.
			/// </summary>
			[IgnoreDataMember]
			public List<int> val;

			/// <summary>
			/// The slot count is read from STR_ATTRIBUTE.Count when each instance is built, and
			/// every slot starts at 0.
			/// </summary>
			public AttributeDamageList()
			{
				val = DataSetDef.SetInitialize<int>( DataSetDef.STR_ATTRIBUTE.Count, 0 );
			}
		}

		/// <summary>
		/// Holds one negation entry: the skill concerned, whether the entry is enabled, and the
		/// CheckRun and flgSubUseCount flags. The constructor runs Init, so a new entry starts with
		/// no skill and every flag false.
		/// </summary>
		public class NegateSkill
		{
			/// <summary>
			/// Every field and property of this class carries IgnoreDataMember, so none of its
			/// state takes part in data-contract serialization.
			/// </summary>
			[IgnoreDataMember]
			private SkillConfig.SkillBase	_skill;
			[IgnoreDataMember]
			private bool					_flgEnable;
			[IgnoreDataMember]
			private bool					_CheckRun;
			[IgnoreDataMember]
			private bool					_flgSubUseCount;

			public NegateSkill()
			{
				Init();
			}

			#region プロパティ

			/// <summary>
			/// The properties below are plain get and set wrappers with no checks, so callers can
			/// replace the skill or change any flag directly.
			/// </summary>
			[IgnoreDataMember]
			public SkillConfig.SkillBase skill
			{
				get { return _skill; }
				set { _skill = value; }
			}
			[IgnoreDataMember]
			public bool flgEnable
			{
				get { return _flgEnable; }
				set { _flgEnable = value; }
			}
			[IgnoreDataMember]
			public bool CheckRun
			{
				get { return _CheckRun; }
				set { _CheckRun = value; }
			}
			[IgnoreDataMember]
			public bool flgSubUseCount
			{
				get { return _flgSubUseCount; }
				set { _flgSubUseCount = value; }
			}
			#endregion

			/// <summary>
			/// Use Init rather than Clear when CheckRun must also start over.
			/// </summary>
			public void Init()
			{
				Clear();
				_CheckRun = false;
			}

			/// <summary>
			/// Leaves CheckRun unchanged, so a run-check mark set earlier survives a Clear; only
			/// Init resets it as well.
			/// </summary>
			public void Clear()
			{
				_skill			= null;
				_flgEnable		= false;
				_flgSubUseCount	= false;
			}
		}

		/// <summary>
		/// BTLDEFDATA
		/// バトル出力データ
		/// </summary>
		public partial class BTLDefData
		{
			/// <summary>
			/// Defender this result belongs to, and its party in tarParty; both are null after the
			/// parameterless constructor.
			/// </summary>
			[IgnoreDataMember]
			public DivisionData def;
			[IgnoreDataMember]
			public PartyData tarParty;
			[IgnoreDataMember]
			public bool friendlyAttack;
			/// <summary>
			/// The HP, MP, counter, add and suicide damage lists each start with a single slot; the
			/// Init methods at the end of the class reassign them.
			/// </summary>
			[IgnoreDataMember]
			public List<int> damageHP;
			[IgnoreDataMember]
			public List<int> damageMP;
			/// <summary>
			/// Starts as an empty list; each AttributeDamageList added to it holds one slot per
			/// attribute.
			/// </summary>
			[IgnoreDataMember]
			public List<AttributeDamageList> damageSub;
			/// <summary>
			/// damageCounter and damageSuicide start at -1, while the HP, MP and add lists start at
			/// 0.
			/// </summary>
			[IgnoreDataMember]
			public List<int> damageCounter;
			[IgnoreDataMember]
			public List<int> damageAdd;
			[IgnoreDataMember]
			public int damageYM;
			[IgnoreDataMember]
			public List<int> damageSuicide;
			[IgnoreDataMember]
			public bool hit;
			[IgnoreDataMember]
			public bool critical;
			[IgnoreDataMember]
			public int deadlyVal;
			[IgnoreDataMember]
			public bool block;
			[IgnoreDataMember]
			public bool resist;
			/// <summary>
			/// Unlike every other field in this class, ListCri, ListBlo, ListRes and flgSA001 carry
			/// no IgnoreDataMember. Each of the three lists starts with one false entry.
			/// </summary>
			public List<bool>	ListCri;
			public List<bool>	ListBlo;
			public List<bool>	ListRes;
			/// <summary>
			/// attri starts at -1 and attriVal at 10, while attriAtkVal and attriDefVal start at 0.
			/// </summary>
			[IgnoreDataMember]
			public int attri;
			[IgnoreDataMember]
			public DOUBLE attriAtkVal;
			[IgnoreDataMember]
			public DOUBLE attriDefVal;
			[IgnoreDataMember]
			public int attriVal;
			[IgnoreDataMember]
			public int sc024Val;
			/// <summary>
			/// Twenty condition flags, all false after either constructor.
			/// </summary>
			[IgnoreDataMember]
			public List<bool> condFlg;
			public bool flgSA001;
			/// <summary>
			/// Filled by DataSetDef.SetList with DataSetDef.BATTLECALCF_NEGATE in both
			/// constructors.
			/// </summary>
			[IgnoreDataMember]
			public List<NegateSkill> negateSkill;
			/// <summary>
			/// Starts as an empty list of ids.
			/// </summary>
			[IgnoreDataMember]
			public List<string> execId;

			/// <summary>
			/// Creates a result with no defender or party. Every other field gets the same default
			/// as in the two-argument constructor, so a changed default has to be made in both.
			/// </summary>
			public		BTLDefData()
			{
				def					= null;
				tarParty			= null;
				friendlyAttack		= false;
				InitDamageHP();
				InitDamageMP();
				damageSub			= new List<AttributeDamageList>();
				InitDamageCounter();
				InitDamageAdd();
				damageYM			= 0;
				InitDamageSuicide();
				hit					= false;
				critical			= false;
				deadlyVal			= 0;
				block				= false;
				resist				= false;
				ListCri				= DataSetDef.SetInitialize<bool>( 1, false );
				ListBlo				= DataSetDef.SetInitialize<bool>( 1, false );
				ListRes				= DataSetDef.SetInitialize<bool>( 1, false );
				attri				= -1;
				attriAtkVal			= 0;
				attriDefVal			= 0;
				attriVal			= 10;
				sc024Val			= 0;
				condFlg				= DataSetDef.SetInitialize<bool>( 20, false );
				// The field has no initializer, so negateSkill is still null when it is passed to
				// SetList here.
				negateSkill			= DataSetDef.SetList<NegateSkill>( negateSkill, DataSetDef.BATTLECALCF_NEGATE );
				flgSA001			= false;
				execId				= new List<string>();
			}

			/// <summary>
			/// 防御者DIVISIONで初期化.
			/// </summary>
			/// <param name="defDiv">防御者データ.</param>
			public		BTLDefData( DivisionData defDiv, PartyData tarPd )
			{
				// Only def and tarParty differ from the parameterless constructor; the remaining
				// assignments repeat its defaults, including the null negateSkill handed to
				// SetList.
				def					= defDiv;
				tarParty			= tarPd;
				friendlyAttack		= false;
				InitDamageHP();
				InitDamageMP();
				damageSub			= new List<AttributeDamageList>();
				InitDamageCounter();
				InitDamageAdd();
				damageYM			= 0;
				InitDamageSuicide();
				hit					= false;
				critical			= false;
				deadlyVal			= 0;
				block				= false;
				resist				= false;
				ListCri				= DataSetDef.SetInitialize<bool>( 1, false );
				ListBlo				= DataSetDef.SetInitialize<bool>( 1, false );
				ListRes				= DataSetDef.SetInitialize<bool>( 1, false );
				attri				= -1;
				attriAtkVal			= 0;
				attriDefVal			= 0;
				attriVal			= 10;
				sc024Val			= 0;
				condFlg				= DataSetDef.SetInitialize<bool>( 20, false );
				negateSkill			= DataSetDef.SetList<NegateSkill>( negateSkill, DataSetDef.BATTLECALCF_NEGATE );
				flgSA001			= false;
				execId				= new List<string>();
			}
			/// <summary>
			/// Both constructors call this, and it can also reset the HP damage list alone without
			/// rebuilding the rest of the result.
			/// </summary>
			public void		InitDamageHP()
			{
				damageHP			= DataSetDef.SetInitialize<int>( 1, 0 );
			}
			public void		InitDamageMP()
			{
				damageMP			= DataSetDef.SetInitialize<int>( 1, 0 );
			}
			/// <summary>
			/// Uses -1 as the initial value, unlike the HP, MP and add lists, which start at 0.
			/// </summary>
			public void		InitDamageCounter()
			{
				damageCounter		= DataSetDef.SetInitialize<int>( 1, -1 );
			}
			public void		InitDamageAdd()
			{
				damageAdd			= DataSetDef.SetInitialize<int>( 1, 0 );
			}
			/// <summary>
			/// Also starts at -1, matching InitDamageCounter.
			/// </summary>
			public void		InitDamageSuicide()
			{
				damageSuicide		= DataSetDef.SetInitialize<int>( 1, -1 );
			}
		}
	}
}
