#if UNITY_EDITOR || UNITY_STANDALONE
using System.Xml.Serialization;
#endif
using System.Runtime.Serialization;
using DataSet;

using System.Collections.Generic;
using System.Linq;
using System;

namespace SkillConfig
{
#if !UNITY_EDITOR && !UNITY_STANDALONE
	[DataContract]
#endif
	public class SkillDataControl : DataSetBase
	{
		#region メンバ変数---------------------------------------------------
#if UNITY_WEBGL
		[DataMember]
		public List<SkillSaveData> sv_skillBase;				// メンバ変数保存
		[DataMember]
		public List<string> sv_skillType;						// メンバ変数保存
#else
#if UNITY_EDITOR || UNITY_STANDALONE
		[XmlIgnore]
		public List<SkillSaveData> sv_skillBase;				// メンバ変数保存
		[XmlIgnore]
		public List<string> sv_skillType;						// メンバ変数保存
#else
		[DataMember]
		public List<SkillSaveData> sv_skillBase;				// メンバ変数保存
		[DataMember]
		public List<string> sv_skillType;						// メンバ変数保存
#endif
#endif
#if !UNITY_EDITOR && !UNITY_STANDALONE
		[IgnoreDataMember]
#endif
		public SkillsControl skills;
		#endregion-----------------------------------------------------------

		#region コンストラクタ---------------------------------------------------
		public SkillDataControl()
		{
			sv_skillBase = new List<SkillSaveData>();
			sv_skillType = new List<string>();
			skills = new SkillsControl();
		}

		public SkillDataControl(SkillDataControl dat)
		{
			Set(dat);
		}
		#endregion------------------------------------------------------------

		#region 基本メソッド-----------------------------------------------------

		/// <summary>
		/// オブジェクト幅複製
		/// </summary>
		public void Set(SkillDataControl dat)
		{
			sv_skillType = new List<string>();
			foreach(string skt in dat.sv_skillType)
				sv_skillType.Add(skt);

			skills = new SkillsControl(dat.skills);

			sv_skillBase = new List<SkillSaveData>();
			foreach(SkillSaveData sv in dat.sv_skillBase)
				sv_skillBase.Add(new SkillSaveData(sv));
		}

		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{
			skills = new SkillsControl();
			sv_skillBase = new List<SkillSaveData>();
			sv_skillType = new List<string>();
		}
		#endregion------------------------------------------------------------

		/// <summary>
		///  スキル除去
		/// </summary>
		public bool DelSkill(string sid, params int[] args)
		{
			int rc = -1;
			if(!string.IsNullOrEmpty(sid) && skills != null && skills.skill != null)
			{
				switch(args.Length)
				{
					case 1: rc = skills.skill.FindIndex(a => a.id == sid && a.index == args[0]); break;	// skill生成ID
					case 2: 
						if(args[1] > -1) { rc = skills.skill.FindIndex(a => a.id == sid && a.index == args[0] && (int)a.mode == args[1]); }
						else { rc = skills.skill.FindIndex(a => a.id == sid && a.index == args[0]); }
						break;	// skill生成ID
					case 3: 
						if(args[1] > -1) { rc = skills.skill.FindIndex(a => a.id == sid && a.index == args[0] && (int)a.mode == args[1] && a.power == args[2]); }
						else { rc = skills.skill.FindIndex(a => a.id == sid && a.index == args[0] && a.power == args[2]); }
						break;	// skill生成ID
					default: rc = skills.skill.FindIndex(a => a.id == sid); break;							// デフォルト識別一致
				}

				if(rc > -1)
				{
					skills.skill.RemoveAt(rc);		// スキルリストから除去
					SetSkillBaseAll();				// スキル系統名群を更新    
					SetSkillTypeAll();				// スキル名群を更新
				}
			}
			return rc != -1 ? true : false;
		}

		/// <summary>
		///  スキル除去
		/// </summary>
		public void UndelSkill(int cnt, params string[] args)
		{
			List<string> wk = new List<string>();
			wk.AddRange(args);

			skills.skill.RemoveAll(a => cnt <= 0 ? !wk.Contains(a.id) : !wk.Contains(a.id.Substring(0, cnt)));
			SetSkillBaseAll();				// スキル系統名群を更新    
			SetSkillTypeAll();				// スキル名群を更新
		}

        #region スキル引渡し-----------------------------------------------------
		/// <summary>
		/// スキル系統名群を更新
		/// </summary>
		public void SetSkillBaseAll()
		{
			sv_skillBase = skills.GetSkillBase();
		}

		/// <summary>
		/// スキル名群を更新
		/// </summary>
		public void SetSkillTypeAll()
		{
			sv_skillType = skills.GetSkillType();
		}
		#endregion------------------------------------------------------------


