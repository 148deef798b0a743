using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup()]
	public class Skill_SC049 : SkillBase
	{
		public Skill_SC049 ()
		{
		}
	    public override void setInfo()
	    {
		    id = "SC049";
		    type = SkillBase.SkillType.Active0;
		    mode = SkillBase.SkillMode.Enhance;
		    name = "光属攻勢付与";
		    power = 0;
		    hierarchy = Hierarchy;
		    timing = SkillBase.SkillTiming.ラウンド継続;
		    comment = "光属性攻撃の与ダメージアップ。【0～500/1～99】";
		    count = SkillBase.MAXCOUNT;
		    dominion = -1;
		    index = -1;
	    }
	    public override void SetCountProc()
	    {
		    SetCount (value);
	    }
	    public override List<string> execCalac()
	    {
		    List<string> effType = new List<string> ();
		    if (execActive && count > 0) {
				// Example: a toParty of two units gives two 加算 calls and skips CheckTo, while an
				// empty toParty falls through to CheckTo.
				if( toParty != null && toParty.Count > 0 )
		        {
		            for( int ii = 0; ii < toParty.Count; ii++ )
		            {
			            DataSetDef.SetList2Val( toParty[ii].work.CalcSC049, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value );
					}
				}
				else
		        {
					List<UnitData> def = CheckTo();
					
					if( def != null && def.Count > 0 )
					{
		                for( int ii = 0; ii < def.Count; ii++ )
		                {
		                    DataSetDef.SetList2Val( def[ii].work.CalcSC049, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value );
		                }
		            }
				}
			}
			
			return effType;
	    }
	}
}
