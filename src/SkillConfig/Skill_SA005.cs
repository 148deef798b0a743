/*
 * Defines the 遠隔 skill, a single-count skill. While execActive is set and count is positive, its
 * execCalac adds power and value into the CalcSA005 entry of the unit CheckFrom returns.
 */
namespace SkillConfig
{

	/// <summary>
	/// Skill_SA005 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// 遠隔
	// 備考：スキル
	//
	//説明：飛行状態の影響を無視して攻撃できる【0/－】
	//属性：-1 活性:固定
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA005 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA005 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// 遠隔
		// 備考：スキル
		//
		//説明：飛行状態の影響を無視して攻撃できる【0/－】
		//属性：-1 活性:固定
		//************************************************
		public Skill_SA005() : base()
		{
		}

		public override void setInfo()
		{
			id = "SA005";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "遠隔";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "飛行状態の影響を無視して攻撃できる【0/－】";
			count = 1;
			dominion = -1;
			index = -1;
		}

		/// <summary>
		/// Does nothing, so count stays at the value setInfo gave it.
		/// </summary>
		public override void SetCountProc()
		{
		}

		public override System.Collections.Generic.List<string> execCalac()
		{
			System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
			// Both conditions must hold; a count of 0 blocks the write even with execActive set.
			if (this.execActive && this.count > 0)
			{
				DataSet.UnitData data = CheckFrom();
				if (data != null)
				{
					DataSetDef.SetList2Val(data.work.CalcSA005, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
				}
			}

			// Always empty; this skill produces no messages for its caller.
			return result;
		}

	}

}
