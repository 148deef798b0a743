/*
 * Defines skill SC029 on SkillBase: setInfo fills the shared fields, and Del clears barriers by
 * calling InitBarrier on DIVISION.hp of every unit that CheckTarget returns. SetCountProc is left
 * empty here, so this skill does not pass value to SetCount the way SC030 through SC047 do.
 */
using System;
using System.Collections.Generic;
using DataSet;
using StatusConfigCS;
using SkillConfig;
using GameProgress;


namespace SkillConfig
{
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SC029 : SkillBase
    {
        //スキル情報初期化 
        public override void setInfo()
        {
            //スキルＩＤ　id
            id = "SC029";

            //スキルタイプ  type
            type = SkillType.Active0;

            //演出モード　mode
            mode = SkillMode.Enhance;

            //スキル名  name
            name = "バリアー付与";

            //スキル威力  power
            power = 0;

			//同時使用ランク　hierarchy
			hierarchy = Hierarchy;

			//発動タイミング  timing
			timing = SkillTiming.ラウンド継続;

            //スキルコメント comment
            comment = "味方に被ダメージ一定量無効化のバリアを張る。【999999/1～99】バリアーの効果量は、「スキル性能値×（100＋発動者のLV）÷100」";

            //残り回数  count
            count = MAXCOUNT;

			//value1  計算用の変数
            dominion = -1;
			
			//value2  計算用の変数
            index = -1;
        }
		
		//カウント回数のセット用
		public override void SetCountProc() {}
		
        public override List<string> execCalac() {
            List<string> out_str = new List<string>();
            if( execActive && count > 0 ) {
            }
            return out_str;

        }

        /// <summary>
        /// Del always hands back a new empty list, however many units were reset. If CheckTarget
        /// returns no units, the loop is skipped and nothing is reset.
        /// </summary>
        public override List<string> Del() {
			List<UnitData> def = CheckTarget();
			for( int i=0; i<def.Count; i++) {
				def[i].DIVISION.hp.InitBarrier();
			}
			return new List<string>();
        }
    }
}
