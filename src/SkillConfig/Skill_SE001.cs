using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using System.Linq;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup()]
	public class Skill_SE001 : SkillBase
	{
		public Skill_SE001 ()
		{
		}
	    public override void setInfo()
	    {
		    id = "SE001";
		    type = SkillBase.SkillType.Last2;
		    mode = SkillBase.SkillMode.Abnormal;
		    name = "燃焼";
		    power = 0;
		    hierarchy = Hierarchy;
		    timing = SkillBase.SkillTiming.ラウンド継続;
		    comment = "ターン終了時に現在ＨＰの１０％の被ダメージ。かつ与ダメージが５％減少。スキル性能値が継続ダメージの上限。【0～999999/0～999】";
		    count = 10;
		    dominion = -1;
		    index = -1;
	    }
	    public override void SetCountProc()
	    {
		    // Always 10, regardless of value, unlike the SC skills that take their count from
		    // value.
		    SetCount (10);
	    }
	    public override List<string> execCalac()
	    {
			Debug.Log("Skill_SE001  power = " + power + "  value = " + value);
		    List<string> effType = new List<string> ();

		    // Both checks must pass; otherwise only the opening log line runs and an empty effType
		    // is returned.
		    if (execActive && count > 0) {
				if( toParty != null && toParty.Count > 0 )
		        {
					for( int ii = 0; ii < toParty.Count; ii++ )
		            {
		                DataSetDef.SetList2Val( toParty[ii].work.CalcSE001, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value );
			            // Prints each list entry as [index]value, so a list holding 5 and 7 prints
			            // [0]5, [1]7.
			            Debug.Log("toParty[" + ii + "](" + toParty[ii].unique + ").work.CalcSE001" + string.Join(", ", toParty[ii].work.CalcSE001.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
					}
				}
				else
		        {
					// Reached only when toParty is null or empty; a null or empty result means
					// nothing is written or logged.
					List<UnitData> def = CheckTo();
		            
	                if (def != null && def.Count > 0)
	                {
		                for (int ii = 0; ii < def.Count; ii++)
		                {
		                    DataSetDef.SetList2Val(def[ii].work.CalcSE001, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
		                    Debug.Log("def[" + ii + "](" + def[ii].unique + ").work.CalcSE001" + string.Join(", ", def[ii].work.CalcSE001.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
		                }
		            }
				}
			}
		    
		    // effType is never filled, so the result is always an empty list.
		    return effType;
	    }
	}
}
