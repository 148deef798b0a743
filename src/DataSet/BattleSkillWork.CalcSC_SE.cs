using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using System;

namespace DataSet
{
	/// <summary>バトルスキル計算式ワーク</summary>
	public partial class BattleSkillWork : DataSetBase
	{
#if BATTLESKILLWORK_FIELDS_HERE // the fields _CalcSC017.._CalcSE013 are declared with all the others in BattleSkillWork.Fields.cs
		/// <summary>計算式 SC017</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC017;
		/// <summary>計算式 SC018</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC018;
		/// <summary>計算式 SC019</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC019;
		/// <summary>計算式 SC020</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC020;
		/// <summary>計算式 SC021</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC021;
		/// <summary>計算式 SC022</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC022;
		/// <summary>計算式 SC023</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC023;
		/// <summary>計算式 SC024</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC024;
		/// <summary>計算式 SC025</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC025;
		/// <summary>計算式 SC026</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC026;
		/// <summary>計算式 SC027</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC027;
		/// <summary>計算式 SC028</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC028;
		/// <summary>計算式 SC029</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC029;
		/// <summary>計算式 SC030</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC030;
		/// <summary>計算式 SC031</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC031;
		/// <summary>計算式 SC032</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC032;
		/// <summary>計算式 SC033</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC033;
		/// <summary>計算式 SC034</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC034;
		/// <summary>計算式 SC035</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC035;
		/// <summary>計算式 SC036</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC036;
		/// <summary>計算式 SC037</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC037;
		/// <summary>計算式 SC038</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC038;
		/// <summary>計算式 SC039</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC039;
		/// <summary>計算式 SC040</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC040;
		/// <summary>計算式 SC041</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC041;
		/// <summary>計算式 SC042</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC042;
		/// <summary>計算式 SC043</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC043;
		/// <summary>計算式 SC044</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC044;
		/// <summary>計算式 SC045</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC045;
		/// <summary>計算式 SC046</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC046;
		/// <summary>計算式 SC047</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC047;
		/// <summary>計算式 SC048</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC048;
		/// <summary>計算式 SC049</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC049;
		/// <summary>計算式 SC050</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC050;
		/// <summary>計算式 SC051</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC051;
		/// <summary>計算式 SC052</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC052;
		/// <summary>計算式 SC053</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC053;
		/// <summary>計算式 SC054</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC054;
		/// <summary>計算式 SC055</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC055;
		/// <summary>計算式 SC056</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC056;
		/// <summary>計算式 SC057</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC057;
		/// <summary>計算式 SC058</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC058;
		/// <summary>計算式 SC059</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC059;
		/// <summary>計算式 SC060</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC060;
		/// <summary>計算式 SC061</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC061;
		/// <summary>計算式 SC062</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC062;
		/// <summary>計算式 SC063</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSC063;
		/// <summary>計算式 SE001</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE001;
		/// <summary>計算式 SE002</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE002;
		/// <summary>計算式 SE003</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE003;
		/// <summary>計算式 SE004</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE004;
		/// <summary>計算式 SE005</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE005;
		/// <summary>計算式 SE006</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE006;
		/// <summary>計算式 SE007</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE007;
		/// <summary>計算式 SE008</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE008;
		/// <summary>計算式 SE009</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE009;
		/// <summary>計算式 SE010</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE010;
		/// <summary>計算式 SE011</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE011;
		/// <summary>計算式 SE012</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE012;
		/// <summary>計算式 SE013</summary>
		[DataMember(IsRequired = false)]
		private List<int> _CalcSE013;
#endif

		/// <summary>計算式 SC017</summary>
		[IgnoreDataMember]
		public List<int> CalcSC017
		{
			get
			{
				this._CalcSC017 = DataSet.DataSetDef.SetList(this._CalcSC017, 2);
				this._CalcSC017[0] = Math.Min(1000, Math.Max(0, this._CalcSC017[0]));
				this._CalcSC017[1] = Math.Min(99, Math.Max(0, this._CalcSC017[1]));
				return this._CalcSC017;
			}

			set
			{
				this._CalcSC017 = value;
			}
		}

		/// <summary>計算式 SC018</summary>
		[IgnoreDataMember]
		public List<int> CalcSC018
		{
			get
			{
				this._CalcSC018 = DataSet.DataSetDef.SetList(this._CalcSC018, 2);
				this._CalcSC018[0] = Math.Min(1000, Math.Max(0, this._CalcSC018[0]));
				this._CalcSC018[1] = Math.Min(99, Math.Max(0, this._CalcSC018[1]));
				return this._CalcSC018;
			}

			set
			{
				this._CalcSC018 = value;
			}
		}

