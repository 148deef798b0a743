/*
 * Defines skill SF001, a First-type, Skill-mode entry with 計算 timing whose count is pinned to 1.
 * When active, execCalac writes {power, value} via SetList2Val in 加算 mode into the CalcSF001 slot
 * of the acting unit found through CheckFrom. It then sets count back to 1, so the next call still
 * runs.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


namespace SkillConfig
{
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SF001 : SkillBase
    {
        #region 設定情報

        /// <summary>
        /// 初期化項目
        /// </summary>
        public Skill_SF001()
        {
        }


		//基本情報を設定する。
		public override void setInfo()
		{
			base.id = "SF001";          //スキルID
			base.type = SkillType.First;        //スキルタイプ
			base.mode = SkillMode.Skill;      //スキル区分
			base.name = "固定";          //スキル名
			base.power = 0;       //性能
            base.hierarchy = Hierarchy;   //階層
			base.timing = SkillTiming.計算;	//発動タイミング
			base.comment = "固定のスキル性能値を計算の結果として適用する【－/－】";	//説明文
			base.count = 1;        //適用ターン数
			base.dominion = -1;     //解除属性
			base.index = -1;          //解除順序対象（未使用）
		}

        #endregion

        /// <summary>
        /// カウント計算時の処理【バトルに正しく介入させたい場合はここに記載】
        /// </summary>
        public override void SetCountProc()
        {
			// Assigns directly instead of calling SetCount, so the count is 1 whatever power or
			// value holds.
			base.count = 1;	//効果発動回数
		}


        /// <summary>
        /// 計算処理をセッティングする。
		/// 本当の意味での計算値。
        /// </summary>
        /// <returns></returns>
		public override List<string> execCalac()
		{
			List<string> retcomment = new List<string>();
			if(execActive &&(base.count > 0))
			{
				#region 対象がいる場合
				DataSet.UnitData fromMem=base.CheckFrom();

				// A null source skips the write, but count is still reset below.
				if(fromMem!=null)
				{
					DataSetDef.SetList2Val(fromMem.work.CalcSF001,2, 0, DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power,value});
				}
				
                #endregion
				base.count = 1;
			}
            return retcomment;
		}
    }
}
