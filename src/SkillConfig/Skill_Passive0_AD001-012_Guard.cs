/*
 * Defines passive skills AD003 through AD012. When one is executed, it adds its power and value
 * into one resistance accumulator on the first unit that CheckTarget returns. Each class follows
 * the same two-step contract with SkillBase. First, setInfo fills the shared metadata: id, type
 * Passive0, mode Status, timing 計算, a display comment, count = MAXCOUNT, and dominion and index
 * -1. Then execCalac reads execActive, count, power and value and calls DataSetDef.SetList2Val in
 * 加算 mode on the class's own CalcADxxx work field. The classes share no state with each other;
 * they differ only in the field they write, the display text and one debug log.
 */
namespace SkillConfig
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using DataSet;

    /// <summary>
    /// AD003 writes into work.CalcAD003. It is the only class in this group that also logs
    /// CalcAD003[0] after the update.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD003[毒気耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [毒気]
	**********************************************************************/
	public class Skill_AD003 : SkillBase
	{

		public Skill_AD003() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD003";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "毒気耐性＠";
			// power is zeroed here, yet execCalac still passes power to SetList2Val alongside
			// value. Unless power is changed after setInfo, only value varies between calls.
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "毒気の状態異常に対して、耐性を持つ【0～9999/－】";

			// 実行回数
			count = MAXCOUNT;

			// Both are reset to -1 on every setInfo call, and execCalac in this class reads
			// neither.
			dominion = -1;
			index = -1;
		}
		
		// 実行回数セット時の処理
		public override void SetCountProc()
		{
		}

        /// <summary>
        /// Every path returns an empty log list, so callers get no text from this skill. The effect
        /// lives entirely in the target's work data.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> log = new List<string>();
            // Both conditions must hold. setInfo sets count to MAXCOUNT and SetCountProc is empty,
            // so nothing in this class lowers count; the guard reads whatever count holds when
            // execCalac runs.
            if (execActive && (count > 0))
            {
                // CheckTarget may return several units, but only index 0 is updated. An empty list
                // skips the update, as the next check ensures.
                List<UnitData> targetList = CheckTarget( );
                // The guarded call adds power and value into CalcAD003 through SetList2Val, with
                // the fixed arguments 2 and 0 and the 加算 mode.
                if (targetList.Count > 0)
                {
                    // 毒気状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD003, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                    // Indexes CalcAD003[0], so this line relies on the list holding at least one
                    // element after SetList2Val.
                    Debug.Log("Skill_AD003    " + targetList[0].unique + "    CalcAD003[0] = " + targetList[0].work.CalcAD003[0] );

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD004 applies AD003's pattern to work.CalcAD004, without the debug log. Its display comment
    /// carries the same 0–9999 range text, which the code never checks power or value against.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD004[封印耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [封印]
	**********************************************************************/
	public class Skill_AD004 : SkillBase
	{

		public Skill_AD004() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD004";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "封印耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "封印の状態異常に対して、耐性を持つ【0～9999/－】";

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
                // Only targetList[0] receives the CalcAD004 update; any other returned targets are
                // left untouched.
                List<UnitData> targetList = CheckTarget( );
                if (targetList.Count > 0)
                {
                    // 封印状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD004, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD005 accumulates into work.CalcAD005. Its header names two ailments, but the code writes a
    /// single field, so both share one resistance value.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD005[混乱耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [混乱・魅了]
	**********************************************************************/
	public class Skill_AD005 : SkillBase
	{

		public Skill_AD005() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD005";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "混乱耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "混乱・魅了の状態異常に対して、耐性を持つ【0～9999/－】";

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
                // When CheckTarget returns nothing, CalcAD005 is left unchanged and the method
                // still returns the empty log.
                if (targetList.Count > 0)
                {
                    // 混乱・魅了状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD005, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD006 follows the same pattern into work.CalcAD006. Like AD005, it covers the two ailments
    /// in its header through one field.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD006[暗闇耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [暗闇・睡眠]
	**********************************************************************/
	public class Skill_AD006 : SkillBase
	{

		public Skill_AD006() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD006";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "暗闇耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "暗闇・睡眠の状態異常に対して、耐性を持つ【0～9999/－】";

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
            // If execActive is false or count is zero or negative, no target lookup happens at
            // all, so CheckTarget is not called for an inactive skill.
            if (execActive && (count > 0))
            {
                List<UnitData> targetList = CheckTarget( );
                if (targetList.Count > 0)
                {
                    // 暗闇・睡眠状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD006, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD007 writes work.CalcAD007 and is otherwise the same as AD004.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD007[呪怨耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [呪怨]
	**********************************************************************/
	public class Skill_AD007 : SkillBase
	{

		public Skill_AD007() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD007";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "呪怨耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "呪怨の状態異常に対して、耐性を持つ【0～9999/－】";

			// 実行回数
			count = MAXCOUNT;

			dominion = -1;
			index = -1;
		}
		
		// 実行回数セット時の処理
		public override void SetCountProc()
		{
		}

        /// <summary>
        /// Same flow as the other classes here: check the guard, look up targets, add power and
        /// value to the first target's CalcAD007, and return an empty log.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> log = new List<string>();
            if (execActive && (count > 0))
            {
                List<UnitData> targetList = CheckTarget( );
                if (targetList.Count > 0)
                {
                    // 呪怨状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD007, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD008 accumulates into work.CalcAD008, again using one field for both ailments named in its
    /// header.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD008[即死耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [即死・告死]
	**********************************************************************/
	public class Skill_AD008 : SkillBase
	{

		public Skill_AD008() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD008";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "即死耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "即死・告死の状態異常に対して、耐性を持つ【0～9999/－】";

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
                // CheckTarget runs once per execution and its result is not kept between runs, so
                // each run updates whichever unit comes first at that moment.
                List<UnitData> targetList = CheckTarget( );
                if (targetList.Count > 0)
                {
                    // 即死・告死状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD008, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD009 writes work.CalcAD009. Its header describes a whole category of weakening effects, but
    /// in this code it is one more accumulator field like the others.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD009[弱化耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [ステータス弱体系全般]
	**********************************************************************/
	public class Skill_AD009 : SkillBase
	{

		public Skill_AD009() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD009";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "弱化耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "ステータス弱体系の状態異常に対して、耐性を持つ【0～9999/－】";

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
                    // ステータス弱体系状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD009, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD010 writes work.CalcAD010 with the same guard, single-target update and empty return log.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD010[変質耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [属性変質カテゴリ]
	**********************************************************************/
	public class Skill_AD010 : SkillBase
	{

		public Skill_AD010() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD010";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "変質耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "属性変質カテゴリの状態異常に対して、耐性を持つ【0～9999/－】";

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
                    // 変質系状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD010, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD011 writes work.CalcAD011 with the same guard, single-target update and empty return log.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD011[特殊耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [特殊]
	**********************************************************************/
	public class Skill_AD011 : SkillBase
	{

		public Skill_AD011() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD011";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "特殊耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "特殊なカテゴリの状態異常に対して、耐性を持つ【0～9999/－】";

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
                    // 特殊系状態異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD011, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);

                }
            }
        
            return log;
        }

	}
	
    /// <summary>
    /// AD012 writes its own field, CalcAD012, rather than each of CalcAD003–CalcAD011. Its display
    /// range reads 0–500 instead of 0–9999, though nothing here limits power or value to either
    /// range.
    /// </summary>
    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  AD012[全異常耐性＠]  パッシブスキル（スキル効果）
	************************************************************************
	対象:  状態異常耐性  [全異常]
	**********************************************************************/
	public class Skill_AD012 : SkillBase
	{

		public Skill_AD012() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "AD012";
			type = SkillType.Passive0;
			mode = SkillMode.Status;
			name = "全異常耐性＠";
			power = 0;	// 特に意味はない
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "状態異常全般に対して、耐性を持つ【0～500/－】";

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
                    // 全異常に対する耐性
                    DataSetDef.SetList2Val(targetList[0].work.CalcAD012, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                }
            }
        
            // Returns the empty log whether or not a target was updated.
            return log;
        }

	}
	

}
