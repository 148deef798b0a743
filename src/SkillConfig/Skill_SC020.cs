/*
 * Fills the fixed data for skill SC020 and applies it: execCalac adds the pair {power, value} into
 * each target unit's work.CalcSC020 through DataSetDef.SetList2Val in 加算 mode, and SetCountProc
 * passes value to SetCount. The add runs only while execActive is true and count is above zero.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// 先制打付与
    /// "ターン開始時、スキル性能％の威力の必中全体ダメージが発生。【1～9999/1～99】攻撃時のパラメータは、バフ付与者のステータスを参照。麻痺・魅了・眠り・スタン・停止などで行動不発判定は行う。"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC020 : SkillBase
    {
		public Skill_SC020() { }
		
		public override void setInfo()
		{
			id = "SC020";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "先制打付与";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "ターン開始時、スキル性能％の威力の必中全体ダメージが発生。【1～9999/1～99】攻撃時のパラメータは、バフ付与者のステータスを参照。麻痺・魅了・眠り・スタン・停止などで行動不発判定は行う。";
			// count starts at MAXCOUNT; execCalac skips all work once count is 0 or below.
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
                // toParty, when non-null and non-empty, decides the targets, and CheckTo is not
                // called.
                if((toParty != null && toParty.Count > 0))
                {
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        //効果付与
                        //先制打
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC020, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
                            new int[] { power, value });
                    }
                }
                else
                {
                    List<DataSet.UnitData> defs = CheckTo();
                    // Either a null or an empty list from CheckTo makes the method add nothing.
                    if(defs != null && defs.Count > 0)
                    {
                        for(int i = 0; i < defs.Count; i++)
                        {
                            //効果付与
                            //先制打
                            DataSetDef.SetList2Val(defs[i].work.CalcSC020, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                        }
                    }
                }
            }

            // The list returned is always empty.
            return ret;
        }
    }
}
