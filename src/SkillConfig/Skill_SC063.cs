using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using System.Linq;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup()]
	public class Skill_SC063 : SkillBase
	{
		public Skill_SC063 ()
		{
		}
	    public override void setInfo()
	    {
		    id = "SC063";
		    type = SkillBase.SkillType.Active0;
		    mode = SkillBase.SkillMode.Enhance;
		    name = "フィル付与";
		    power = 0;
		    hierarchy = Hierarchy;
		    timing = SkillBase.SkillTiming.ラウンド;
		    comment = "フィルを付与する（元SC062の付与処理）。SC062へ加算後即削除される。";
		    count = SkillBase.MAXCOUNT;
		    dominion = -1;
		    index = -1;
	    }
	    public override void SetCountProc()
	    {
	    }
	    public override List<string> execCalac()
	    {
			// The logging runs on every call, even when the skill is inactive.
			Debug.Log ("Skill_SC063  execCalac()    execActive = " + execActive + "    count = " + count);
			Debug.Log("unitFrom = " + unitFrom.unique);
			Debug.Log((unitTo != null && unitTo.Count > 0) ? "unitTo = " + string.Join(", ", unitTo.Select((value, index) => string.Format("[{0}]{1}", index, value.unique)).ToArray()) : "unitTo.Count = 0");
			Debug.Log("divFrom = " + divFrom.unique);
			Debug.Log((divTo != null && divTo.Count > 0) ? "divTo = " + string.Join(", ", divTo.Select((value, index) => string.Format("[{0}]{1}", index, value.unique)).ToArray()) : "divTo.Count = 0");
			Debug.Log((toParty != null && toParty.Count > 0) ? "toParty = " + string.Join(", ", toParty.Select((value, index) => string.Format("[{0}]{1}", index, value.unique)).ToArray()) : "toParty.Count = 0");

			List <string> effType = new List<string> ();
		    
		    if (execActive && count > 0) {
				if( toParty != null && toParty.Count > 0 )
		        {
					// Called only when toParty has units; CheckTo below is then called on every
					// active pass, not just as a fallback as in SC048 to SC062.
					FunctionDataSet.Instance.battleCalcF.SetAttackTarget( toParty, out toDiv, true );
				}
				
				List<UnitData> def = CheckTo();
				
				if( def != null && def.Count > 0 )
				{
					//同一ユニットからもらったスキルは同じ効果となるので同じ数値で上書き
	                for( int ii = 0; ii < def.Count; ii++ )
	                {
						Debug.Log( "def[" + ii + "] = " + def[ii].unique );
						// Only the first SC062 match, sk[0], is rewritten.
						List<SkillBase> sk = def[ii].skills.skills.GetSkillId (new string[]{ "SC062" });
						if (sk != null && sk.Count > 0) {
							//既に持っていた場合は数値を上書き
							sk [0].power = sk [0].value = 1;
						} else {
							//新規スキル
							this.value = power = 1; //付与するスキル数値
							// this is passed in after its power and value are set to 1, so the
							// granted SC062 starts at 1.
							def [ii].skills.skills.AddSkillTotal2 ("SC062", this);
						}
					}
				}
			}
			
			// Runs even when nothing was done above, so after any call the active block is skipped
			// until count and execActive are set again.
			count = 0;
			execActive = false;
			
			return effType;
	    }
	}
}
