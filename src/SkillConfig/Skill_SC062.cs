using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup()]
	public class Skill_SC062 : SkillBase
	{
		public Skill_SC062 ()
		{
		}
	    public override void setInfo()
	    {
		    id = "SC062";
		    type = SkillBase.SkillType.Active0;
		    mode = SkillBase.SkillMode.Enhance;
		    name = "フィル";
		    power = 0;
		    hierarchy = Hierarchy;
		    timing = SkillBase.SkillTiming.ラウンド継続;
		    comment = "フィル（正式名称・エーテリック・フィル）を保持。これは累積加算されていく特殊数値。最大５まで。AC049とSC063の合計から算出。バフ効果はない。29)【－/1～5】フィル関連の効果は精度が個数を表すことが多いので、それに倣う。";
		    count = SkillBase.MAXCOUNT;
		    dominion = -1;
		    index = -1;
	    }
	    /// <summary>
	    /// Empty, so the count keeps whatever it already holds, starting at MAXCOUNT from setInfo.
	    /// </summary>
	    public override void SetCountProc()
	    {
	    }
	    public override List<string> execCalac()
	    {
		    List<string> effType = new List<string> ();
		    if (execActive && count > 0) {
				if( toParty != null && toParty.Count > 0 )
		        {
		            for( int ii = 0; ii < toParty.Count; ii++ )
		            {
			            // 代入 rather than 加算: running twice with value 1 leaves the result of a
			            // single write, not double.
			            DataSetDef.SetList2Val( toParty[ii].work.CalcSC062, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入, power, value );
					}
				}
				else
		        {
					List<UnitData> def = CheckTo();
					
					if( def != null && def.Count > 0 )
					{
		                for( int ii = 0; ii < def.Count; ii++ )
		                {
		                    DataSetDef.SetList2Val( def[ii].work.CalcSC062, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入, power, value );
		                }
		            }
				}
			}
			
			// effType is never filled.
			return effType;
	    }
	}
}
