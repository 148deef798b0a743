/*
 * Defines the 看破 skill. setInfo sets id SA006, type Active0 and count 1, and execCalac feeds power
 * and value through SetList2Val in 加算 mode into the source unit's CalcSA006 list.
 */
namespace SkillConfig
{

	/// <summary>
	/// Skill_SA006 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// 看破
	// 備考：スキル
	//
	//説明：潜伏状態の影響を無視して攻撃できる【0/－】
	//属性：-1 活性:固定
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA006 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA006 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// 看破
		// 備考：スキル
		//
		//説明：潜伏状態の影響を無視して攻撃できる【0/－】
		//属性：-1 活性:固定
		//************************************************
		public Skill_SA006() : base()
		{
		}

		/// <summary>
		/// Each time setInfo runs, power is forced to 0 and dominion and index to -1.
		/// </summary>
		public override void setInfo()
		{
			id = "SA006";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "看破";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "潜伏状態の影響を無視して攻撃できる【0/－】";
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
			// Neither count nor execActive is reset afterwards, so repeated calls repeat the
			// SetList2Val call.
			if (this.execActive && this.count > 0)
			{
				DataSet.UnitData data = CheckFrom();
				// Without a source unit the skill has no effect.
				if (data != null)
				{
					DataSetDef.SetList2Val(data.work.CalcSA006, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
				}
			}

			return result;
		}

	}

}
