/*
 * Defines status skill SE026, whose setInfo sets Last2 type, Abnormal mode, ラウンド継続 timing and a
 * count of 10. SetCountProc puts the count back to that constant regardless of power and value.
 * While execActive is true and count is above zero, execCalac accumulates {power, value} into
 * every target's CalcSE026 slot via SetList2Val in 加算 mode. It reads targets from toParty first
 * and from CheckTo otherwise.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


//能動的スキル〜敵対的（NEG）
namespace SkillConfig
{
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE026 : SkillBase
    {
        #region 設定情報

        /// <summary>
        /// 初期化項目
        /// </summary>
        public Skill_SE026()
        {
        }


        //基本情報を設定する。
        public override void setInfo()
        {
            base.id = "SE026";          //スキルID
            base.type = SkillType.Last2;        //スキルタイプ
            base.mode = SkillMode.Abnormal;      //スキル区分
            base.name = "術式脆弱";          //スキル名
            base.power = 0;       //性能
            base.hierarchy = Hierarchy;   //階層
			base.timing = SkillTiming.ラウンド継続;	//発動タイミング
			base.comment = "術式被ダメージをスキル性能％増加。（最終乗算枠）【1～1000/0～999】（※500は50％に相当）";	//説明文
            base.count = 10;        //適用ターン数
            base.dominion = -1;     //解除属性
            base.index = -1;          //解除順序対象（未使用）
        }

        #endregion

        /// <summary>
        /// カウント計算時の処理【バトルに正しく介入させたい場合はここに記載】
        /// </summary>
        public override void SetCountProc()
        {
            // The fixed 10 means power and value never change the duration.
            SetCount(10);	//効果発動回数
        }


		/// <summary>
		/// 計算処理をセッティングする。
		/// 行動決定前に何が行なわれるか。計算が成されるか。
		/// </summary>
		/// <returns></returns>
		public override List<string> execCalac()
		{
			List<string> retcomment = new List<string>();
			if(execActive &&(base.count > 0))
			{
				#region 対象がいる場合

				if(toParty!=null && toParty.Count>0)
				{
					for(int i=0; i<toParty.Count; i++)
					{
						// power is written without any range check here.
						DataSetDef.SetList2Val(toParty[i].work.CalcSE026,2, 0, DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				}
				else
				{
					List<DataSet.UnitData> tos = base.CheckTo();
				if(tos!=null &&tos.Count>0)
				{
					for(int i=0; i<tos.Count; i++)
                    {
						DataSetDef.SetList2Val(tos[i].work.CalcSE026,2, 0, DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				}
				}
				
                #endregion
            }
            // The list carries no messages.
            return retcomment;
		}
    }
}
