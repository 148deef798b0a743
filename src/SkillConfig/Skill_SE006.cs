/*
 * Defines the 魅了 status skill with the same structure as 麻痺, except that execCalac writes into
 * CalcSE006. The method acts only when execActive is true and count exceeds zero. It sends power
 * and value in 加算 mode to every party unit when toParty has entries, and otherwise to every unit
 * CheckTo returns.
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
    /// スキルSE006（魅了）
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE006 : SkillBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Skill_SE006()
        {
        }

        /// <summary>
        /// スキル情報の設定
        /// </summary>
        public override void setInfo()
        {
            // コメント編集
            id = "SE006";
            type = SkillBase.SkillType.Last2;
            mode = SkillBase.SkillMode.Abnormal;
            name = "魅了";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.ラウンド継続;
            // The separate 20% roll and the resist penalty in this text are not computed in this
            // class.
            comment = "20％の確率で行動不能（麻痺とは別判定）、レジスト判定にペナルティを受ける。" +
                    "レジスト判定のマイナスは100相当（10％）【－/0～999】";

            // Starts at 10, the same value SetCountProc passes to SetCount.
            count = 10;
            dominion = -1;
            index = -1;
        }
        public override void SetCountProc()
        {
            SetCount(10);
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

            //フラグが立ってて、カウントが1以上
            if (execActive && count > 0)
            {
                // 仲間のワーク情報格納
                if (toParty != null && toParty.Count > 0)
                {
                    // For an empty but non-null toParty this loop is skipped entirely, because the
                    // else branch runs instead.
                    for (int nCt = 0; nCt < toParty.Count; nCt++)
                    {
                        // スキル計算結果 -- 魅了（行動不能、レジスト判定値）
                        DataSetDef.SetList2Val(toParty[nCt].work.CalcSE006, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                    }
                }
                // 敵のワーク情報格納
                else
                {
                    // 効果の掛かるユニット
                    List<UnitData> checkToList = CheckTo();
                    // If CheckTo finds no units, execCalac ends with no writes.
                    if (checkToList != null && checkToList.Count > 0)
                    {
                        // 敵のワーク情報格納
                        for (int nCt = 0; nCt < checkToList.Count; nCt++)
                        {
                            // スキル計算結果 -- 魅了（行動不能、レジスト判定値）
                            DataSetDef.SetList2Val(checkToList[nCt].work.CalcSE006, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                        }
                    }
                }
            }

            // The empty list is the only return value.
            return effectComment;
        }
    }
}
