/*
 * Adds {power, value} into the work.CalcSC016 list of each target unit through
 * DataSetDef.SetList2Val in 加算 mode, logging that list's first two entries before and after every
 * add. setInfo holds the fixed data, SetCountProc passes value to SetCount, and execCalac acts
 * only while execActive is true and count is above zero, taking targets from toParty or, failing
 * that, from CheckTo.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// 渾身付与
    /// "攻撃ダメージがスキル％上昇。（最終乗算枠扱い）一度攻撃判定を行うと即座に消える【0～1000/1～99】"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC016 : SkillBase
    {
		public Skill_SC016() { }
		
		public override void setInfo()
		{
			id = "SC016";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "渾身付与";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "攻撃ダメージがスキル％上昇。（最終乗算枠扱い）一度攻撃判定を行うと即座に消える【0～1000/1～99】";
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
                if((toParty != null && toParty.Count > 0))
                {
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        // The log reads CalcSC016[0] and [1], so each target's list needs at least
                        // two entries or this line throws before anything is added.
                        Debug.Log(toParty[i].unique + "    toParty[" + i + "].work.CalcSC016 = [0]" + toParty[i].work.CalcSC016[0] +
                            "    [1]" + toParty[i].work.CalcSC016[1]);

                        //効果付与
                        //渾身
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC016, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
                            new int[] { power, value });

                        // Logged after the add, so the pair of logs shows how SetList2Val changed
                        // the two entries, tagged with the unit's unique value.
                        Debug.Log(toParty[i].unique + "    toParty[" + i + "].work.CalcSC016 = [0]" + toParty[i].work.CalcSC016[0] +
                            "    [1]" + toParty[i].work.CalcSC016[1]);
                    }
                }
                else
                {
                    // CheckTo runs only when toParty is null or empty.
                    List<DataSet.UnitData> defs = CheckTo();
                    if(defs != null && defs.Count > 0)
                    {
                        for(int i = 0; i < defs.Count; i++)
                        {
                            // This is the same before-and-after logging as on the toParty path,
                            // labelled def[i]; the two-entry requirement holds here too.
                            Debug.Log(defs[i].unique + "    def[" + i + "].work.CalcSC016 = [0]" + defs[i].work.CalcSC016[0] +
                                "    [1]" + defs[i].work.CalcSC016[1]);

                            //効果付与
                            //渾身
                            DataSetDef.SetList2Val(defs[i].work.CalcSC016, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                            
                            Debug.Log(defs[i].unique + "    def[" + i + "].work.CalcSC016 = [0]" + defs[i].work.CalcSC016[0] +
                                 "    [1]" + defs[i].work.CalcSC016[1]);

                        }
                    }
                }
            }

            // The returned list is always empty.
            return ret;
        }
    }
}