		/// <summary>計算式 SC019</summary>
		[IgnoreDataMember]
		public List<int> CalcSC019
		{
			get
			{
				this._CalcSC019 = DataSet.DataSetDef.SetList(this._CalcSC019, 2);
				this._CalcSC019[0] = Math.Min(9999, Math.Max(0, this._CalcSC019[0]));
				this._CalcSC019[1] = Math.Min(99, Math.Max(0, this._CalcSC019[1]));
				return this._CalcSC019;
			}

			set
			{
				this._CalcSC019 = value;
			}
		}

		/// <summary>計算式 SC020</summary>
		[IgnoreDataMember]
		public List<int> CalcSC020
		{
			get
			{
				this._CalcSC020 = DataSet.DataSetDef.SetList(this._CalcSC020, 2);
				this._CalcSC020[0] = Math.Min(9999, Math.Max(0, this._CalcSC020[0]));
				this._CalcSC020[1] = Math.Min(99, Math.Max(0, this._CalcSC020[1]));
				return this._CalcSC020;
			}

			set
			{
				this._CalcSC020 = value;
			}
		}

		/// <summary>計算式 SC021</summary>
		[IgnoreDataMember]
		public List<int> CalcSC021
		{
			get
			{
				this._CalcSC021 = DataSet.DataSetDef.SetList(this._CalcSC021, 2);
				this._CalcSC021[0] = Math.Min(9999, Math.Max(0, this._CalcSC021[0]));
				this._CalcSC021[1] = Math.Min(99, Math.Max(0, this._CalcSC021[1]));
				return this._CalcSC021;
			}

			set
			{
				this._CalcSC021 = value;
			}
		}

		/// <summary>計算式 SC022</summary>
		[IgnoreDataMember]
		public List<int> CalcSC022
		{
			get
			{
				this._CalcSC022 = DataSet.DataSetDef.SetList(this._CalcSC022, 2);
				this._CalcSC022[0] = Math.Min(1000, Math.Max(0, this._CalcSC022[0]));
				this._CalcSC022[1] = Math.Min(99, Math.Max(0, this._CalcSC022[1]));
				return this._CalcSC022;
			}

			set
			{
				this._CalcSC022 = value;
			}
		}

		/// <summary>計算式 SC023</summary>
		[IgnoreDataMember]
		public List<int> CalcSC023
		{
			get
			{
				this._CalcSC023 = DataSet.DataSetDef.SetList(this._CalcSC023, 2);
				this._CalcSC023[0] = Math.Min(1000, Math.Max(0, this._CalcSC023[0]));
				this._CalcSC023[1] = Math.Min(99, Math.Max(0, this._CalcSC023[1]));
				return this._CalcSC023;
			}

			set
			{
				this._CalcSC023 = value;
			}
		}

		/// <summary>計算式 SC024</summary>
		[IgnoreDataMember]
		public List<int> CalcSC024
		{
			get
			{
				this._CalcSC024 = DataSet.DataSetDef.SetList(this._CalcSC024, 2);
				this._CalcSC024[0] = Math.Min(1000, Math.Max(0, this._CalcSC024[0]));
				this._CalcSC024[1] = Math.Min(99, Math.Max(0, this._CalcSC024[1]));
				return this._CalcSC024;
			}

			set
			{
				this._CalcSC024 = value;
			}
		}

		/// <summary>計算式 SC025</summary>
		[IgnoreDataMember]
		public List<int> CalcSC025
		{
			get
			{
				this._CalcSC025 = DataSet.DataSetDef.SetList(this._CalcSC025, 2);
				this._CalcSC025[0] = Math.Min(9999, Math.Max(0, this._CalcSC025[0]));
				this._CalcSC025[1] = Math.Min(99, Math.Max(0, this._CalcSC025[1]));
				return this._CalcSC025;
			}

			set
			{
				this._CalcSC025 = value;
			}
		}

		/// <summary>計算式 SC026</summary>
		[IgnoreDataMember]
		public List<int> CalcSC026
		{
			get
			{
				this._CalcSC026 = DataSet.DataSetDef.SetList(this._CalcSC026, 2);
				this._CalcSC026[0] = Math.Min(9999, Math.Max(0, this._CalcSC026[0]));
				this._CalcSC026[1] = Math.Min(99, Math.Max(0, this._CalcSC026[1]));
				return this._CalcSC026;
			}

			set
			{
				this._CalcSC026 = value;
			}
		}

