/*
 * Defines passive skills AG001, AG002 and AG003. Each adds its power and value into one
 * accumulator on the first target's work data (CalcAG001, CalcAG002 or CalcAG003) through
 * DataSetDef.SetList2Val in 加算 mode. They follow the same setInfo-then-execCalac contract as the
 * AD classes, but use mode Skill and timing 開幕 instead of Status and 計算. execCalac's guard depends
 * on the count that setInfo assigns.
 */
namespace SkillConfig
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using DataSet;

    /// <summary>
    /// AG001 writes work.CalcAG001. Its display text says 1000 equals +100%, which is 10 units per
    /// percent (500 gives +50%). This method only adds the raw numbers and does no scaling itself.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AG001[武勲＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  EXP量増減
	**********************************************************************/
	public class Skill_AG001 : SkillBase
	{

		public Skill_AG001() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AG001";
			type = SkillType.Passive0;
			mode = SkillMode.Skill;
			name = "武勲＠";
			// Unlike the AD classes there is no note on power here, but it is likewise zeroed and
			// still passed to SetList2Val by execCalac.
			power = 0;
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.開幕;
			
			// スキル表記
			comment = "入手ＥＸＰ量アップ【0～1000/－】※1000で+100％相当";

			// 実行回数
			count = MAXCOUNT;

			dominion = -1;
			index = -1;
		}
		
		// 実行回数セット時の処理
		public override void SetCountProc()
		{
		}

        public override List<string> execCalac()
        {
            List<string> log = new List<string>();
            if (execActive && (count > 0))
            {
                List<UnitData> targetList = CheckTarget( );
                // Only the first unit from CheckTarget gains the bonus. With no targets, nothing
                // changes and the empty log is returned.
                if (targetList.Count > 0)
                {
                    // EXP獲得量アップ
                    DataSetDef.SetList2Val(targetList[0].work.CalcAG001, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AG002 applies AG001's flow to work.CalcAG002, with the same 0–1000 scale text.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AG002[調和＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  エーテル量増減
	**********************************************************************/
	public class Skill_AG002 : SkillBase
	{

		public Skill_AG002() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AG002";
			type = SkillType.Passive0;
			mode = SkillMode.Skill;
			name = "調和＠";
			power = 0;
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.開幕;
			
			// スキル表記
			comment = "入手エーテル量アップ【0～1000/－】※1000で+100％相当";

			// 実行回数
			count = MAXCOUNT;

			dominion = -1;
			index = -1;
		}
		
		// 実行回数セット時の処理
		public override void SetCountProc()
		{
		}

        public override List<string> execCalac()
        {
            List<string> log = new List<string>();
            if (execActive && (count > 0))
            {
                List<UnitData> targetList = CheckTarget( );
                if (targetList.Count > 0)
                {
                    // エーテル獲得量アップ
                    DataSetDef.SetList2Val(targetList[0].work.CalcAG002, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AG003 adds into work.CalcAG003, with the same guard, single-target update and empty return
    /// log as AG001 and AG002.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AG003[幸運＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  レア獲得率増減
	**********************************************************************/
	public class Skill_AG003 : SkillBase
	{

		public Skill_AG003() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AG003";
			type = SkillType.Passive0;
			mode = SkillMode.Skill;
			name = "幸運＠";
			power = 0;
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.開幕;
			
			// スキル表記
			comment = "レア獲得率アップ【0～1000/－】※1000で+100％相当";

			// 実行回数
			count = MAXCOUNT;

			dominion = -1;
			index = -1;
		}
		
		// 実行回数セット時の処理
		public override void SetCountProc()
		{
		}

        public override List<string> execCalac()
        {
            List<string> log = new List<string>();
            if (execActive && (count > 0))
            {
                List<UnitData> targetList = CheckTarget( );
                if (targetList.Count > 0)
                {
                    // レア獲得率増減
                    DataSetDef.SetList2Val(targetList[0].work.CalcAG003, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            // No path in this method ever adds to the returned log.
            return log;
        }

	}
	

}
