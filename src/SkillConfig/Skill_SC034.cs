/*
 * Defines skill SC034, which sets up its SkillBase fields in setInfo, hands value to SetCount in
 * SetCountProc, and in execCalac writes {power, value} into work.CalcSC034 on each target unit
 * using SetList2Val with 2, 0 and 加算.
 */
using System;
using System.Collections.Generic;
using DataSet;
using StatusConfigCS;
using SkillConfig;
using GameProgress;

namespace SkillConfig {
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SC034 : SkillBase {
		
		// ====================================================================
		/// <summary> スキル情報を初期化する </summary>
		public override void setInfo() {
			id = "SC034";						//スキルＩＤ  id
			type = SkillType.Active0;			//スキルタイプ  type
			mode = SkillMode.Enhance;			//演出モード　mode
			name = "順列付与";			//スキル名  name
			power = 0;							//スキル威力  power
			hierarchy = Hierarchy;				//同時使用ランク　hierarchy
			timing = SkillTiming.ラウンド継続;		//発動タイミング  timing
			comment = "前のキャラクターに追随して行動するようになる【－/1～99】";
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
			// Gated on execActive and count > 0; otherwise the method just returns the empty list.
			if( execActive && count > 0 ) {
            	// スキル発動中は、スキル性能値（スキル強化％）が付与される。
				if( toParty != null && toParty.Count>0){
					for( int i=0; i<toParty.Count; i++) {
						toParty[i].work.CalcSC034.SetList2Val(2, 0, DataSet.DataSetDef.ENUM_SETPOWVAL.加算, new int[] { power, value });
					}
				} else {
					List<UnitData> def = CheckTo();
					if( def != null && def.Count>0 ) {
						for( int i=0; i<def.Count; i++) {
							def[i].work.CalcSC034.SetList2Val(2, 0, DataSet.DataSetDef.ENUM_SETPOWVAL.加算, new int[] { power, value });

						}
					}
				}
			}
            return out_str;

        }
	}
}
