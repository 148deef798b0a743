/*
 * Defines the ＭＰ攻撃 skill with count MAXCOUNT. While execActive is set and count is positive,
 * execCalac adds power and value into CalcSA011 on the unit from CheckFrom, and it always returns
 * an empty list.
 */
namespace SkillConfig
{

	/// <summary>
	/// Skill_SA011 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// ＭＰ攻撃
	// 備考：スキル
	//
	//説明：ＨＰにダメージを与えず、ＭＰにのみダメージを与える。【1～10000/1~999999】予定与ダメージに対して、（性能値÷１０００）％の比率でＭＰダメージ。精度が上限値となる。
	//属性：-1 活性:累積
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA011 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA011 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// ＭＰ攻撃
		// 備考：スキル
		//
		//説明：ＨＰにダメージを与えず、ＭＰにのみダメージを与える。【1～10000/1~999999】予定与ダメージに対して、（性能値÷１０００）％の比率でＭＰダメージ。精度が上限値となる。
		//属性：-1 活性:累積
		//************************************************
		public Skill_SA011() : base()
		{
		}

		/// <summary>
		/// id, type, timing and the other fields are rewritten on every call, so setInfo also
		/// resets an instance.
		/// </summary>
		public override void setInfo()
		{
			id = "SA011";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "ＭＰ攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "ＨＰにダメージを与えず、ＭＰにのみダメージを与える。【1～10000/1~999999】予定与ダメージに対して、（性能値÷１０００）％の比率でＭＰダメージ。精度が上限値となる。";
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
			// execActive is not cleared here, so further calls keep writing until execActive or
			// count changes elsewhere.
			if (this.execActive && this.count > 0)
			{
				DataSet.UnitData data = CheckFrom();
				// No source unit means no write.
				if (data != null)
				{
					DataSetDef.SetList2Val(data.work.CalcSA011, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
				}
			}

			return result;
		}
	}

}
