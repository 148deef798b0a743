#if UNITY_EDITOR||UNITY_STANDALONE
using System.Xml.Serialization;
#endif
using System.Runtime.Serialization;

using System;
using DataSet;

namespace SkillConfig
{
#if !UNITY_EDITOR && !UNITY_STANDALONE
	[DataContract]
#endif
	public class SkillSaveData : DataSetBase
	{
		public enum ENUM_Locate
		{
			fromIndex,
			id,
			type,
			mode,
			timing,
			name,
			power,
			value,
			target,
			range,
			count,
			dominion,
			index,
			execActive,
			scope,
			flgUseCount,
			recastBase,
			recast,
			chargeBase,
			charge,
			effectIndex,
		}
		#region 定義処理
		#region センター定義
		#region メンバ変数
#if UNITY_WEBGL
        [DataMember]
        private	string				_sb_Str;
#else
#if UNITY_EDITOR || UNITY_STANDALONE
		[XmlIgnore]
		private	string				_sb_Str;
#else
		[DataMember]
		private	string				_sb_Str;
#endif
#endif
	  private char SEPARATOR_STR = ';';
		#endregion
		#region アクセサ
#if UNITY_EDITOR || UNITY_STANDALONE
		[XmlIgnore]
#else
		[IgnoreDataMember]
#endif
		public string				sb_Str							// SkillのString文字列を取得
		{
			get 					{ return _sb_Str;							}
			set						{ _sb_Str = value;							}
		}
		#endregion
		#region 基本コンストラクタ
		#endregion	
		#endregion
		#endregion	

		#region コンストラクタ---------------------------------------------------
		public SkillSaveData()
		{
			_sb_Str = DataSetDef.NULL;
		}

		public SkillSaveData(SkillBase o)
		{
			SetDataObject(o);
		}

		public SkillSaveData(SkillSaveData dat)
		{
			Set(dat);
		}
		#endregion------------------------------------------------------------

		#region 基本メソッド-----------------------------------------------------

		/// <summary>
		/// オブジェクト幅複製
		/// </summary>
		public void Set(SkillSaveData dat)
		{
			_sb_Str = dat.sb_Str;
		}
		#endregion------------------------------------------------------------


		#region Skill変換メソッド--------------------------------------------------
		/// <summary>
		/// Skillを読み出し用の文字列に変換
		/// </summary>
		public void SkillBaseToSBStr(SkillBase sb)
		{
			string sbStr;
            if(sb.from == null)
            {
            UnityEngine.Debug.Log("<b>[sb.from == null]</b> sb.id="+sb.id+" /index="+sb.index+" /dominion="+sb.dominion);
                sbStr = SEPARATOR_STR.ToString();
            }
            else
            {
				int n = (int)(sb.from.index);
				sbStr = n.ToString() + SEPARATOR_STR;
			}

			sbStr += sb.id + SEPARATOR_STR;
			sbStr += sb.type.ToString() + SEPARATOR_STR;
			sbStr += sb.mode.ToString() + SEPARATOR_STR;
			sbStr += sb.timing.ToString() + SEPARATOR_STR;
			sbStr += sb.name + SEPARATOR_STR;
			sbStr += sb.power.ToString() + SEPARATOR_STR;
			sbStr += sb.value.ToString() + SEPARATOR_STR;
			sbStr += sb.target + SEPARATOR_STR;
            sbStr += sb.range + SEPARATOR_STR;
			sbStr += sb.count.ToString() + SEPARATOR_STR;
			sbStr += sb.dominion.ToString() + SEPARATOR_STR;
			sbStr += sb.index.ToString() + SEPARATOR_STR;
			sbStr += sb.execActive.ToString() + SEPARATOR_STR;
			sbStr += sb.scope.ToString() + SEPARATOR_STR;
			// 再使用数
			sbStr += sb.RECASTBASE.ToString() + SEPARATOR_STR;
			// 現在再使用数
			sbStr += sb.RECAST.ToString() + SEPARATOR_STR;
			// チャージ数
			sbStr += sb.CHARGEBASE.ToString() + SEPARATOR_STR;
			// 現在チャージ数
			sbStr += sb.CHARGE.ToString() + SEPARATOR_STR;
			// エフェクトIndex
			sbStr += sb.EFFECTINDEX.ToString() + SEPARATOR_STR;

			sb_Str =  sbStr;
		}

		/// <summary>
		/// SkillのString文字列からSkillClassを作成
		/// </summary>
		public void SBStrToSkillBase(SkillBase sb)
		{
			string[] ss = sb_Str.Split(SEPARATOR_STR);

            sb.id = ss[1];
			sb.type = (SkillBase.SkillType)(Enum.Parse(typeof(SkillBase.SkillType), ss[2], true));
			sb.mode = (SkillBase.SkillMode)(Enum.Parse(typeof(SkillBase.SkillMode), ss[3], true));
			sb.timing = (SkillBase.SkillTiming)(Enum.Parse(typeof(SkillBase.SkillTiming), ss[4], true));
			sb.name = ss[5];
			sb.power = int.Parse(ss[6]);
			sb.value = int.Parse(ss[7]);
			sb.target = ss[8];
            sb.range = ss[9];
			sb.count = int.Parse(ss[10]);
			sb.dominion = int.Parse(ss[11]);
			sb.index = int.Parse(ss[12]);
			sb.execActive = bool.Parse(ss[13]);
			sb.scope = int.Parse(ss[14]);
			sb.SetRecastBase(int.Parse(ss[15]));
			sb.SetRecast(int.Parse(ss[16]));
			sb.SetChargeBase(int.Parse(ss[17]));
			sb.SetCharge(int.Parse(ss[18]));
			sb.SetEffectIndex(int.Parse(ss[19]));
		}
		#endregion------------------------------------------------------------


		#region 複製定義---------------------------------------------------------
		public void AddSkillsStrDic(int idx, string str)
		{
			if(UserDataSet.skillsStrDic.ContainsKey(idx))
			{
				UserDataSet.skillsStrDic[idx].Add(str);
			}
		}

		public void SetDataObject(SkillBase o)
		{
			SkillBaseToSBStr(o);
			AddSkillsStrDic(o.from == null ? DataSetDef.NONINDEX : o.from.index, sb_Str);
		}

		public string ExchangeStr(ENUM_Locate startLocate, ENUM_Locate changeLocate, string changeStr)
		{
			string s = MyStringExtensions.NTInsertCountIndexOf(sb_Str, SEPARATOR_STR, (int)startLocate, (int)changeLocate, changeStr);
			sb_Str = s;
			return s;
		}
		#endregion
	}
}
