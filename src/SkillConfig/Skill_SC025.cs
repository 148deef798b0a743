/*
 * Sets up skill SC025 and adds {power, value} into each target unit's work.CalcSC025 via
 * DataSetDef.SetList2Val in 加算 mode. SetCountProc passes value to SetCount and copies power into
 * useCount. execCalac acts only while execActive is true and both count and useCount are positive,
 * so useCount must be above zero after SetCountProc for any add to happen.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// 幻影付与
    /// "スキル数値と同等の個数の単体物理ダメージを無効化する効果を付与する。全体攻撃を受けると無効できずに消える。ゲーム表示上100を超える場合は便宜上残回数を表記しない【1～9999/1～99】"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC025 : SkillBase
    {
		public Skill_SC025() { }
		
		public override void setInfo()
		{
			id = "SC025";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "幻影付与";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "スキル数値と同等の個数の単体物理ダメージを無効化する効果を付与する。全体攻撃を受けると無効できずに消える。ゲーム表示上100を超える場合は便宜上残回数を表記しない【1～9999/1～99】";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		
		public override void SetCountProc()
		{
			SetCount(value,null);
			// For example, if power is still the 0 set in setInfo, useCount becomes 0 and
			// execCalac adds nothing.
			useCount = power;
		}
		
		////////////////////////////////////////////////////////////////////////////////////////////////////////
		public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            if(execActive == true && count > 0 && useCount > 0 && count > 0)
            {
                // toParty decides the targets when it is non-empty; otherwise CheckTo does.
                if((toParty != null && toParty.Count > 0))
                {
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        //効果付与
                        //幻影
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC025, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
                            new int[] { power, value });
                    }
                }
                else
                {
                    List<DataSet.UnitData> defs = CheckTo();
                    // A null or empty CheckTo result adds nothing.
                    if(defs != null && defs.Count > 0)
                    {
                        for(int i = 0; i < defs.Count; i++)
                        {
                            //効果付与
                            //幻影
                            DataSetDef.SetList2Val(defs[i].work.CalcSC025, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                        }
                    }
                }
            }

            // This always returns an empty list.
            return ret;
        }
    }
}
