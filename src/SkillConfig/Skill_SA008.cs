/*
 * Removes buff effects from targets. execCalac gathers the SkillsControl of each valid target,
 * taking them from toParty when it has entries and otherwise from the units CheckTo returns, and
 * passes them with power to ProcSA008. When from.work.com.flgSA001 is set, a target must also
 * appear in parSA001 or divSA001. count and execActive are then cleared, so the skill fires once
 * per activation.
 */
using System.Collections.Generic;
using System.Linq;
using DataSet;


namespace SkillConfig
{

	/// <summary>
	/// Skill_SA008 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// 消去
	// 備考：スキル
	//
	//説明：対象の消去可能なバフスキル効果をスキル性能個数だけ消す【0～30/－】対象が陣営の場合、陣営バフを消す
	//属性：2 最終:固定
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA008 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA008 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// 消去
		// 備考：スキル
		//
		//説明：対象の消去可能なバフスキル効果をスキル性能個数だけ消す【0～30/－】対象が陣営の場合、陣営バフを消す
		//属性：2 最終:固定
		//************************************************
		public Skill_SA008() : base()
		{
		}

		/// <summary>
		/// Type is Last2 rather than Active0; count starts at MAXCOUNT and execCalac sets it to 0.
		/// </summary>
		public override void setInfo()
		{
			id = "SA008";
			type = SkillType.Last2;
			mode = SkillMode.Skill;
			name = "消去";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "対象の消去可能なバフスキル効果をスキル性能個数だけ消す【0～30/－】対象が陣営の場合、陣営バフを消す";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void SetCountProc()
		{
		}

		public override List<string> execCalac()
		{
			List<string> result = new List<string>();
			if (this.execActive && this.count > 0)
			{
				List<SkillsControl> listSkillsControl = new List<SkillsControl>();
				// With any entry in toParty, the unit targets are never examined.
				if ((toParty != null) && (toParty.Count > 0))
				{
					for (int i = 0; i < toParty.Count; i++)
					{
						if ((toParty[i] == null) || (toParty[i].index <= DataSetDef.NONINDEX))
						{
							continue;
						}
						// A party matches when both or neither have EnemyPartyData and the index
						// is equal, e.g. an enemy party with index 2 matches only an enemy entry
						// with index 2.
						if (from.work.com.flgSA001 && (from.work.com.parSA001.Find((PartyData partydata) => { return ((((partydata.EnemyPartyData != null) && (toParty[i].EnemyPartyData != null)) || ((partydata.EnemyPartyData == null) && (toParty[i].EnemyPartyData == null))) && (partydata.index == toParty[i].index)); })) == null)
						{
							continue;
						}
						listSkillsControl.Add(toParty[i].skills.skills);
					}
				}
				else
				{
					List<UnitData> tar = CheckTo();
					if (tar != null)
					{
						for (int i = 0; i < tar.Count; i++)
						{
							if ((tar[i] == null) || (tar[i].index <= DataSetDef.NONINDEX))
							{
								continue;
							}
							if (from.work.com.flgSA001 && (from.work.com.divSA001.Find((DivisionData divdata) => { return ((divdata.dominion == tar[i].dominion) && (divdata.index == tar[i].index)); })) == null)
							{
								continue;
							}
							listSkillsControl.Add(tar[i].skills.skills);
						}
					}
				}

				// With no surviving target, ProcSA008 is skipped, yet count is still cleared.
				if (listSkillsControl.Count > 0)
				{
					FunctionDataSet.Instance.skillsControlF.ProcSA008(this.from, listSkillsControl, power);
				}

				this.count = 0;
				this.execActive = false;
			}

			return result;
		}

	}

}
