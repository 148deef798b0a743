using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup()]
	public class Skill_SC051 : SkillBase
	{
		public Skill_SC051 ()
		{
		}
	    public override void setInfo()
	    {
		    id = "SC051";
		    type = SkillBase.SkillType.Active0;
		    mode = SkillBase.SkillMode.Enhance;
		    // Although the comment string covers every attack type, the code here writes only
		    // CalcSC051, so any wider effect depends on how that list is read.
		    name = "全属攻勢付与";
		    power = 0;
		    hierarchy = Hierarchy;
		    timing = SkillBase.SkillTiming.ラウンド継続;
		    comment = "全属性攻撃の与ダメージアップ。（物理・術式・属性問わず）【0～500/1～99】";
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
		    // Skipped while inactive or once count reaches 0; effType stays empty either way.
		    if (execActive && count > 0) {
				if( toParty != null && toParty.Count > 0 )
		        {
		            for( int ii = 0; ii < toParty.Count; ii++ )
		            {
			            DataSetDef.SetList2Val( toParty[ii].work.CalcSC051, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value );
					}
				}
				else
		        {
					List<UnitData> def = CheckTo();
					
					if( def != null && def.Count > 0 )
					{
		                for( int ii = 0; ii < def.Count; ii++ )
		                {
		                    DataSetDef.SetList2Val( def[ii].work.CalcSC051, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value );
		                }
		            }
				}
			}
			
			return effType;
	    }
	}
}
