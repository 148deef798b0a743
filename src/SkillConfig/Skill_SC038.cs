/*
 * Defines skill SC038 (timing 計算): while active with count above zero, execCalac writes {power,
 * value} into each target's work.CalcSC038 via SetList2Val(2, 0, 加算, ...) and passes power to
 * AddPow, on statusBuffParty for toParty units and on statusBuff for CheckTo units. SetCountProc
 * forwards value to SetCount.
 */
using System;
using System.Collections.Generic;
using DataSet;
using StatusConfigCS;
using SkillConfig;
using GameProgress;
using UnityEngine;

namespace SkillConfig {
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SC038 : SkillBase {
		
		// ====================================================================
		/// <summary> スキル情報を初期化する </summary>
		public override void setInfo() {
			id = "SC038";						//スキルＩＤ  id
			type = SkillType.Active0;			//スキルタイプ  type
			mode = SkillMode.Enhance;			//演出モード　mode
			name = "攻撃上昇付与";			//スキル名  name
			power = 0;							//スキル威力  power
			hierarchy = Hierarchy;				//同時使用ランク　hierarchy
			timing = SkillTiming.計算;		//発動タイミング  timing
			comment = "攻撃の最終値がスキル％上昇する（最大40％）【0～400/1～99】";
			count = MAXCOUNT;					//残り回数  count
			dominion = -1;						//value1  計算用の変数
			index = -1;							//value2  計算用の変数
		}
		
		public override void SetCountProc() {
			SetCount( value );
		}
		
		// ====================================================================
		/// <summary> ゲーム計算処理 </summary>
		public override List<string> execCalac() {
			List<string> out_str = new List<string>();
			if( execActive && count > 0 ) {
				// Each qualifying call writes this marker to the Unity console before any target
				// is chosen.
				UnityEngine.Debug.Log("Skill_SC038");
            	// スキル発動中は、スキル性能値（スキル強化％）が付与される。
				if( toParty != null && toParty.Count>0){
					// Unlike the CheckTo branch, the party loop logs nothing per unit.
					for( int i=0; i<toParty.Count; i++) {
						toParty[i].work.CalcSC038.SetList2Val(2, 0, DataSet.DataSetDef.ENUM_SETPOWVAL.加算, new int[] { power, value });
						toParty[i].work.statusBuffParty.AddPow(power);
					}
				} else {
					List<UnitData> def = CheckTo();
					if( def != null && def.Count>0 ) {
						for( int i=0; i<def.Count; i++) {
							UnityEngine.Debug.Log("def["+i+"] = " + def[i].unique);
							def[i].work.CalcSC038.SetList2Val(2, 0, DataSet.DataSetDef.ENUM_SETPOWVAL.加算, new int[] { power, value });
							// pow is logged just before and just after AddPow, so the two lines
							// bracket the AddPow(power) call and show its effect on that unit's
							// statusBuff.pow.
							UnityEngine.Debug.Log("def["+i+"].work.statusBuff.pow = " + def[i].work.statusBuff.pow + "    power = " + power);
							def[i].work.statusBuff.AddPow(power);
							UnityEngine.Debug.Log("def["+i+"].work.statusBuff.pow = " + def[i].work.statusBuff.pow);

						}
					}
				}
			}
            return out_str;

        }
	}
}
