/*
 * Reduces the value field of active skills with id SC062 on targets. execCalac first logs its
 * state. Then, for each target party in toParty, or else each unit from CheckTo (or the source
 * unit when CheckTo is empty), it lowers the value of every active SC062 skill by this skill's
 * value, never below zero. It runs once per activation, clearing count and execActive at the end,
 * and always returns an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using DataSet;


namespace SkillConfig
{

	/// <summary>
	/// Skill_SA020 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// フィル削減
	// 備考：スキル
	//
	//説明：対象のバフ領域にフィル（正式名称：エーテリック・フィル）が存在している場合、それを精度値に設定された個数減少する。【－/1～5】
	//属性：2 最終:固定
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA020 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA020 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// フィル削減
		// 備考：スキル
		//
		//説明：対象のバフ領域にフィル（正式名称：エーテリック・フィル）が存在している場合、それを精度値に設定された個数減少する。【－/1～5】
		//属性：2 最終:固定
		//************************************************
		public Skill_SA020() : base()
		{
		}

		public override void setInfo()
		{
			id = "SA020";
			type = SkillType.Last2;
			mode = SkillMode.Skill;
			name = "フィル削減";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "対象のバフ領域にフィル（正式名称：エーテリック・フィル）が存在している場合、それを精度値に設定された個数減少する。【－/1～5】";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void SetCountProc()
		{
		}

		public override List<string> execCalac()
		{
			// These logs run on every call, before the active check, so they appear even when the
			// skill does nothing.
			UnityEngine.Debug.Log("Skill_SA020  execCalac()    execActive = " + this.execActive + "    power = " + this.power + "    value = " + this.value + "    count = " + this.count);
			UnityEngine.Debug.Log("unitFrom = " + this.unitFrom.unique);
			// Inside the Select lambdas, value and index are the element and its position, not the
			// skill's own value field.
			string msg = ((this.unitTo != null) && (this.unitTo.Count > 0) ? "unitTo = " + string.Join(", ", this.unitTo.Select((value, index) => string.Format("[{0}]{1}", index, value.unique)).ToArray()) : "unitTo.Count = 0");
			UnityEngine.Debug.Log(msg);
			UnityEngine.Debug.Log("divFrom = " + this.divFrom.unique);
			msg = ((this.divTo != null) && (this.divTo.Count > 0) ? "divTo = " + string.Join(", ", this.divTo.Select((value, index) => string.Format("[{0}]{1}", index, value.unique)).ToArray()) : "divTo.Count = 0");
			UnityEngine.Debug.Log(msg);
			msg = ((this.toParty != null) && (this.toParty.Count > 0) ? "toParty = " + string.Join(", ", this.toParty.Select((value, index) => string.Format("[{0}]{1}", index, value.unique)).ToArray()) : "toParty.Count = 0");
			UnityEngine.Debug.Log(msg);

			List<string> result = new List<string>();
			if (this.execActive && this.count > 0)
			{
				List<PartyData> listPartyData = new List<PartyData>();
				// Party targets take precedence; units are examined only when toParty is null or
				// empty.
				if ((toParty != null) && (toParty.Count > 0))
				{
					for (int i = 0; i < toParty.Count; i++)
					{
						if ((toParty[i] == null) || (toParty[i].index <= DataSetDef.NONINDEX))
						{
							continue;
						}
						UnityEngine.Debug.Log("toParty[" + i + "] = " + toParty[i].unique);
						// GetSkillIdActive returns SkillBase objects, so assigning their value
						// below changes the target's own skills.
						List<SkillBase> sblst = toParty[i].skills.skills.GetSkillIdActive(new string[] { "SC062" });
						for (int j = 0; j < sblst.Count; j++)
						{
							UnityEngine.Debug.Log("前  " + j + "  sblst[" + j + "] = " + sblst[j].id + "    power = " + sblst[j].power + "    value = " + sblst[j].value);
							// Subtract with a floor of zero, e.g. this.value 2 turns 5 into 3 and
							// 1 into 0.
							sblst[j].value = ((this.value >= sblst[j].value) ? 0 : sblst[j].value - this.value);
							sblst[j].value = (sblst[j].value >= 0 ? sblst[j].value : 0);
							UnityEngine.Debug.Log("後  " + j + "  sblst[" + j + "] = " + sblst[j].id + "    power = " + sblst[j].power + "    value = " + sblst[j].value);
						}
					}
				}
				else
				{
					List<UnitData> tar = CheckTo();
					// When CheckTo finds no target, the source unit is used instead.
					tar = (tar.Count == 0 ? new List<UnitData>() { CheckFrom() } : tar);
					for (int i = 0; i < tar.Count; i++)
					{
						if ((tar[i] == null) || (tar[i].index <= DataSetDef.NONINDEX))
						{
							continue;
						}
						UnityEngine.Debug.Log("tar[" + i + "] = " + tar[i].unique);
						// Same reduction as the party branch, applied to each unit's own skill
						// list.
						List<SkillBase> sblst = tar[i].skills.skills.GetSkillIdActive(new string[] { "SC062" });
						for (int j = 0; j < sblst.Count; j++)
						{
							UnityEngine.Debug.Log("前  " + j + "  sblst[" + j + "] = " + sblst[j].id + "    power = " + sblst[j].power + "    value = " + sblst[j].value);
							sblst[j].value = ((this.value >= sblst[j].value) ? 0 : sblst[j].value - this.value);
							sblst[j].value = (sblst[j].value >= 0 ? sblst[j].value : 0);
							UnityEngine.Debug.Log("後  " + j + "  sblst[" + j + "] = " + sblst[j].id + "    power = " + sblst[j].power + "    value = " + sblst[j].value);
						}
					}
				}

				// Clearing both fields makes later calls skip the work until the skill is
				// activated again.
				this.count = 0;
				this.execActive = false;
			}

			return result;
		}

	}

}