		public SkillBase AddSkills(string s, params int[] args)
		{
			return AddSkills(s, false, null, null, args);
		}
        public SkillBase AddSkills(string s, bool SetFlg, UnitData unitFrom, List<UnitData> unitTo, params int[] args)
        {
			SkillBase sb = skillListC.getClassFindType(s);
	        if(skills != null && sb != null)
            {
				skills.AddSkill(sb, args);
				SetSkillBase(sb, SetFlg, unitFrom, unitTo);
            }
			return sb;
		}
		public SkillBase AddSkillsId(string s, params int[] args)
		{
			return AddSkillsId(s, false, null, null, args);
		}
		public SkillBase AddSkillsId(string s, bool SetFlg, UnitData unitFrom, List<UnitData> unitTo, params int[] args)
		{
			SkillBase sb = skillListC.getClassFindId(s);
			if(skills != null && sb != null)
			{
				skills.AddSkill(sb, args);
				SetSkillBase(sb, SetFlg, unitFrom, unitTo);
            }
            return sb;
		}
		public SkillBase AddSkillsName(string s, params int[] args)
		{
			return AddSkillsName(s, false, null, null, args);
		}
		public SkillBase AddSkillsName(string s, bool SetFlg, UnitData unitFrom, List<UnitData> unitTo, params int[] args)
		{
			SkillBase sb = skillListC.getClassFindName(s);
			if(skills != null && sb != null)
			{
				skills.AddSkill(sb, args);
				SetSkillBase(sb, SetFlg, unitFrom, unitTo);
            }
            return sb;
		}
		public SkillBase AddSkillsIdComp(string s, ref bool flgChange, params int[] args)
		{
			return AddSkillsIdComp(s, false, null, null, ref flgChange, args);
		}
		public SkillBase AddSkillsIdComp(string s, bool SetFlg, UnitData unitFrom, List<UnitData> unitTo, ref bool flgChange, params int[] args)
		{
			SkillBase sb = skillListC.getClassFindId(s);
			if(skills != null && sb != null)
			{
				sb = skills.AddSkillComp(sb, ref flgChange, args);
				if(sb != null) SetSkillBase(sb, SetFlg, unitFrom, unitTo);
            }
            return sb;
		}
		public SkillBase AddSkillCompCountLow(string s, ref bool flgChange, params int[] args)
		{
			return AddSkillCompCountLow(s, false, null, null, ref flgChange, args);
		}
		public SkillBase AddSkillCompCountLow(string s, bool SetFlg, UnitData unitFrom, List<UnitData> unitTo, ref bool flgChange, params int[] args)
		{
			SkillBase sb = skillListC.getClassFindId(s);
			if(skills != null && sb != null)
			{
				sb = skills.AddSkillCompCountLow(sb, ref flgChange, args == null || args.Length < 5 ? -1 : args[4]);
				if(sb != null) SetSkillBase(sb, SetFlg, unitFrom, unitTo);
            }
            return sb;
		}
		public SkillBase AddSkillsIdTotal(string s, params int[] args)
		{
			return AddSkillsIdTotal(s, false, null, null, args);
		}
		public SkillBase AddSkillsIdTotal(string s, bool SetFlg, UnitData unitFrom, List<UnitData> unitTo, params int[] args)
		{
			SkillBase sb = skillListC.getClassFindId(s);
			if(skills != null && sb != null)
			{
				sb = skills.AddSkillTotal(sb, args);
				if(sb != null) SetSkillBase(sb, SetFlg, unitFrom, unitTo);
            }
            return sb;
		}

