/*
 * Defines the 不死殺 skill, which shares the ラウンド timing of SA015. On each active execCalac call, it
 * passes power and value to SetList2Val for the source unit's CalcSA016 entry.
 */
namespace SkillConfig
{

	/// <summary>
	/// Skill_SA016 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// 不死殺
	// 備考：スキル
	//
	//説明：不死種族に対して、与ダメージアップ【0～2000/－】
	//属性：-1 活性:累積
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA016 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA016 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// 不死殺
		// 備考：スキル
		//
		//説明：不死種族に対して、与ダメージアップ【0～2000/－】
		//属性：-1 活性:累積
		//************************************************
		public Skill_SA016() : base()
		{
		}

		/// <summary>
		/// Apart from the ラウンド timing, settings match SA014: type Active0, power 0, count MAXCOUNT,
		/// and dominion and index -1.
		/// </summary>
		public override void setInfo()
		{
			id = "SA016";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "不死殺";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "不死種族に対して、与ダメージアップ【0～2000/－】";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void SetCountProc()
		{
		}

		public override System.Collections.Generic.List<string> execCalac()
		{
			System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
			// Nothing here lowers count, so while count stays MAXCOUNT, execActive alone gates
			// repeat writes.
			if (this.execActive && this.count > 0)
			{
				DataSet.UnitData data = CheckFrom();
				if (data != null)
				{
					DataSetDef.SetList2Val(data.work.CalcSA016, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
				}
			}

			// Always an empty list; no message is added.
			return result;
		}

	}

}
