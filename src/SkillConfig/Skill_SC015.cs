/*
 * Adds the SC015 effect: execCalac feeds {power, value} into every target unit's work.CalcSC015
 * via DataSetDef.SetList2Val with 加算. setInfo fills the skill's fixed fields and SetCountProc
 * passes value to SetCount. The add happens only while execActive is true and count is greater
 * than zero.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// 抵抗付与
    /// "敵の状態異常攻撃への抵抗力アップ【0～1000/1～99】"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC015 : SkillBase
    {
		public Skill_SC015() { }
		
		public override void setInfo()
		{
			id = "SC015";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "抵抗付与";
			power = 0;
			// hierarchy takes the value of Hierarchy rather than a literal, unlike the other
			// fields set here.
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "敵の状態異常攻撃への抵抗力アップ【0～1000/1～99】";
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
                // toParty is preferred; CheckTo is called only when toParty is null or has no
                // entries.
                if((toParty != null && toParty.Count > 0))
                {
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        //効果付与
                        //状態異常抵抗
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC015, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
                            new int[] { power, value });
                    }
                }
                else
                {
                    List<DataSet.UnitData> defs = CheckTo();
                    // With no units from CheckTo, the skill changes nothing yet still returns an
                    // empty list.
                    if(defs != null && defs.Count > 0)
                    {
                        for(int i = 0; i < defs.Count; i++)
                        {
                            //効果付与
                            //状態異常抵抗
                            DataSetDef.SetList2Val(defs[i].work.CalcSC015, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                        }
                    }
                }
            }

            return ret;
        }
    }
}
