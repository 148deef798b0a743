using System.Collections.Generic;
using DataSet;


namespace SkillConfig
{

	/// <summary>
	/// Skill_SA013 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// 奥義減衰
	// 備考：スキル
	//
	//説明：指定した陣営の奥義ゲージを減少させる【0～9999/－】1000が１ゲージ分
	//属性：-1 活性:累積
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA013 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA013 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// 奥義減衰
		// 備考：スキル
		//
		//説明：指定した陣営の奥義ゲージを減少させる【0～9999/－】1000が１ゲージ分
		//属性：-1 活性:累積
		//************************************************
		public Skill_SA013() : base()
		{
		}

		/// <summary>
		/// count starts at MAXCOUNT, but execCalac zeroes it and clears execActive after one pass.
		/// </summary>
		public override void setInfo()
		{
			id = "SA013";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "奥義減衰";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "指定した陣営の奥義ゲージを減少させる【0～9999/－】1000が１ゲージ分";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void SetCountProc()
		{
		}

		/// <summary>
		/// Lowers the gauge of each distinct target party once, through CalcGauge(0, -power). The
		/// header counts 1000 as one gauge, so power 2500 removes two and a half gauges.
		/// </summary>
		public override List<string> execCalac()
		{
			List<string> result = new List<string>();
			if (this.execActive && this.count > 0)
			{
				List<PartyData> listPartyData = new List<PartyData>();
				if ((toParty != null) && (toParty.Count > 0))
				{
					for (int i = 0; i < toParty.Count; i++)
					{
						if ((toParty[i] == null) || (toParty[i].index <= DataSetDef.NONINDEX))
						{
							continue;
						}
						// Parties are deduplicated by index, so a party listed twice loses its
						// gauge only once.
						if (listPartyData.Find((PartyData a) => { return (a.index == toParty[i].index); }) != null)
						{
							continue;
						}
						listPartyData.Add(toParty[i]);
					}
				}
				else
				{
					List<UnitData> tar = CheckTo();
					// When there are no unit targets, the caster's own unit is used instead, so
					// its party loses the gauge.
					tar = (tar.Count == 0 ? new List<UnitData>() { CheckFrom() } : tar);
					for (int i = 0; i < tar.Count; i++)
					{
						if ((tar[i] == null) || (tar[i].index <= DataSetDef.NONINDEX))
						{
							continue;
						}
						// Player units resolve to the single player party. Other units resolve
						// through DIVISION.partyIndex into the enemy list, and an index past the
						// end of that list is skipped.
						if (tar[i].PLAYER)
						{
							if (listPartyData.Find((PartyData a) => { return (a.index == UserDataSet.Save.partys.player.index); }) != null)
							{
								continue;
							}
							listPartyData.Add(UserDataSet.Save.partys.player);
						}
						else
						{
							if (tar[i].DIVISION.partyIndex >= UserDataSet.Save.partys.enemy.Count)
							{
								continue;
							}
							if (listPartyData.Find((PartyData a) => { return (a.index == tar[i].DIVISION.partyIndex); }) != null)
							{
								continue;
							}
							listPartyData.Add(UserDataSet.Save.partys.enemy[tar[i].DIVISION.partyIndex]);
						}
					}
				}

				foreach (PartyData partyData in listPartyData)
				{
					partyData.CalcGauge(0, -power);
				}

				this.count = 0;
				this.execActive = false;
			}

			return result;
		}

	}

}