		/// <summary>計算式 SC027</summary>
		[IgnoreDataMember]
		public List<int> CalcSC027
		{
			get
			{
				this._CalcSC027 = DataSet.DataSetDef.SetList(this._CalcSC027, 2);
				this._CalcSC027[0] = Math.Min(9999, Math.Max(0, this._CalcSC027[0]));
				this._CalcSC027[1] = Math.Min(99, Math.Max(0, this._CalcSC027[1]));
				return this._CalcSC027;
			}

			set
			{
				this._CalcSC027 = value;
			}
		}

		/// <summary>計算式 SC028</summary>
		[IgnoreDataMember]
		public List<int> CalcSC028
		{
			get
			{
				this._CalcSC028 = DataSet.DataSetDef.SetList(this._CalcSC028, 2);
				this._CalcSC028[0] = Math.Min(9999, Math.Max(0, this._CalcSC028[0]));
				this._CalcSC028[1] = Math.Min(99, Math.Max(0, this._CalcSC028[1]));
				return this._CalcSC028;
			}

			set
			{
				this._CalcSC028 = value;
			}
		}

		/// <summary>計算式 SC029</summary>
		[IgnoreDataMember]
		public List<int> CalcSC029
		{
			get
			{
				this._CalcSC029 = DataSet.DataSetDef.SetList(this._CalcSC029, 2);
				this._CalcSC029[0] = Math.Min(999999, Math.Max(0, this._CalcSC029[0]));
				this._CalcSC029[1] = Math.Min(99, Math.Max(0, this._CalcSC029[1]));
				return this._CalcSC029;
			}

			set
			{
				this._CalcSC029 = value;
			}
		}

		/// <summary>計算式 SC030</summary>
		[IgnoreDataMember]
		public List<int> CalcSC030
		{
			get
			{
				this._CalcSC030 = DataSet.DataSetDef.SetList(this._CalcSC030, 2);
				this._CalcSC030[0] = Math.Min(9999, Math.Max(0, this._CalcSC030[0]));
				this._CalcSC030[1] = Math.Min(99, Math.Max(0, this._CalcSC030[1]));
				return this._CalcSC030;
			}

			set
			{
				this._CalcSC030 = value;
			}
		}

		/// <summary>計算式 SC031</summary>
		[IgnoreDataMember]
		public List<int> CalcSC031
		{
			get
			{
				this._CalcSC031 = DataSet.DataSetDef.SetList(this._CalcSC031, 2);
				this._CalcSC031[0] = Math.Min(9999, Math.Max(0, this._CalcSC031[0]));
				this._CalcSC031[1] = Math.Min(99, Math.Max(0, this._CalcSC031[1]));
				return this._CalcSC031;
			}

			set
			{
				this._CalcSC031 = value;
			}
		}

		/// <summary>計算式 SC032</summary>
		[IgnoreDataMember]
		public List<int> CalcSC032
		{
			get
			{
				this._CalcSC032 = DataSet.DataSetDef.SetList(this._CalcSC032, 2);
				this._CalcSC032[0] = Math.Min(0, Math.Max(0, this._CalcSC032[0]));
				this._CalcSC032[1] = Math.Min(99, Math.Max(0, this._CalcSC032[1]));
				return this._CalcSC032;
			}

			set
			{
				this._CalcSC032 = value;
			}
		}

		/// <summary>計算式 SC033</summary>
		[IgnoreDataMember]
		public List<int> CalcSC033
		{
			get
			{
				this._CalcSC033 = DataSet.DataSetDef.SetList(this._CalcSC033, 2);
				this._CalcSC033[0] = Math.Min(0, Math.Max(0, this._CalcSC033[0]));
				this._CalcSC033[1] = Math.Min(99, Math.Max(0, this._CalcSC033[1]));
				return this._CalcSC033;
			}

			set
			{
				this._CalcSC033 = value;
			}
		}

		/// <summary>計算式 SC034</summary>
		[IgnoreDataMember]
		public List<int> CalcSC034
		{
			get
			{
				this._CalcSC034 = DataSet.DataSetDef.SetList(this._CalcSC034, 2);
				this._CalcSC034[0] = Math.Min(0, Math.Max(0, this._CalcSC034[0]));
				this._CalcSC034[1] = Math.Min(99, Math.Max(0, this._CalcSC034[1]));
				return this._CalcSC034;
			}

			set
			{
				this._CalcSC034 = value;
			}
		}

