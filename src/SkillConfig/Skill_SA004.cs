/*
 * Defines the 防御無視 skill. Its execCalac works the same way as SA002 and SA003 but writes into the
 * source unit's CalcSA004 entry, and setInfo fixes count at 1 with timing 計算.
 */
namespace SkillConfig
{

	/// <summary>
	/// Skill_SA004 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// 防御無視
	// 備考：スキル
	//
	//説明：対象の防御バフのダメージカットをスキル性能値％まで無視する。【1～9999/－】性能1000（100％）で完全な防御効果無視。ただし、相手も対策で1200（120％）とかいうこともあり。500の場合、750の相手には攻撃した場合残250（25％）カットになる
	//属性：-1 活性:固定
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA004 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA004 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// 防御無視
		// 備考：スキル
		//
		//説明：対象の防御バフのダメージカットをスキル性能値％まで無視する。【1～9999/－】性能1000（100％）で完全な防御効果無視。ただし、相手も対策で1200（120％）とかいうこともあり。500の場合、750の相手には攻撃した場合残250（25％）カットになる
		//属性：-1 活性:固定
		//************************************************
		public Skill_SA004() : base()
		{
		}

		/// <summary>
		/// Any power wanted for this skill must be set after setInfo, which resets it to 0.
		/// </summary>
		public override void setInfo()
		{
			id = "SA004";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "防御無視";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "対象の防御バフのダメージカットをスキル性能値％まで無視する。【1～9999/－】性能1000（100％）で完全な防御効果無視。ただし、相手も対策で1200（120％）とかいうこともあり。500の場合、750の相手には攻撃した場合残250（25％）カットになる";
			count = 1;
			dominion = -1;
			index = -1;
		}

		/// <summary>
		/// Empty, so count keeps the 1 that setInfo gave it.
		/// </summary>
		public override void SetCountProc()
		{
		}

		/// <summary>
		/// The returned list stays empty; the only effect is the SetList2Val call.
		/// </summary>
		public override System.Collections.Generic.List<string> execCalac()
		{
			System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
			if (this.execActive && this.count > 0)
			{
				DataSet.UnitData data = CheckFrom();
				// A null source unit from CheckFrom leaves CalcSA004 untouched.
				if (data != null)
				{
					DataSetDef.SetList2Val(data.work.CalcSA004, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
				}
			}

			return result;
		}

	}

}
