/*
 * Defines skill SC012: setInfo loads its fixed id, name, timing and text, SetCountProc passes
 * value to SetCount, and execCalac adds the pair {power, value} into the work.CalcSC012 list of
 * each target through DataSetDef.SetList2Val in 加算 mode. Nothing is applied unless execActive is
 * true and count is positive.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// 潜伏付与
    /// "潜伏状態になり、看破以外の攻撃全般に対して大きな回避能力を得る。【0～1000/1～99】"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC012 : SkillBase
    {
		public Skill_SC012() { }
		
		public override void setInfo()
		{
			id = "SC012";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "潜伏付与";
			// power starts at 0, so the first element of the added pair is 0 unless power is
			// changed after setInfo.
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "潜伏状態になり、看破以外の攻撃全般に対して大きな回避能力を得る。【0～1000/1～99】";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		
		public override void SetCountProc()
		{
			SetCount(value,null);
		}
		
		////////////////////////////////////////////////////////////////////////////////////////////////////////
		public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            if(execActive == true && count > 0)
            {
                // Targets come from toParty when it is non-null and non-empty; only otherwise is
                // CheckTo consulted.
                if((toParty != null && toParty.Count > 0))
                {
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        //効果付与
                        //潜伏状態
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC012, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
                            new int[] { power, value });
                    }
                }
                else
                {
                    List<DataSet.UnitData> defs = CheckTo();
                    if(defs != null && defs.Count > 0)
                    {
                        for(int i = 0; i < defs.Count; i++)
                        {
                            //効果付与
                            //潜伏状態
                            DataSetDef.SetList2Val(defs[i].work.CalcSC012, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                        }
                    }
                }
            }

            // The returned list is always empty; results are left in each unit's CalcSC012.
            return ret;
        }
    }
}