		/// <summary>計算式 SC035</summary>
		[IgnoreDataMember]
		public List<int> CalcSC035
		{
			get
			{
				this._CalcSC035 = DataSet.DataSetDef.SetList(this._CalcSC035, 2);
				this._CalcSC035[0] = Math.Min(0, Math.Max(0, this._CalcSC035[0]));
				this._CalcSC035[1] = Math.Min(99, Math.Max(0, this._CalcSC035[1]));
				return this._CalcSC035;
			}

			set
			{
				this._CalcSC035 = value;
			}
		}

		/// <summary>計算式 SC036</summary>
		[IgnoreDataMember]
		public List<int> CalcSC036
		{
			get
			{
				this._CalcSC036 = DataSet.DataSetDef.SetList(this._CalcSC036, 2);
				this._CalcSC036[0] = Math.Min(400, Math.Max(0, this._CalcSC036[0]));
				this._CalcSC036[1] = Math.Min(99, Math.Max(0, this._CalcSC036[1]));
				return this._CalcSC036;
			}

			set
			{
				this._CalcSC036 = value;
			}
		}

		/// <summary>計算式 SC037</summary>
		[IgnoreDataMember]
		public List<int> CalcSC037
		{
			get
			{
				this._CalcSC037 = DataSet.DataSetDef.SetList(this._CalcSC037, 2);
				this._CalcSC037[0] = Math.Min(400, Math.Max(0, this._CalcSC037[0]));
				this._CalcSC037[1] = Math.Min(99, Math.Max(0, this._CalcSC037[1]));
				return this._CalcSC037;
			}

			set
			{
				this._CalcSC037 = value;
			}
		}

		/// <summary>計算式 SC038</summary>
		[IgnoreDataMember]
		public List<int> CalcSC038
		{
			get
			{
				this._CalcSC038 = DataSet.DataSetDef.SetList(this._CalcSC038, 2);
				this._CalcSC038[0] = Math.Min(400, Math.Max(0, this._CalcSC038[0]));
				this._CalcSC038[1] = Math.Min(99, Math.Max(0, this._CalcSC038[1]));
				return this._CalcSC038;
			}

			set
			{
				this._CalcSC038 = value;
			}
		}

		/// <summary>計算式 SC039</summary>
		[IgnoreDataMember]
		public List<int> CalcSC039
		{
			get
			{
				this._CalcSC039 = DataSet.DataSetDef.SetList(this._CalcSC039, 2);
				this._CalcSC039[0] = Math.Min(400, Math.Max(0, this._CalcSC039[0]));
				this._CalcSC039[1] = Math.Min(99, Math.Max(0, this._CalcSC039[1]));
				return this._CalcSC039;
			}

			set
			{
				this._CalcSC039 = value;
			}
		}

		/// <summary>計算式 SC040</summary>
		[IgnoreDataMember]
		public List<int> CalcSC040
		{
			get
			{
				this._CalcSC040 = DataSet.DataSetDef.SetList(this._CalcSC040, 2);
				this._CalcSC040[0] = Math.Min(400, Math.Max(0, this._CalcSC040[0]));
				this._CalcSC040[1] = Math.Min(99, Math.Max(0, this._CalcSC040[1]));
				return this._CalcSC040;
			}

			set
			{
				this._CalcSC040 = value;
			}
		}

		/// <summary>計算式 SC041</summary>
		[IgnoreDataMember]
		public List<int> CalcSC041
		{
			get
			{
				this._CalcSC041 = DataSet.DataSetDef.SetList(this._CalcSC041, 2);
				this._CalcSC041[0] = Math.Min(400, Math.Max(0, this._CalcSC041[0]));
				this._CalcSC041[1] = Math.Min(99, Math.Max(0, this._CalcSC041[1]));
				return this._CalcSC041;
			}

			set
			{
				this._CalcSC041 = value;
			}
		}

		/// <summary>計算式 SC042</summary>
		[IgnoreDataMember]
		public List<int> CalcSC042
		{
			get
			{
				this._CalcSC042 = DataSet.DataSetDef.SetList(this._CalcSC042, 2);
				this._CalcSC042[0] = Math.Min(500, Math.Max(0, this._CalcSC042[0]));
				this._CalcSC042[1] = Math.Min(99, Math.Max(0, this._CalcSC042[1]));
				return this._CalcSC042;
			}

			set
			{
				this._CalcSC042 = value;
			}
		}

		/// <summary>計算式 SC043</summary>
		[IgnoreDataMember]
		public List<int> CalcSC043
		{
			get
			{
				this._CalcSC043 = DataSet.DataSetDef.SetList(this._CalcSC043, 2);
				this._CalcSC043[0] = Math.Min(500, Math.Max(0, this._CalcSC043[0]));
				this._CalcSC043[1] = Math.Min(99, Math.Max(0, this._CalcSC043[1]));
				return this._CalcSC043;
			}

			set
			{
				this._CalcSC043 = value;
			}
		}

