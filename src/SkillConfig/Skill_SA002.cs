/*
 * Defines the 必殺 skill. setInfo fills its fixed settings with a count of 1. While execActive is
 * set and count is above 0, execCalac passes power and value to SetList2Val in 加算 mode on the
 * source unit's CalcSA002 work entry.
 */
namespace SkillConfig
{

	/// <summary>
	/// Skill_SA002 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// 必殺
	// 備考：スキル
	//
	//説明：クリティカル確率及び威力上昇。【0～1000/－】クリティカル率上昇は50％上限。（性能値500相当）クリティカル威力上昇は100％上限。（性能値1000相当）
	//属性：-1 活性:固定
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA002 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA002 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// 必殺
		// 備考：スキル
		//
		//説明：クリティカル確率及び威力上昇。【0～1000/－】クリティカル率上昇は50％上限。（性能値500相当）クリティカル威力上昇は100％上限。（性能値1000相当）
		//属性：-1 活性:固定
		//************************************************
		public Skill_SA002() : base()
		{
		}

		/// <summary>
		/// setInfo writes power = 0, so any power assigned before it runs is lost.
		/// </summary>
		public override void setInfo()
		{
			id = "SA002";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "必殺";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "クリティカル確率及び威力上昇。【0～1000/－】クリティカル率上昇は50％上限。（性能値500相当）クリティカル威力上昇は100％上限。（性能値1000相当）";
			count = 1;
			dominion = -1;
			index = -1;
		}

		public override void SetCountProc()
		{
		}

		/// <summary>
		/// No entry is ever added to result, so callers get an empty list.
		/// </summary>
		public override System.Collections.Generic.List<string> execCalac()
		{
			System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
			if (this.execActive && this.count > 0)
			{
				DataSet.UnitData data = CheckFrom();
				// When CheckFrom gives null, the call ends without any write.
				if (data != null)
				{
					DataSetDef.SetList2Val(data.work.CalcSA002, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
				}
			}

			return result;
		}

	}

}