        private void SetSkillBase(SkillBase sb, bool SetFlg, UnitData unitFrom, List<UnitData> unitTo)
        {
            DivisionData divF= null;
            List<DivisionData> divT = null;

            if(sb == null) return;
            if(unitFrom != null && unitFrom.index > DataSetDef.NONINDEX) sb.setBase(divF, divT, unitFrom, unitTo);
			if(SetFlg)
			{
				SetSkillBaseAll();				// スキル系統名群を更新    
				SetSkillTypeAll();				// スキル名群を更新
			}
		}
		#region スキルダウン更新--------------------------------------------------
		public void DecTurn(DataSet.BattleSkillWork work, UnitData ud = null)
		{
			for(int i = 0; i < skills.SkillCount; i++) skills.Dec(i, ud);
			Del(work, -1);
		}
		public void Dec()
		{
			for(int i=0; i < skills.SkillCount; i++) 
			{
				sv_skillBase[i].ExchangeStr(
					SkillSaveData.ENUM_Locate.id,
					SkillSaveData.ENUM_Locate.count,
					skills.Dec(i).ToString());
			}
			Del(-1);
		}
		public void Dec(int idx)
		{
			int n = skills.Dec(idx);
			sv_skillBase[idx].ExchangeStr(
				SkillSaveData.ENUM_Locate.id,
				SkillSaveData.ENUM_Locate.count,
				n.ToString());
			if(n <= 0) Del(idx);
		}
		public void Del(int idx)
		{
			int s = idx != -1 ? idx : skills.SkillCount - 1;
			for(int i = (idx != -1 ? idx : 0), j = s; i <= j; j--)
			{
				if(idx > -1 || skills.GetCount(j) <= 0) 
					skills.Del(j);
			}
			SetSkillBaseAll();				// スキル系統名群を更新    
			SetSkillTypeAll();				// スキル名群を更新
		}
		public void Del(DataSet.BattleSkillWork work, int idx)
		{
			int s = idx != -1 ? idx : skills.SkillCount - 1;
			for(int i = (idx != -1 ? idx : 0), j = s; i <= j; j--)
			{
				if(idx > -1 
					|| (skills.skill[j].countList != null && skills.skill[j].countList.Sum() <= 0)
					|| (skills.skill[j].countList == null && skills.GetCount(j) <= 0)) 
					skills.Del(j);
			}
			SetSkillBaseAll();				// スキル系統名群を更新    
			SetSkillTypeAll();				// スキル名群を更新
		}
		public void Del(string sid, int idx, int dom)
		{
			skills.Del(sid, idx, dom);
			SetSkillBaseAll();				// スキル系統名群を更新    
			SetSkillTypeAll();				// スキル名群を更新
		}
		public void Del2(int idx, int dom)
		{
			skills.Del2(idx, dom);
			SetSkillBaseAll();				// スキル系統名群を更新
			SetSkillTypeAll();				// スキル名群を更新
        }
        public void Del3(int idx, int dtype)
        {
            skills.Del3(idx);				// 同一系統削除
            SetSkillBaseAll();				// スキル系統名群を更新
            SetSkillTypeAll();				// スキル名群を更新
        }
		public void DelUnSkillE()
		{
		}
		public void DelQSkill()
		{
			SetSkillBaseAll();		// スキル系統名群を更新    
			SetSkillTypeAll();		// スキル名群を更新
		}
		#endregion-----------------------------------------------------------

		#region アクセスメソッド-------------------------------------------------
		/// <summary>
		/// パッシブスキル ID と 名称 を取得
		/// </summary>
		public List<string> GetUnitPassive()
		{
			List<string> lst = new List<string>();
			foreach(SkillBase sb in skills.GetPassiveSkill())
			{
				lst.Add(sb.id);
				lst.Add(sb.name);
			}
			return lst;
		}

		/// <summary>
		/// アクティブスキル ID と 名称 を取得
		/// </summary>
		public List<string> GetActiveSkill()
		{
			List<string> lst = new List<string>();
			foreach(SkillBase sb in skills.GetActiveSkill())
			{
				lst.Add(sb.id);
				lst.Add(sb.name);
			}
			return lst;
		}

		/// <summary>
		/// アクティブスキル ID　を取得
		/// </summary>
		public List<string> GetActiveSkillView(int dataType)
		{
			List<string> lst = new List<string>();
			foreach(SkillBase sb in skills.GetActiveSkill())
			{
				switch(sb.type)
				{
					case SkillBase.SkillType.Active0:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Active1:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Active2:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Active3:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Active4:		lst.Add(sb.id);							break;
				}
			}
			return lst;
		}

		/// <summary>
		/// パッシブスキル ID　を取得
		/// </summary>
		public List<string> GetPassiveSkillView()
		{
			List<string> lst = new List<string>();
			foreach(SkillBase sb in skills.GetPassiveSkill())
			{
				// アプリ起動内蔵ユニットスキル除け
				if(sb.mode == SkillBase.SkillMode.ItemSkill) continue;

				switch(sb.type)
				{
					case SkillBase.SkillType.Passive0:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive1:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive2:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive3:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive4:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive5:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive6:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive7:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive8:		lst.Add(sb.id);							break;
					case SkillBase.SkillType.Passive9:		lst.Add(sb.id);							break;
				}
			}
			return lst;
		}
		#endregion------------------------------------------------------------

		/// <summary>
		/// 読込まれた保存用データ（文字列）からスキルセット
		/// </summary>
		public void SetSkillsFromType()
		{
			skills = new SkillsControl();
            for(int i = 0; i < sv_skillType.Count; i++)
            {
                AddSkills(sv_skillType[i], false, null, null, -1);
				skills.LoadSet(i, sv_skillBase[i]);
#if !UNITY_EDITOR && !UNITY_STANDALONE
				sv_skillBase.Add(new SkillSaveData());
#endif
                sv_skillBase[i].SetDataObject(skills.skill[i]);
            }
        }
	}
}