		/// <summary>計算式 SC044</summary>
		[IgnoreDataMember]
		public List<int> CalcSC044
		{
			get
			{
				this._CalcSC044 = DataSet.DataSetDef.SetList(this._CalcSC044, 2);
				this._CalcSC044[0] = Math.Min(500, Math.Max(0, this._CalcSC044[0]));
				this._CalcSC044[1] = Math.Min(99, Math.Max(0, this._CalcSC044[1]));
				return this._CalcSC044;
			}

			set
			{
				this._CalcSC044 = value;
			}
		}

		/// <summary>計算式 SC045</summary>
		[IgnoreDataMember]
		public List<int> CalcSC045
		{
			get
			{
				this._CalcSC045 = DataSet.DataSetDef.SetList(this._CalcSC045, 2);
				this._CalcSC045[0] = Math.Min(500, Math.Max(0, this._CalcSC045[0]));
				this._CalcSC045[1] = Math.Min(99, Math.Max(0, this._CalcSC045[1]));
				return this._CalcSC045;
			}

			set
			{
				this._CalcSC045 = value;
			}
		}

		/// <summary>計算式 SC046</summary>
		[IgnoreDataMember]
		public List<int> CalcSC046
		{
			get
			{
				this._CalcSC046 = DataSet.DataSetDef.SetList(this._CalcSC046, 2);
				this._CalcSC046[0] = Math.Min(500, Math.Max(0, this._CalcSC046[0]));
				this._CalcSC046[1] = Math.Min(99, Math.Max(0, this._CalcSC046[1]));
				return this._CalcSC046;
			}

			set
			{
				this._CalcSC046 = value;
			}
		}

		/// <summary>計算式 SC047</summary>
		[IgnoreDataMember]
		public List<int> CalcSC047
		{
			get
			{
				this._CalcSC047 = DataSet.DataSetDef.SetList(this._CalcSC047, 2);
				this._CalcSC047[0] = Math.Min(500, Math.Max(0, this._CalcSC047[0]));
				this._CalcSC047[1] = Math.Min(99, Math.Max(0, this._CalcSC047[1]));
				return this._CalcSC047;
			}

			set
			{
				this._CalcSC047 = value;
			}
		}

		/// <summary>計算式 SC048</summary>
		[IgnoreDataMember]
		public List<int> CalcSC048
		{
			get
			{
				this._CalcSC048 = DataSet.DataSetDef.SetList(this._CalcSC048, 2);
				this._CalcSC048[0] = Math.Min(500, Math.Max(0, this._CalcSC048[0]));
				this._CalcSC048[1] = Math.Min(99, Math.Max(0, this._CalcSC048[1]));
				return this._CalcSC048;
			}

			set
			{
				this._CalcSC048 = value;
			}
		}

		/// <summary>計算式 SC049</summary>
		[IgnoreDataMember]
		public List<int> CalcSC049
		{
			get
			{
				this._CalcSC049 = DataSet.DataSetDef.SetList(this._CalcSC049, 2);
				this._CalcSC049[0] = Math.Min(500, Math.Max(0, this._CalcSC049[0]));
				this._CalcSC049[1] = Math.Min(99, Math.Max(0, this._CalcSC049[1]));
				return this._CalcSC049;
			}

			set
			{
				this._CalcSC049 = value;
			}
		}

		/// <summary>計算式 SC050</summary>
		[IgnoreDataMember]
		public List<int> CalcSC050
		{
			get
			{
				this._CalcSC050 = DataSet.DataSetDef.SetList(this._CalcSC050, 2);
				this._CalcSC050[0] = Math.Min(500, Math.Max(0, this._CalcSC050[0]));
				this._CalcSC050[1] = Math.Min(99, Math.Max(0, this._CalcSC050[1]));
				return this._CalcSC050;
			}

			set
			{
				this._CalcSC050 = value;
			}
		}

		/// <summary>計算式 SC051</summary>
		[IgnoreDataMember]
		public List<int> CalcSC051
		{
			get
			{
				this._CalcSC051 = DataSet.DataSetDef.SetList(this._CalcSC051, 2);
				this._CalcSC051[0] = Math.Min(500, Math.Max(0, this._CalcSC051[0]));
				this._CalcSC051[1] = Math.Min(99, Math.Max(0, this._CalcSC051[1]));
				return this._CalcSC051;
			}

			set
			{
				this._CalcSC051 = value;
			}
		}

