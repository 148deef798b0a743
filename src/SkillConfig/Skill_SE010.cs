/*
 * Defines the 告死 skill, which differs from most of the other skills here in two ways. SetCountProc
 * passes power to SetCount instead of a fixed 10, and execCalac checks only execActive, not count.
 * Its writes go to CalcSC023 rather than a CalcSE010 list, using the same party-first,
 * then-CheckTo choice of targets.
 */
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using DataTableData;
using FIGHT;
using CacheWork;
using Study;

namespace SkillConfig
{
    /// <summary>
    /// スキルSE010（告死）
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE010 : SkillBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Skill_SE010()
        {
        }

        /// <summary>
        /// スキル情報の設定
        /// </summary>
        public override void setInfo()
        {
            // コメント編集
            id = "SE010";
            type = SkillBase.SkillType.Last2;
            mode = SkillBase.SkillMode.Abnormal;
            name = "告死";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.ラウンド継続;
            // The text says the turn count comes from the performance value, which matches
            // SetCountProc's use of power.
            comment = "抵抗に失敗した場合、性能値ターンの告死を付与。" +
                "ターンエンド時にカウントが進み０になると死亡【1～10/0～999】";

            // Starts at MAXCOUNT; the power-based count comes only from SetCountProc.
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void SetCountProc()
        {
            // With power at 3, SetCount receives 3; with power left at 0 from setInfo, it receives
            // 0.
            SetCount(power);
        }

        /// <summary>
        /// スキル効果の計算
        /// </summary>
        /// <returns></returns>
        public override List<string> execCalac()
        {
            // スキル効果文の作成
            List<string> effectComment = new List<string>();
            ///スキル効果文の作成-----

            //フラグが立ってる
            if (execActive)
            {
                // 仲間のワーク情報格納
                if (toParty != null && toParty.Count > 0)
                {
                    // Because count is not checked, this loop runs even when count is 0 or below,
                    // as long as execActive is set.
                    for (int nCt = 0; nCt < toParty.Count; nCt++)
                    {
                        // スキル計算結果 -- 告死（条件付き死亡）
                        DataSetDef.SetList2Val(toParty[nCt].work.CalcSC023, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                    }
                }
                // 敵のワーク情報格納
                else
                {
                    // 効果の掛かるユニット
                    List<UnitData> checkToList = CheckTo();
                    // No CheckTo targets means no CalcSC023 writes.
                    if (checkToList != null && checkToList.Count > 0)
                    {
                        // 敵のワーク情報格納
                        for (int nCt = 0; nCt < checkToList.Count; nCt++)
                        {
                            // スキル計算結果 -- 告死（条件付き死亡）
                            DataSetDef.SetList2Val(checkToList[nCt].work.CalcSC023, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                        }
                    }
                }
            }

            // Returns the untouched empty list.
            return effectComment;
        }
    }
}
