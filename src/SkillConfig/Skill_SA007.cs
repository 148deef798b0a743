/*
 * Defines the 予防無視 skill. On each active execCalac call it writes power and value into CalcSA007
 * of the unit from CheckFrom and returns an empty list; setInfo fixes count at 1 and timing at 計算.
 */
namespace SkillConfig
{

	/// <summary>
	/// Skill_SA007 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// 予防無視
	// 備考：スキル
	//
	//説明：予防の効果を無視して状態異常を付与する【－/－】
	//属性：-1 活性:固定
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA007 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA007 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// 予防無視
		// 備考：スキル
		//
		//説明：予防の効果を無視して状態異常を付与する【－/－】
		//属性：-1 活性:固定
		//************************************************
		public Skill_SA007() : base()
		{
		}

		/// <summary>
		/// Calling setInfo again restores these settings, including power 0 and count 1.
		/// </summary>
		public override void setInfo()
		{
			id = "SA007";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "予防無視";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "予防の効果を無視して状態異常を付与する【－/－】";
			count = 1;
			dominion = -1;
			index = -1;
		}

		public override void SetCountProc()
		{
		}

		public override System.Collections.Generic.List<string> execCalac()
		{
			System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
			// The count check alone cannot stop repeats here, because this method never lowers
			// count.
			if (this.execActive && this.count > 0)
			{
				DataSet.UnitData data = CheckFrom();
				if (data != null)
				{
					// The write targets only this skill's own entry, CalcSA007.
					DataSetDef.SetList2Val(data.work.CalcSA007, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
				}
			}

			return result;
		}

	}

}