		/// <summary>計算式 SC052</summary>
		[IgnoreDataMember]
		public List<int> CalcSC052
		{
			get
			{
				this._CalcSC052 = DataSet.DataSetDef.SetList(this._CalcSC052, 2);
				this._CalcSC052[0] = Math.Min(1000, Math.Max(0, this._CalcSC052[0]));
				this._CalcSC052[1] = Math.Min(99, Math.Max(0, this._CalcSC052[1]));
				return this._CalcSC052;
			}

			set
			{
				this._CalcSC052 = value;
			}
		}

		/// <summary>計算式 SC053</summary>
		[IgnoreDataMember]
		public List<int> CalcSC053
		{
			get
			{
				this._CalcSC053 = DataSet.DataSetDef.SetList(this._CalcSC053, 2);
				this._CalcSC053[0] = Math.Min(1000, Math.Max(0, this._CalcSC053[0]));
				this._CalcSC053[1] = Math.Min(99, Math.Max(0, this._CalcSC053[1]));
				return this._CalcSC053;
			}

			set
			{
				this._CalcSC053 = value;
			}
		}

		/// <summary>計算式 SC054</summary>
		[IgnoreDataMember]
		public List<int> CalcSC054
		{
			get
			{
				this._CalcSC054 = DataSet.DataSetDef.SetList(this._CalcSC054, 2);
				this._CalcSC054[0] = Math.Min(1000, Math.Max(0, this._CalcSC054[0]));
				this._CalcSC054[1] = Math.Min(99, Math.Max(0, this._CalcSC054[1]));
				return this._CalcSC054;
			}

			set
			{
				this._CalcSC054 = value;
			}
		}

		/// <summary>計算式 SC055</summary>
		[IgnoreDataMember]
		public List<int> CalcSC055
		{
			get
			{
				this._CalcSC055 = DataSet.DataSetDef.SetList(this._CalcSC055, 2);
				this._CalcSC055[0] = Math.Min(1000, Math.Max(0, this._CalcSC055[0]));
				this._CalcSC055[1] = Math.Min(99, Math.Max(0, this._CalcSC055[1]));
				return this._CalcSC055;
			}

			set
			{
				this._CalcSC055 = value;
			}
		}

		/// <summary>計算式 SC056</summary>
		[IgnoreDataMember]
		public List<int> CalcSC056
		{
			get
			{
				this._CalcSC056 = DataSet.DataSetDef.SetList(this._CalcSC056, 2);
				this._CalcSC056[0] = Math.Min(1000, Math.Max(0, this._CalcSC056[0]));
				this._CalcSC056[1] = Math.Min(99, Math.Max(0, this._CalcSC056[1]));
				return this._CalcSC056;
			}

			set
			{
				this._CalcSC056 = value;
			}
		}

		/// <summary>計算式 SC057</summary>
		[IgnoreDataMember]
		public List<int> CalcSC057
		{
			get
			{
				this._CalcSC057 = DataSet.DataSetDef.SetList(this._CalcSC057, 2);
				this._CalcSC057[0] = Math.Min(1000, Math.Max(0, this._CalcSC057[0]));
				this._CalcSC057[1] = Math.Min(99, Math.Max(0, this._CalcSC057[1]));
				return this._CalcSC057;
			}

			set
			{
				this._CalcSC057 = value;
			}
		}

		/// <summary>計算式 SC058</summary>
		[IgnoreDataMember]
		public List<int> CalcSC058
		{
			get
			{
				this._CalcSC058 = DataSet.DataSetDef.SetList(this._CalcSC058, 2);
				this._CalcSC058[0] = Math.Min(1000, Math.Max(0, this._CalcSC058[0]));
				this._CalcSC058[1] = Math.Min(99, Math.Max(0, this._CalcSC058[1]));
				return this._CalcSC058;
			}

			set
			{
				this._CalcSC058 = value;
			}
		}

		/// <summary>計算式 SC059</summary>
		[IgnoreDataMember]
		public List<int> CalcSC059
		{
			get
			{
				this._CalcSC059 = DataSet.DataSetDef.SetList(this._CalcSC059, 2);
				this._CalcSC059[0] = Math.Min(1000, Math.Max(0, this._CalcSC059[0]));
				this._CalcSC059[1] = Math.Min(99, Math.Max(0, this._CalcSC059[1]));
				return this._CalcSC059;
			}

			set
			{
				this._CalcSC059 = value;
			}
		}

