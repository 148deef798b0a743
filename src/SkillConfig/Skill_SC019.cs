/*
 * Gives skill SC019 its setup and its execution step. setInfo fills the fixed fields, SetCountProc
 * passes value to SetCount, and execCalac, only while execActive is true and count exceeds zero,
 * adds {power, value} into the work.CalcSC019 list of each target unit via DataSetDef.SetList2Val
 * with 加算.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// 追撃付与
    /// "スキル攻撃時、与ダメージに対してスキル性能値％の別枠ダメージが追加。【1～9999/1～99】スキル性能値1000で100％相当。"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC019 : SkillBase
    {
		public Skill_SC019() { }
		
		public override void setInfo()
		{
			id = "SC019";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "追撃付与";
			// power is 0 after setInfo, so unless it is set later, the first element of each added
			// pair is 0.
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "スキル攻撃時、与ダメージに対してスキル性能値％の別枠ダメージが追加。【1～9999/1～99】スキル性能値1000で100％相当。";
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
                // Example: a null toParty leads to CheckTo, while a toParty with one unit leads to
                // a single SetList2Val call and no CheckTo call.
                if((toParty != null && toParty.Count > 0))
                {
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        //効果付与
                        //追撃
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC019, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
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
                            //追撃
                            DataSetDef.SetList2Val(defs[i].work.CalcSC019, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                        }
                    }
                }
            }

            // Nothing is ever put in ret.
            return ret;
        }
    }
}
