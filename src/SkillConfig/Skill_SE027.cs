/*
 * Defines status skill SE027, with Last2 type, Abnormal mode, ラウンド継続 timing and a fixed count of
 * 10. When it is active with count above zero, execCalac turns power into a per-1000 share of
 * maximum HP, caps it at value, floors it at 0 and adds the result to CalcSE027[0]. For party
 * targets it charges the first unit of every division that GetBattleMember returns. For unit
 * targets from CheckTo it uses the unit's own division HP and charges that unit.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


//能動的スキル〜敵対的（NEG）
namespace SkillConfig
{
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE027 : SkillBase
    {
        #region 設定情報

        /// <summary>
        /// 初期化項目
        /// </summary>
        public Skill_SE027()
        {
        }


        //基本情報を設定する。
        public override void setInfo()
        {
            base.id = "SE027";          //スキルID
            base.type = SkillType.Last2;        //スキルタイプ
            base.mode = SkillMode.Abnormal;      //スキル区分
            base.name = "継続被害";          //スキル名
            base.power = 0;       //性能
            base.hierarchy = Hierarchy;   //階層
			base.timing = SkillTiming.ラウンド継続;	//発動タイミング
			base.comment = "特殊な区分のスリップダメージ。能動的な抵抗も解除もできない。性能値が最大ＨＰに対する比率。1000＝100％。精度がダメージ上限【0～999999/0～999999】比率ではなくて実質的に固定ダメージ100とかにしたい場合は、性能999999の精度100に設定";	//説明文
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
					for (int i = 0; i < toParty.Count; i++)
					{
						//対象の陣営
						List<DataSet.DivisionData> divs = funcDS.battleCalcF.GetBattleMember(toParty[i]);
						for (int j = 0; j < divs.Count; j++)
						{
							// Multiplying in long keeps hp.max * power from overflowing int.
							// Example: max HP 5000 and power 200 give 1000, and with value 800 the
							// amount added is 800.
							long lval = ((long)divs[j].hp.max * power) / 1000;
							int val = (int)(lval > value ? value : (lval < 0 ? 0 : lval));
							// Only units[0] of each division receives the amount, so a division
							// with no units would throw here.
							divs[j].units[0].work.CalcSE027[0] += val;
						}
					}
				}
				else
				{
					List<DataSet.UnitData> tos = base.CheckTo();
				if(tos!=null &&tos.Count>0)
				{
					for(int i=0; i<tos.Count; i++)
					{
						long lval = ((long)tos[i].DIVISION.hp.max * power) / 1000;
						int val = (int)(lval > value ? value : (lval < 0 ? 0 : lval));
							tos[i].work.CalcSE027[0] += val;
					}
				}
				}
				
                #endregion
            }
            // Always empty.
            return retcomment;
		}
    }
}