		/// <summary>計算式 SC060</summary>
		[IgnoreDataMember]
		public List<int> CalcSC060
		{
			get
			{
				this._CalcSC060 = DataSet.DataSetDef.SetList(this._CalcSC060, 2);
				this._CalcSC060[0] = Math.Min(1000, Math.Max(0, this._CalcSC060[0]));
				this._CalcSC060[1] = Math.Min(99, Math.Max(0, this._CalcSC060[1]));
				return this._CalcSC060;
			}

			set
			{
				this._CalcSC060 = value;
			}
		}

		/// <summary>計算式 SC061</summary>
		[IgnoreDataMember]
		public List<int> CalcSC061
		{
			get
			{
				this._CalcSC061 = DataSet.DataSetDef.SetList(this._CalcSC061, 2);
				this._CalcSC061[0] = Math.Min(1000, Math.Max(0, this._CalcSC061[0]));
				this._CalcSC061[1] = Math.Min(99, Math.Max(0, this._CalcSC061[1]));
				return this._CalcSC061;
			}

			set
			{
				this._CalcSC061 = value;
			}
		}

		/// <summary>計算式 SC062</summary>
		[IgnoreDataMember]
		public List<int> CalcSC062
		{
			get
			{
				this._CalcSC062 = DataSet.DataSetDef.SetList(this._CalcSC062, 2);
				this._CalcSC062[0] = Math.Min(0, Math.Max(0, this._CalcSC062[0]));
				this._CalcSC062[1] = Math.Min(5, Math.Max(0, this._CalcSC062[1]));
				return this._CalcSC062;
			}

			set
			{
				this._CalcSC062 = value;
			}
		}

		/// <summary>計算式 SC063</summary>
		[IgnoreDataMember]
		public List<int> CalcSC063
		{
			get
			{
				this._CalcSC063 = DataSet.DataSetDef.SetList(this._CalcSC063, 2);
				this._CalcSC063[0] = Math.Min(1000, Math.Max(0, this._CalcSC063[0]));
				this._CalcSC063[1] = Math.Min(99, Math.Max(0, this._CalcSC063[1]));
				return this._CalcSC063;
			}

			set
			{
				this._CalcSC063 = value;
			}
		}

		/// <summary>計算式 SE001</summary>
		[IgnoreDataMember]
		public List<int> CalcSE001
		{
			get
			{
				this._CalcSE001 = DataSet.DataSetDef.SetList(this._CalcSE001, 2);
				this._CalcSE001[0] = Math.Min(999999, Math.Max(0, this._CalcSE001[0]));
				this._CalcSE001[1] = Math.Min(999, Math.Max(0, this._CalcSE001[1]));
				return this._CalcSE001;
			}

			set
			{
				this._CalcSE001 = value;
			}
		}

		/// <summary>計算式 SE002</summary>
		[IgnoreDataMember]
		public List<int> CalcSE002
		{
			get
			{
				this._CalcSE002 = DataSet.DataSetDef.SetList(this._CalcSE002, 2);
				this._CalcSE002[0] = Math.Min(0, Math.Max(0, this._CalcSE002[0]));
				this._CalcSE002[1] = Math.Min(999, Math.Max(0, this._CalcSE002[1]));
				return this._CalcSE002;
			}

			set
			{
				this._CalcSE002 = value;
			}
		}

		/// <summary>計算式 SE003</summary>
		[IgnoreDataMember]
		public List<int> CalcSE003
		{
			get
			{
				this._CalcSE003 = DataSet.DataSetDef.SetList(this._CalcSE003, 2);
				this._CalcSE003[0] = Math.Min(999999, Math.Max(0, this._CalcSE003[0]));
				this._CalcSE003[1] = Math.Min(999, Math.Max(0, this._CalcSE003[1]));
				return this._CalcSE003;
			}

			set
			{
				this._CalcSE003 = value;
			}
		}

		/// <summary>計算式 SE004</summary>
		[IgnoreDataMember]
		public List<int> CalcSE004
		{
			get
			{
				this._CalcSE004 = DataSet.DataSetDef.SetList(this._CalcSE004, 2);
				this._CalcSE004[0] = Math.Min(0, Math.Max(0, this._CalcSE004[0]));
				this._CalcSE004[1] = Math.Min(999, Math.Max(0, this._CalcSE004[1]));
				return this._CalcSE004;
			}

			set
			{
				this._CalcSE004 = value;
			}
		}

		/// <summary>計算式 SE005</summary>
		[IgnoreDataMember]
		public List<int> CalcSE005
		{
			get
			{
				this._CalcSE005 = DataSet.DataSetDef.SetList(this._CalcSE005, 2);
				this._CalcSE005[0] = Math.Min(0, Math.Max(0, this._CalcSE005[0]));
				this._CalcSE005[1] = Math.Min(999, Math.Max(0, this._CalcSE005[1]));
				return this._CalcSE005;
			}

			set
			{
				this._CalcSE005 = value;
			}
		}

