///<file name="Skill_AA004.cs">

using Common;
using DataSet;
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    //==============================================================
    /// <summary>
    /// スキルAA004:知力増減.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_AA004 : SkillBase
    {
        // Function.

        // Constructor.
        public Skill_AA004()
        {

        }

        /// <summary>
        /// Skill info setup.
        /// </summary>
        public override void setInfo()
        {
            // power starts at 0, so until it is set elsewhere the addition in execCalac leaves mnd
            // unchanged.
            id = "AA004";
            type = SkillType.Passive0;
            mode = SkillMode.Status;
            name = "知力増減";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            comment = "知力値を増減";
            // count starts at MAXCOUNT and the empty SetCountProc override never lowers it, so the
            // count > 0 check passes unless count is changed elsewhere.
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }

        /// <summary>
        /// スキル数の処理.
        /// </summary>
        public override void SetCountProc()
        {
        }

        /// <summary>
        /// スキル実行処理.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> result = new List<string>();
            if (execActive && count > 0)                                    // スキル発動と所持数が0より上なら.
            {
                List<UnitData> enems = CheckTarget();                       // ターゲット軍の取得.
                // Only the first unit CheckTarget returns is changed, and an empty list changes
                // nothing. Each call adds power again, so two calls with power 5 raise mnd by 10.
                if (enems.Count > 0)
                {
                    enems[0].work.statusCoeff.mnd += power;                 // 増減値を加算.
                }
            }
            // The list is always returned empty.
            return result;
        }
    }
}
