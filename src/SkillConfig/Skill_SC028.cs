/*
 * Sets up skill SC028 and applies it: execCalac adds {power, value} into the work.CalcSC028 list
 * of each target unit through DataSetDef.SetList2Val in 加算 mode. SetCountProc sends value to
 * SetCount and sets useCount to power. The add needs execActive true with count and useCount both
 * above zero; targets are toParty, or CheckTo's units when toParty is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SkillConfig;

namespace SkillConfig
{
    /// <summary>
    /// 無敵付与
    /// "一切の被弾する攻撃及び状態異常を無効化する。スキル性能値の回数だけ防ぐ。ただし、多段攻撃命中や複数個の同時状態異常があっても、同じスキルアクションからの発生は１度とカウントする。ゲーム表示上100を超える場合は便宜上残回数を表記しない【1～9999/1～99】"
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC028 : SkillBase
    {
		public Skill_SC028() { }
		
		public override void setInfo()
		{
			id = "SC028";
			type = SkillType.Active0;
			mode = SkillMode.Enhance;
			name = "無敵付与";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド継続;
			comment = "一切の被弾する攻撃及び状態異常を無効化する。スキル性能値の回数だけ防ぐ。ただし、多段攻撃命中や複数個の同時状態異常があっても、同じスキルアクションからの発生は１度とカウントする。ゲーム表示上100を超える場合は便宜上残回数を表記しない【1～9999/1～99】";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		
		public override void SetCountProc()
		{
			SetCount(value,null);
			// With power left at the 0 assigned in setInfo, useCount is 0 and execCalac does
			// nothing; a power of 3 would give useCount 3.
			useCount = power;
		}
		
		////////////////////////////////////////////////////////////////////////////////////////////////////////
		public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            if(execActive == true && count > 0 && useCount > 0 && count > 0)
            {
                if((toParty != null && toParty.Count > 0))
                {
                    for(int i = 0; i < toParty.Count; i++)
                    {
                        //効果付与
                        //無敵
                        DataSetDef.SetList2Val(toParty[i].work.CalcSC028, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, 
                            new int[] { power, value });
                    }
                }
                else
                {
                    List<DataSet.UnitData> defs = CheckTo();
                    // A null or empty result here leaves all units as they were.
                    if(defs != null && defs.Count > 0)
                    {
                        for(int i = 0; i < defs.Count; i++)
                        {
                            //効果付与
                            //無敵
                            DataSetDef.SetList2Val(defs[i].work.CalcSC028, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                new int[] { power, value });
                        }
                    }
                }
            }

            // No strings are added, so the list is always empty.
            return ret;
        }
    }
}