		/// <summary>計算式 SE006</summary>
		[IgnoreDataMember]
		public List<int> CalcSE006
		{
			get
			{
				this._CalcSE006 = DataSet.DataSetDef.SetList(this._CalcSE006, 2);
				this._CalcSE006[0] = Math.Min(0, Math.Max(0, this._CalcSE006[0]));
				this._CalcSE006[1] = Math.Min(999, Math.Max(0, this._CalcSE006[1]));
				return this._CalcSE006;
			}

			set
			{
				this._CalcSE006 = value;
			}
		}

		/// <summary>計算式 SE007</summary>
		[IgnoreDataMember]
		public List<int> CalcSE007
		{
			get
			{
				this._CalcSE007 = DataSet.DataSetDef.SetList(this._CalcSE007, 2);
				this._CalcSE007[0] = Math.Min(0, Math.Max(0, this._CalcSE007[0]));
				this._CalcSE007[1] = Math.Min(999, Math.Max(0, this._CalcSE007[1]));
				return this._CalcSE007;
			}

			set
			{
				this._CalcSE007 = value;
			}
		}

		/// <summary>計算式 SE008</summary>
		[IgnoreDataMember]
		public List<int> CalcSE008
		{
			get
			{
				this._CalcSE008 = DataSet.DataSetDef.SetList(this._CalcSE008, 2);
				this._CalcSE008[0] = Math.Min(0, Math.Max(0, this._CalcSE008[0]));
				this._CalcSE008[1] = Math.Min(999, Math.Max(0, this._CalcSE008[1]));
				return this._CalcSE008;
			}

			set
			{
				this._CalcSE008 = value;
			}
		}

		/// <summary>計算式 SE009</summary>
		[IgnoreDataMember]
		public List<int> CalcSE009
		{
			get
			{
				this._CalcSE009 = DataSet.DataSetDef.SetList(this._CalcSE009, 2);
				this._CalcSE009[0] = Math.Min(0, Math.Max(0, this._CalcSE009[0]));
				this._CalcSE009[1] = Math.Min(999, Math.Max(0, this._CalcSE009[1]));
				return this._CalcSE009;
			}

			set
			{
				this._CalcSE009 = value;
			}
		}

		/// <summary>計算式 SE010</summary>
		[IgnoreDataMember]
		public List<int> CalcSE010
		{
			get
			{
				this._CalcSE010 = DataSet.DataSetDef.SetList(this._CalcSE010, 2);
				this._CalcSE010[0] = Math.Min(10, Math.Max(0, this._CalcSE010[0]));
				this._CalcSE010[1] = Math.Min(999, Math.Max(0, this._CalcSE010[1]));
				return this._CalcSE010;
			}

			set
			{
				this._CalcSE010 = value;
			}
		}

		/// <summary>計算式 SE011</summary>
		[IgnoreDataMember]
		public List<int> CalcSE011
		{
			get
			{
				this._CalcSE011 = DataSet.DataSetDef.SetList(this._CalcSE011, 2);
				this._CalcSE011[0] = Math.Min(0, Math.Max(0, this._CalcSE011[0]));
				this._CalcSE011[1] = Math.Min(999, Math.Max(0, this._CalcSE011[1]));
				return this._CalcSE011;
			}

			set
			{
				this._CalcSE011 = value;
			}
		}

		/// <summary>計算式 SE012</summary>
		[IgnoreDataMember]
		public List<int> CalcSE012
		{
			get
			{
				this._CalcSE012 = DataSet.DataSetDef.SetList(this._CalcSE012, 2);
				this._CalcSE012[0] = Math.Min(400, Math.Max(0, this._CalcSE012[0]));
				this._CalcSE012[1] = Math.Min(999, Math.Max(0, this._CalcSE012[1]));
				return this._CalcSE012;
			}

			set
			{
				this._CalcSE012 = value;
			}
		}

		/// <summary>計算式 SE013</summary>
		[IgnoreDataMember]
		public List<int> CalcSE013
		{
			get
			{
				this._CalcSE013 = DataSet.DataSetDef.SetList(this._CalcSE013, 2);
				this._CalcSE013[0] = Math.Min(400, Math.Max(0, this._CalcSE013[0]));
				this._CalcSE013[1] = Math.Min(999, Math.Max(0, this._CalcSE013[1]));
				return this._CalcSE013;
			}

			set
			{
				this._CalcSE013 = value;
			}
		}
	}
}
