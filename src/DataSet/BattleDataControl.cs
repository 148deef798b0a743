/*
 * Holds serializable battle control state: an enemyData number, result, round, a field name, a
 * point value and flags for events, selector, window and logging. Only the protected fields are
 * serialized, and most public properties pass straight through to them. The result getter clamps
 * into the DataSetDef range and stores the clamped value back. The field getter turns null into
 * DataSetDef.NULL. Set copies another instance, reading result and field through those getters.
 */
using DataSet;
using System;
using System.Runtime.Serialization;

namespace DataSet
{
	[DataContract]
	public class BattleDataControl : DataSetBase
	{
		[DataMember]
		protected int	_enemyData;
		[DataMember]
		protected int	_result;
		[DataMember]
		protected int	_round;
		[DataMember]
		protected bool	_events;
		[DataMember]
		protected string _field;
		[DataMember]
		protected int	_point;
		[DataMember]
		protected bool	_selector;
		[DataMember]
		protected bool	_window;
		[DataMember]
		protected bool	_logEnable;

		/// <summary>
		/// By default window and logEnable are on, and everything else is off, zero or at its
		/// minimum.
		/// </summary>
		public BattleDataControl()
		{
			_enemyData = 0;
			_result = DataSetDef.MIN_BATTLEDATACONTROL_RESULT;
			_round = 0;
			_events = false;
			_field = DataSetDef.NULL;
			_point = 0;
			_selector = false;
			_window = true;
			_logEnable = true;
		}

		public BattleDataControl( BattleDataControl dat )
			{ Set( dat ); }

		[IgnoreDataMember]
		public int enemyData { get { return( _enemyData ); } set { _enemyData = value; } }
		[IgnoreDataMember]
		public int result { get { return( _result = Math.Min( DataSetDef.MAX_BATTLEDATACONTROL_RESULT, Math.Max( DataSetDef.MIN_BATTLEDATACONTROL_RESULT, _result ) ) ); } set { _result = value; } }
		[IgnoreDataMember]
		public int round { get { return( _round ); } set { _round = value; } }
		[IgnoreDataMember]
		public bool events { get { return( _events ); } set { _events = value; } }
		[IgnoreDataMember]
		public string field { get { return( _field ?? DataSetDef.NULL ); } set { _field = value; } }
		[IgnoreDataMember]
		public int point { get { return( _point ); } set { _point = value; } }
		[IgnoreDataMember]
		public bool selector { get { return( _selector ); } set { _selector = value; } }
		[IgnoreDataMember]
		public bool window { get { return( _window ); } set { _window = value; } }
		[IgnoreDataMember]
		public bool logEnable { get { return( _logEnable ); } set { _logEnable = value; } }

		/// <summary>
		/// Copies only the fields declared in this class. Because result and field are read through
		/// their getters, the copy gets a clamped result and no null field, and the source's own
		/// _result is clamped too. A null dat throws NullReferenceException.
		/// </summary>
		public void Set( BattleDataControl dat )
		{
			_enemyData = dat.enemyData;
			_result = dat.result;
			_round = dat.round;
			_events = dat.events;
			_field = dat.field;
			_point = dat.point;
			_selector = dat.selector;
			_window = dat._window;
			_logEnable = dat._logEnable;
		}
	}
}
