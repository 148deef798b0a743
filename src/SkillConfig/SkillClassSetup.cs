/*
 * Defines a set of serializable SkillBase subclasses, each tagged with SkillClassSetup, that
 * describe passive skills and apply their effect to the first unit that CheckTarget returns. In
 * each class, setInfo fills the identifying and tuning fields: id, type, mode, name, power,
 * hierarchy, timing, the text comment, count, dominion and index. execCalac then runs the same
 * guarded sequence in every class. It stops when execActive is false or count is not above zero,
 * asks CheckTarget for targets, and stops on an empty list. Otherwise it writes only to
 * Targets[0].work: the stat-change skills add power into a statusCoeffAC or statusCoeffAC2 field,
 * and the others pass power and value to DataSetDef.SetList2Val with a per-skill Calc array. Every
 * execCalac returns a new list that no code here adds to.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig
{
    #region 継続被害【炎・毒】

    /// <summary>
    /// 継続被害Ａ＠    継続被害＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
	public class Skill_AC050 : SkillBase 
	{
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC050() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
		{ 
			// Each class in this file assigns its own id literal in setInfo, so a class copied
			// without changing this value leaves two skill classes reporting the same id.
			id                  = "AC050"; 
	 		// Every skill here is typed SkillType.Passive0, so they differ from one another by
	 		// mode, timing and the work field they write, not by type.
	 		type                = SkillType.Passive0; 
			// SkillMode.Skill is also used by the AC037 to AC049 entries, while the stat-change
			// and resistance entries use SkillMode.Status.
			mode				= SkillMode.Skill;
	 		name                = "継続被害＠"; 
            // power starts at 0 here. execCalac reads power at the moment it runs and puts it
            // first in the two-element array sent to SetList2Val, followed by value, so a power
            // still at 0 sends 0 in the first slot.
            power               = 0; 
			hierarchy			= Hierarchy; 
            // This is the only skill in this file with ラウンド継続 timing; the stat-change and
            // resistance skills use 計算, and the AC037 to AC049 skills use 開幕.
            timing              = SkillTiming.ラウンド継続; 
			// The bracketed ranges in this text are not compared against anything in execCalac,
			// which forwards power and value exactly as they are.
			comment             = "特殊な区分のスリップダメージ。解除できない。【0～1000/0～999999】"; 
			// execCalac does nothing once count is zero or below, so this starting value decides
			// whether the effect can run at all; the empty SetCountProc in this class never
			// changes count.
			count               = MAXCOUNT; 
			dominion            = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
			// index is set to -1 in every class of this file and is not read by any code shown
			// here.
			index				= -1;
        } 
    
        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

		/// <summary>
		/// 戦闘計算 
		/// </summary>
		public override List<string> execCalac() 
		{ 
			// The list is created before any check, so the early exits and the full path all
			// return a non-null list. No code in this method adds to it, so the caller always
			// receives an empty list.
			List<string> ret    = new List<string>(); 

			// The do/while(false) block runs exactly once. Each break leaves it early and falls
			// through to the single return below, which avoids nested ifs and repeated return
			// statements.
			do {
                // Either condition skips the effect: a disabled skill, or a count of 0 or below. A
                // count of -1 is therefore treated the same as 0.
                if (execActive==false || count<=0)
                {
                    break;
                }

                // This log fires on every call that passes the guard, before any target is known,
                // so it also appears when the target list later turns out to be empty.
                UnityEngine.Debug.Log("Skill_AC050.execCalac()");


                // CheckTarget decides who is affected. Only the element at index 0 of its result
                // is used below, so a second or later target is never touched by this skill.
                List<UnitData> Targets = CheckTarget();
                // Testing for an empty list before reading Targets[0] keeps the indexing below
                // from throwing ArgumentOutOfRangeException.
                if (Targets.Count == 0)
                {
                    break;
                }
                // After logging the chosen target's unique, SetList2Val receives that target's
                // CalcAC050 array, the literals 2 and 0, the 代入 mode and the array {power, value}
                // with power first. Swapping the two array entries would swap what the target's
                // array receives.
                UnityEngine.Debug.Log(Targets[0].unique);
                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC050, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

			} while (false); 

			// Whichever break was taken, control reaches this line with the same empty list.
			return ret;  
		} 

	} 

    #endregion
    #region ステータス変動（上昇／減少）

    /// <summary>
    /// ＨＰ上昇＠      ＨＰ上昇＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
	public class Skill_AC051 : SkillBase 
	{
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC051() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
		{ 
			// AC051 to AC056 each raise one stat. AC057 to AC062 cover the same six stats for
			// decreases but write into statusCoeffAC2 instead of statusCoeffAC.
			id                  = "AC051"; 
	 		type                = SkillType.Passive0; 
			// SkillMode.Status marks the stat-change group. Unlike AC050, these skills write
			// directly into a work field instead of calling DataSetDef.SetList2Val.
			mode				= SkillMode.Status;
	 		name                = "ＨＰ上昇＠"; 
            power               = 0; 
			hierarchy			= Hierarchy; 
            // 計算 timing is shared by every stat-change and resistance skill in this file.
            timing              = SkillTiming.計算; 
			// The 100% cap named in this text is not applied in execCalac, which adds power as it
			// stands; a power of 150 would add 150.
			comment             = "ＨＰの最大値がスキル％上昇する（最大100％）"; 
			// As in every class here, the guard in execCalac needs count above zero, and this
			// class's empty SetCountProc never lowers it.
			count               = MAXCOUNT; 
			dominion            = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
			index				= -1;
        } 
    
        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

		/// <summary>
		/// 戦闘計算 
		/// </summary>
		public override List<string> execCalac() 
		{ 
			// This list is returned empty on every path; the skill's effect is the change to the
			// target's work data, not anything in the list.
			List<string> ret    = new List<string>(); 

			do { 
                // A disabled skill, or a count at or below zero, leaves statusCoeffAC.hp
                // unchanged.
                if (execActive==false || count<=0)
                {
                    break;
                }

                // Only Targets[0] receives the bonus, even when CheckTarget returns several units.
                List<UnitData> Targets = CheckTarget();
                // Past this check, power is added to Targets[0].work.statusCoeffAC.hp with +=, so
                // the value accumulates: two calls with power 25 on the same work raise hp by 50
                // rather than setting it to 25.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC.hp += power;

			} while (false); 

			// The caller gets the same empty list whether or not hp changed, so the return value
			// does not show which path was taken.
			return ret;  
		} 

	} 

    /// <summary>
    /// ＭＰ上昇＠      ＭＰ上昇＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC052 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC052() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC051, but the bonus goes to statusCoeffAC.mp.
            id = "AC052";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "ＭＰ上昇＠";
            // With power at the 0 given here, the += in execCalac leaves mp unchanged; with power
            // 30, mp rises by 30.
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // As with AC051, the cap in this text is not checked when power is added.
            comment = "ＭＰの最大値がスキル％上昇する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // An inactive skill, or one whose count is 0 or below, leaves statusCoeffAC.mp as
                // it was.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first unit returned by CheckTarget has its mp coefficient changed.
                List<UnitData> Targets = CheckTarget();
                // When a target exists, power is added to statusCoeffAC.mp. A second call adds it
                // again, so power 10 applied twice gives 20.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC.mp += power;

            } while (false);

            // The returned list is empty on every path, as in the other classes.
            return ret;
        }

    }

    /// <summary>
    /// 攻撃上昇＠      攻撃上昇＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC053 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC053() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC051, but power is added to statusCoeffAC.pow.
            id = "AC053";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "攻撃上昇＠";
            // power 0 here means a call with no later change to power adds nothing to pow.
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The text describes a raise of the final attack value with a 100% cap; execCalac
            // itself only adds power to the pow coefficient.
            comment = "攻撃の最終値がスキル％上昇する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard is checked before CheckTarget, so a disabled skill never asks for
                // targets.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first element of the returned list is used.
                List<UnitData> Targets = CheckTarget();
                // After this check, power is added to statusCoeffAC.pow; two calls with power 15
                // add 30.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC.pow += power;
                
            } while (false);

            // The list is returned empty on every path.
            return ret;
        }

    }

    /// <summary>
    /// 防御上昇＠      防御上昇＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC054 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC054() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC051, but power is added to statusCoeffAC.def.
            id = "AC054";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "防御上昇＠";
            // Because power starts at 0, the += below changes def only if power holds another
            // value by the time execCalac runs.
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The cap in this text is not checked by execCalac.
            comment = "防御の最終値がスキル％上昇する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // A skill that is switched off, or whose count has reached 0, exits here without
                // touching def.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Any target after the first is ignored.
                List<UnitData> Targets = CheckTarget();
                // Once a target exists, power is added to statusCoeffAC.def, accumulating across
                // calls: 20 then 20 again leaves it 40 higher.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC.def += power;

            } while (false);

            // The same empty list is returned on all paths.
            return ret;
        }

    }

    /// <summary>
    /// 技量上昇＠      技量上昇＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC055 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC055() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC051, but power is added to statusCoeffAC.tec.
            id = "AC055";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "技量上昇＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            comment = "技量の最終値がスキル％上昇する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard leaves tec unchanged when the skill is inactive or its count is 0 or
                // below.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // As elsewhere, only Targets[0] is written.
                List<UnitData> Targets = CheckTarget();
                // Past this check, power is added to statusCoeffAC.tec with +=; power 5 over three
                // calls adds 15.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC.tec += power;

            } while (false);

            // The list is empty on every return.
            return ret;
        }

    }

    /// <summary>
    /// 知力上昇＠      知力上昇
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC056 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC056() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC051, but power is added to statusCoeffAC.mnd.
            id = "AC056";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "知力上昇＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The 100% cap in this text is not checked when power is added.
            comment = "知力の最終値がスキル％上昇する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // An inactive or exhausted skill returns before CheckTarget is called.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target's mnd coefficient is changed.
                List<UnitData> Targets = CheckTarget();
                // After this check, power is added to statusCoeffAC.mnd; two calls with power 12
                // add 24.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC.mnd += power;

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    /// <summary>
    /// ＨＰ減少＠      ＨＰ減少＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC057 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC057() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // AC057 to AC062 write into statusCoeffAC2 instead of statusCoeffAC. The operation is
            // still +=, so power 20 adds 20 to statusCoeffAC2.hp; no subtraction happens in this
            // method.
            id = "AC057";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "ＨＰ減少＠";
            // With power left at 0, statusCoeffAC2.hp receives nothing from this skill.
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The text speaks of a decrease; in this class that decrease is recorded only by
            // adding power to the separate statusCoeffAC2 field.
            comment = "ＨＰの最大値がスキル％減少する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard keeps statusCoeffAC2.hp unchanged for a disabled skill or a count of 0
                // or below.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only Targets[0] is affected.
                List<UnitData> Targets = CheckTarget();
                // When a target exists, power is added to statusCoeffAC2.hp, accumulating across
                // calls just as the increase group does.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC2.hp += power;

            } while (false);

            // The list is returned empty on every path.
            return ret;
        }

    }

    /// <summary>
    /// ＭＰ減少＠      ＭＰ減少＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC058 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC058() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class mirrors AC052, but writes into statusCoeffAC2.mp.
            id = "AC058";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "ＭＰ減少＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The cap in this text is not applied by execCalac.
            comment = "ＭＰの最大値がスキル％減少する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // An inactive skill or a count at or below zero skips the write.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target returned is changed.
                List<UnitData> Targets = CheckTarget();
                // After this check, power is added to statusCoeffAC2.mp; power 10 applied twice
                // adds 20.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC2.mp += power;

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    /// <summary>
    /// 攻撃減少＠      攻撃減少＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC059 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC059() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class mirrors AC053, but writes into statusCoeffAC2.pow.
            id = "AC059";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "攻撃減少＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The text describes a decrease; the code adds power to statusCoeffAC2.pow with +=.
            comment = "攻撃の最終値がスキル％減少する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard runs before CheckTarget, so disabled skills never look up targets.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only Targets[0] is written.
                List<UnitData> Targets = CheckTarget();
                // Once a target exists, power is added to statusCoeffAC2.pow and accumulates: 15
                // twice gives 30.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC2.pow += power;

            } while (false);

            // The list is empty on every path.
            return ret;
        }

    }

    /// <summary>
    /// 防御減少＠      防御減少＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC060 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC060() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class mirrors AC054, but writes into statusCoeffAC2.def.
            id = "AC060";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "防御減少＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The cap in this text is not checked before power is added.
            comment = "防御の最終値がスキル％減少する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // A disabled skill or a count of 0 or below leaves statusCoeffAC2.def untouched.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Targets after the first are ignored.
                List<UnitData> Targets = CheckTarget();
                // After this check, power is added to statusCoeffAC2.def; each further call adds
                // the same amount again.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC2.def += power;

            } while (false);

            // The same empty list is returned on all paths.
            return ret;
        }

    }

    /// <summary>
    /// 技量減少＠      技量減少＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC061 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC061() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class mirrors AC055, but writes into statusCoeffAC2.tec.
            id = "AC061";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "技量減少＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The text's 100% cap is not checked when power is added.
            comment = "技量の最終値がスキル％減少する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The skill exits here without change when it is inactive or has no count left.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target's tec coefficient in statusCoeffAC2 is written.
                List<UnitData> Targets = CheckTarget();
                // Past this check, power is added to statusCoeffAC2.tec; power 5 applied three
                // times adds 15.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC2.tec += power;

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    /// <summary>
    /// 知力減少＠      知力減少＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC062 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC062() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class mirrors AC056, but writes into statusCoeffAC2.mnd.
            id = "AC062";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "知力減少＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The cap in this text is not checked by execCalac.
            comment = "知力の最終値がスキル％減少する（最大100％）";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard keeps statusCoeffAC2.mnd unchanged for an inactive or exhausted skill.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only Targets[0] receives the value.
                List<UnitData> Targets = CheckTarget();
                // After this check, power is added to statusCoeffAC2.mnd; power 12 applied twice
                // adds 24.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                Targets[0].work.statusCoeffAC2.mnd += power;

            } while (false);

            // The list is empty on every return.
            return ret;
        }

    }
    #endregion
    #region 属性耐性（味方）

    /// <summary>
    /// 燃焼耐性＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AD001 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AD001() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // AD001 and AD002 call SetList2Val with the 加算 mode on their own Calc arrays, whereas
            // the AC skills in this file that call SetList2Val all pass 代入.
            id = "AD001";
            type = SkillType.Passive0;
            // The resistance skills use SkillMode.Status and 計算 timing, like the stat-change
            // group, even though they reach their target through SetList2Val.
            mode = SkillMode.Status;
            name = "燃焼耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The bracketed range in this text is not compared against power or value in
            // execCalac.
            comment = "燃焼の状態異常に対して、耐性を持つ【0～9999/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            // This list is returned empty on all paths.
            List<string> ret = new List<string>();

            do
            {
                // A disabled skill, or a count of 0 or below, returns before either log line or
                // the write.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // This log fires before targets are checked, so it appears even when no target is
                // found.
                UnityEngine.Debug.Log("AD001  execCalac()");

                // Only Targets[0] is used below; other targets returned by CheckTarget get
                // nothing.
                List<UnitData> Targets = CheckTarget();
                // Once a target exists, SetList2Val receives CalcAD001, the literals 2 and 0, the
                // 加算 mode and {power, value} in that order.
                if (Targets.Count == 0)
                {
                    break;
                }

                // 自分にキャストした
                // ステータス（進行計算値）に加算する
                DataSetDef.SetList2Val(Targets[0].work.CalcAD001, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                                        new int[] { power, value });
                // Reading CalcAD001[0] and CalcAD001[1] here requires at least two entries, or
                // this log throws. It shows the values after SetList2Val has run, next to the
                // target's unique.
                UnityEngine.Debug.Log(Targets[0].unique + "    CalcAD001[0] = " + Targets[0].work.CalcAD001[0] + "    CalcAD001[1] = " + Targets[0].work.CalcAD001[1]);

            } while (false);

            // The caller receives an empty list whether or not the write happened.
            return ret;
        }

    }

    /// <summary>
    /// 麻痺耐性＠
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AD002 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AD002() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AD001 but targets CalcAD002, without the two log
            // lines.
            id = "AD002";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "麻痺耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            // The range in this text is not checked by execCalac.
            comment = "麻痺の状態異常に対して、耐性を持つ【0～9999/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // An inactive skill or a count at or below zero leaves CalcAD002 unchanged.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target's CalcAD002 is written.
                List<UnitData> Targets = CheckTarget();
                // After this check, SetList2Val is called with CalcAD002, the literals 2 and 0,
                // the 加算 mode and {power, value}.
                if (Targets.Count == 0)
                {
                    break;
                }

                // 自分にキャストした
                // ステータス（進行計算値）に加算する
                DataSetDef.SetList2Val(Targets[0].work.CalcAD002, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算,
                                                        new int[] { power, value });

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    #endregion

    #region 社恐＠スキル     体質

    /// <summary>
    /// 闇属攻勢＠  体質【消去不可能】     闇属性攻撃の与ダメージアップを消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC037 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC037() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // AC037 to AC049 all use SkillMode.Skill and 開幕 timing, and each passes its own
            // CalcAC0xx array to SetList2Val with the 代入 mode.
            id = "AC037";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "闇属攻勢＠";
            power = 0;
            hierarchy = Hierarchy;
            // 開幕 timing is shared by every class from AC037 to AC049.
            timing = SkillTiming.開幕;
            // The bracketed range in this text is not enforced by execCalac, which forwards power
            // and value unchanged.
            comment = "闇属性攻撃の与ダメージアップを消去不可能の体質枠として保有。【0～500/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // A disabled skill or a count of 0 or below leaves CalcAC037 unchanged.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only Targets[0] is passed on to SetList2Val.
                List<UnitData> Targets = CheckTarget();
                // When a target exists, CalcAC037 receives {power, value} through SetList2Val with
                // the literals 2 and 0 and the 代入 mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC037, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    /// <summary>
    /// 全属攻勢＠  体質     全属性攻撃の与ダメージアップ。（物理・術式・属性問わず）
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC038 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC038() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC038.
            id = "AC038";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "全属攻勢＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // Neither bracketed range in this text is checked against power or value here.
            comment = "全属性攻撃の与ダメージアップ。（物理・術式・属性問わず）【0～500/1～99】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard runs before CheckTarget, as in every class of this file.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Targets after the first are ignored.
                List<UnitData> Targets = CheckTarget();
                // Past this check, CalcAC038 gets {power, value} through SetList2Val with the 代入
                // mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC038, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    /// <summary>
    /// 物理耐性＠  体質【消去不可能】     物理攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC039 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC039() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC039.
            id = "AC039";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "物理耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is descriptive only as far as this class goes.
            comment = "物理攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // An inactive or exhausted skill exits without calling SetList2Val.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target returned is used.
                List<UnitData> Targets = CheckTarget();
                // When a target exists, CalcAC039 receives {power, value} with the 代入 mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC039, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The list is empty on every return.
            return ret;
        }

    }

    /// <summary>
    /// 術式耐性＠  体質【消去不可能】     術式攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC040 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC040() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC040.
            id = "AC040";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "術式耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not checked by execCalac.
            comment = "術式攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard leaves CalcAC040 as it was for a disabled skill or a count of 0 or
                // below.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only Targets[0] is written.
                List<UnitData> Targets = CheckTarget();
                // After this check, CalcAC040 gets {power, value} via SetList2Val with the
                // literals 2 and 0.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC040, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    /// <summary>
    /// 無属耐性＠  体質【消去不可能】     無属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC041 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC041() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC041.
            id = "AC041";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "無属耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not checked here.
            comment = "無属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The skill returns here without effect when it is inactive or has no count left.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target is affected.
                List<UnitData> Targets = CheckTarget();
                // Once a target exists, CalcAC041 receives {power, value} with the 代入 mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC041, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The list is empty on every path.
            return ret;
        }

    }

    /// <summary>
    /// 火属耐性＠  体質【消去不可能】     火属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC042 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC042() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC042.
            id = "AC042";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "火属耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not enforced by execCalac.
            comment = "火属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // A disabled skill or a count of 0 or below skips the write.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Targets after the first are ignored.
                List<UnitData> Targets = CheckTarget();
                // When a target exists, CalcAC042 receives {power, value} through SetList2Val with
                // the 代入 mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC042, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    /// <summary>
    /// 水属耐性＠  体質【消去不可能】     水属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC043 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC043() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC043.
            id = "AC043";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "水属耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not checked against power or value.
            comment = "水属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard keeps CalcAC043 unchanged for an inactive or exhausted skill.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only Targets[0] is used.
                List<UnitData> Targets = CheckTarget();
                // After this check, CalcAC043 gets {power, value} with the literals 2 and 0 and
                // the 代入 mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC043, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The list is empty on every return.
            return ret;
        }

    }

    #region Fix

    /// <summary>
    /// 風属耐性＠  体質【消去不可能】     風属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC044 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC044() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC044.
            id = "AC044";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "風属耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not enforced in execCalac.
            comment = "風属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // A disabled skill or a count at or below zero exits before CheckTarget.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target's CalcAC044 is written.
                List<UnitData> Targets = CheckTarget();
                // When a target exists, CalcAC044 receives {power, value} with the 代入 mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC044, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }
    #endregion       // #region Fix
    /// <summary>
    /// 土属耐性＠  体質【消去不可能】     土属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC045 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC045() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC045.
            id = "AC045";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "土属耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not checked here.
            comment = "土属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // An inactive skill, or one with count 0 or below, leaves CalcAC045 unchanged.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Targets after the first get nothing.
                List<UnitData> Targets = CheckTarget();
                // After this check, CalcAC045 gets {power, value} through SetList2Val with the 代入
                // mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC045, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The list is empty on every path.
            return ret;
        }

    }

    /// <summary>
    /// 光属耐性＠  体質【消去不可能】     光属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC046 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC046() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC046.
            id = "AC046";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "光属耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not enforced by execCalac.
            comment = "光属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard skips the write for a disabled skill or an exhausted count.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only Targets[0] is used.
                List<UnitData> Targets = CheckTarget();
                // When a target exists, CalcAC046 receives {power, value} with the literals 2 and
                // 0.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC046, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }

    /// <summary>
    /// 闇属耐性＠  体質【消去不可能】     闇属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC047 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC047() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC047.
            id = "AC047";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "闇属耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not checked against power or value.
            comment = "闇属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // An inactive or exhausted skill returns without touching CalcAC047.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target returned is affected.
                List<UnitData> Targets = CheckTarget();
                // Once a target exists, CalcAC047 receives {power, value} with the 代入 mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC047, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The list is empty on every return.
            return ret;
        }

    }

    /// <summary>
    /// 全属耐性＠  体質【消去不可能】     全属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。（物理・術式・属性問わず）
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC048 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC048() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC048.
            id = "AC048";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "全属耐性＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not enforced by execCalac.
            comment = "全属性攻撃の被ダメージ軽減を消去不可能の体質枠として保有。（物理・術式・属性問わず）【0～1000/－】";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // A disabled skill or a count of 0 or below exits here.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only Targets[0] is written.
                List<UnitData> Targets = CheckTarget();
                // After this check, CalcAC048 gets {power, value} through SetList2Val with the 代入
                // mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC048, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // The returned list is always empty.
            return ret;
        }

    }
    #endregion

    #region 天啓＠スキル     ＥｘＰ

    /// <summary>
    /// エーテル＠  常時   「エーテル」のバフ効果を戦闘開始時から保持。
    /// </summary> 
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_AC049 : SkillBase
    {
        /// <summary>
        /// 注意：初期化に必須
        /// </summary>
        public Skill_AC049() { }

        /// <summary>
        /// スキル情報のセット
        /// </summary>
        public override void setInfo()
        {
            // This class has the same shape as AC037, but writes CalcAC049.
            id = "AC049";
            type = SkillType.Passive0;
            mode = SkillMode.Skill;
            name = "エーテル＠";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            // The range in this text is not checked here; power and value are forwarded to
            // SetList2Val exactly as they are.
            comment = "「エーテル」のバフ効果を戦闘開始時から保持。【－/1～5】精度は初期からスタックされているエーテル値。エーテル値関連の効果は精度が個数を表すことが多いので、それに倣う。";
            count = MAXCOUNT;
            dominion = -1;   // 効果の適用範囲 -1 は敵味方に効果あり
            index = -1;
        }

        /// <summary>
        /// 呪い発動回数の設定
        /// </summary>
        public override void SetCountProc() { }

        /// <summary>
        /// 戦闘計算 
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();

            do
            {
                // The guard leaves CalcAC049 unchanged when the skill is inactive or its count is
                // 0 or below.
                if (execActive == false || count <= 0)
                {
                    break;
                }

                // Only the first target returned by CheckTarget is used.
                List<UnitData> Targets = CheckTarget();
                // When a target exists, CalcAC049 receives {power, value} with the literals 2 and
                // 0 and the 代入 mode.
                if (Targets.Count == 0)
                {
                    break;
                }

                // ステータス（進行計算値）に代入する
                DataSetDef.SetList2Val(Targets[0].work.CalcAC049, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入,
                                                        new int[] { power, value });

            } while (false);

            // As in every class of this file, the list returned here is empty.
            return ret;
        }

    }

    #endregion

}
