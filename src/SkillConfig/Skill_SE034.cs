/*
 * Defines status skill SE034 with Last2 type, Abnormal mode, ラウンド継続 timing and a count of MAXCOUNT
 * from setInfo. SetCountProc leaves the count unchanged. execCalac changes no unit and no count
 * whether or not the skill is active, and it returns an empty list either way.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


//能動的スキル〜敵対的（NEG）
namespace SkillConfig
{
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE034 : SkillBase
    {
        #region 設定情報

        /// <summary>
        /// 初期化項目
        /// </summary>
        public Skill_SE034()
        {
        }


        //基本情報を設定する。
        public override void setInfo()
        {
            base.id = "SE034";          //スキルID
            base.type = SkillType.Last2;        //スキルタイプ
            base.mode = SkillMode.Abnormal;      //スキル区分
            base.name = "遅発消去";          //スキル名
            base.power = 0;       //性能
            base.hierarchy = Hierarchy;   //階層
			base.timing = SkillTiming.ラウンド継続;	//発動タイミング
			base.comment = "攻撃ダメージ決定後のデバフ付与処理ステップにて、対象の消去可能なバフスキル効果をスキル性能個数だけ消す【0～30/－】対象が陣営の場合、陣営バフを消す";	//説明文
            // SetCountProc does not touch this, so MAXCOUNT stays unless other code changes it.
            base.count = MAXCOUNT;        //適用ターン数
            base.dominion = -1;     //解除属性
            base.index = -1;          //解除順序対象（未使用）
        }

        #endregion

        /// <summary>
        /// カウント計算時の処理【バトルに正しく介入させたい場合はここに記載】
        /// </summary>
        public override void SetCountProc()
        {
			//カウントは増えない
        }


		/// <summary>
		/// 計算処理をセッティングする。
		/// 行動決定前に何が行なわれるか。計算が成されるか。
		/// </summary>
		/// <returns></returns>
		public override List<string> execCalac()
		{ 
			List<string> retcomment = new List<string>();
			// The active branch holds no statements, so this check has no observable effect.
			if (execActive && (base.count > 0))
			{
			}
			return retcomment;
		}
	}
}
