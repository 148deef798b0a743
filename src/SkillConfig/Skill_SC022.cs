/*
 * Applies skill SC022 by adding {power, value} into each target unit's work.CalcSC022 through
 * DataSetDef.SetList2Val in 加算 mode. setInfo fills identity, mode, timing and count with fixed
 * values, and SetCountProc passes value to SetCount. execCalac does the add while execActive is
 * true and count is above zero, taking targets from toParty or, if it is null or empty, from
 * CheckTo.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// ヘイスト付与
    /// "イニシアチブに速度ボーナスを受け、スキルのリキャストが早まる。【0～1000/1～99】イニシアチブはスキル性能÷10％アップ、リキャストはスキル性能÷10％短縮。（上限50％短縮）リキャストは短縮の結果、小数点第一位は四捨五入、それ以下は切り捨て。"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC022 : SkillBase
    {
		public Skill_SC022() { }
		
		public override void setInfo()
		{
			id = "SC022";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "ヘイスト付与";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "イニシアチブに速度ボーナスを受け、スキルのリキャストが早まる。【0～1000/1～99】イニシアチブはスキル性能÷10％アップ、リキャストはスキル性能÷10％短縮。（上限50％短縮）リキャストは短縮の結果、小数点第一位は四捨五入、それ以下は切り捨て。";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		
		public override void SetCountProc()
		{
			// The same value goes to SetCount here and into the second slot of the pair added in
			// execCalac.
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
                    // When toParty holds entries, CheckTo is never reached.
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        //効果付与
                        //ヘイスト付与
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC022, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
                            new int[] { power, value });
                    }
                }
                else
                {
                    List<DataSet.UnitData> defs = CheckTo();
                    // Nothing is added when CheckTo yields null or no units.
                    if(defs != null && defs.Count > 0)
                    {
                        for(int i = 0; i < defs.Count; i++)
                        {
                            //効果付与
                            //ヘイスト付与
                            DataSetDef.SetList2Val(defs[i].work.CalcSC022, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                        }
                    }
                }
            }

            // This is always an empty list.
            return ret;
        }
    }
}
