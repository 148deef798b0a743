/*
 * Configures skill SC026. SetCountProc hands value to SetCount and sets useCount from power.
 * execCalac, only when execActive is true and both count and useCount are above zero, adds {power,
 * value} to the work.CalcSC026 list of each target unit through DataSetDef.SetList2Val with 加算. If
 * power is still 0 from setInfo when SetCountProc runs, useCount is 0 and execCalac adds nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// 不屈付与
    /// "死亡ダメージを受けてもＨＰが１残る。（即死と告死には効果がない）スキル性能値の回数だけ発動。多段攻撃の途中で死亡の場合でも１度とカウントして生き残る。ゲーム表示上100を超える場合は便宜上残回数を表記しない【1～9999/1～99】"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC026 : SkillBase
    {
		public Skill_SC026() { }
		
		public override void setInfo()
		{
			id = "SC026";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "不屈付与";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "死亡ダメージを受けてもＨＰが１残る。（即死と告死には効果がない）スキル性能値の回数だけ発動。多段攻撃の途中で死亡の場合でも１度とカウントして生き残る。ゲーム表示上100を超える場合は便宜上残回数を表記しない【1～9999/1～99】";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		
		public override void SetCountProc()
		{
			SetCount(value,null);
			// Example: power 5 gives useCount 5, which passes the useCount > 0 check in execCalac.
			useCount = power;
		}
		
		////////////////////////////////////////////////////////////////////////////////////////////////////////
		public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            if(execActive == true && count > 0 && useCount > 0 && count > 0)
            {
                // When toParty is non-empty, each of its units gets the pair and CheckTo is
                // skipped.
                if((toParty != null && toParty.Count > 0))
                {
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        //効果付与
                        //不屈
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC026, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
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
                            //不屈
                            DataSetDef.SetList2Val(defs[i].work.CalcSC026, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                        }
                    }
                }
            }

            // ret is returned empty.
            return ret;
        }
    }
}
