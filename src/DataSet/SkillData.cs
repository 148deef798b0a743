using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
	/// <summary>
	/// スキル指定データ (ID、威力、命中、成長、範囲)
	/// CSVでは id,name,power,accuracy,growth[0],growth[1],scope の順
	/// </summary>
	[DataContract]
	public class SkillData : DataSetBase
	{
		[DataMember] private string _id;			// スキルID
		[DataMember] private string _name;			// 名前
		[DataMember] private int _power;			// 威力
		[DataMember] private int _accuracy;			// 命中(効果値)
		[DataMember] private List<int> _growth;		// 成長値(威力、命中)
		[DataMember] private int _scope;			// 範囲

		/// <summary>
		/// growth holds two entries, power then accuracy, which GetPower relies on.
		/// </summary>
		public SkillData()
		{
			_id = DataSetDef.NULL;
			_name = DataSetDef.NULL;
			_power = DataSetDef.INIT_SKILLDATA_POWER;
			_accuracy = DataSetDef.INIT_SKILLDATA_ACCURACY;
			_growth = DataSetDef.SetInitialize(2, DataSetDef.INIT_SKILLDATA_GROWTH);
			_scope = 0;
		}

		public SkillData(SkillData dat)
		{
			Set(dat);
		}

		public void Set(SkillData dat)
		{
			// Copied through the getters, so the copy holds clamped power and accuracy and
			// non-null strings.
			_id = dat.id;
			_name = dat.name;
			_power = dat.power;
			_accuracy = dat.accuracy;
			_growth = DataSetDef.ListCopy(dat.growth);
			_scope = dat.scope;
		}

		[IgnoreDataMember] public string id { get { return _id = _id ?? DataSetDef.NULL; } set { _id = value; } }
		[IgnoreDataMember] public string name { get { return _name = _name ?? DataSetDef.NULL; } set { _name = value; } }
		[IgnoreDataMember] public int power
		{
			// The getter clamps to [MIN_SKILLDATA_POWER, MAX_SKILLDATA_POWER] and stores the
			// result, so an out-of-range set value is replaced on the first read.
			get { return _power = Math.Min(DataSetDef.MAX_SKILLDATA_POWER, Math.Max(DataSetDef.MIN_SKILLDATA_POWER, _power)); }
			set { _power = value; }
		}
		[IgnoreDataMember] public int accuracy
		{
			get { return _accuracy = Math.Min(DataSetDef.MAX_SKILLDATA_VALUE, Math.Max(DataSetDef.MIN_SKILLDATA_VALUE, _accuracy)); }
			set { _accuracy = value; }
		}
		/// <summary> 効果値 (命中と同じ値) </summary>
		[IgnoreDataMember] public int value { get { return accuracy; } set { accuracy = value; } }
		[IgnoreDataMember] public List<int> growth { get { return _growth; } set { _growth = value; } }
		[IgnoreDataMember] public int scope { get { return _scope; } set { _scope = value; } }

		/// <summary>
		/// レベルでの表示値
		/// </summary>
		public int GetDispVal(int lvl)
		{
			List<int> p = GetPower(lvl);
			return DataSetDef.GetDispVal(id, p[0], p[1]);
		}

		/// <summary>
		/// レベルでの威力と命中 (SKILLDATA_GROWTH レベル毎に成長値を加える)
		/// </summary>
		/// <returns>[0]威力 [1]命中</returns>
		public List<int> GetPower(int lvl)
		{
			// A negative level counts as 0, and the integer division drops partial steps. E.g.
			// SKILLDATA_GROWTH 5 and lvl 12 give ups 2, so the power is power + 2 * growth[0],
			// clamped.
			int ups = Math.Max(0, lvl) / DataSetDef.SKILLDATA_GROWTH;
			return new List<int>()
			{
				Math.Min(DataSetDef.MAX_SKILLDATA_POWER, Math.Max(DataSetDef.MIN_SKILLDATA_POWER, power + growth[0] * ups)),
				Math.Min(DataSetDef.MAX_SKILLDATA_VALUE, Math.Max(DataSetDef.MIN_SKILLDATA_VALUE, accuracy + growth[1] * ups)),
			};
		}
	}
}
