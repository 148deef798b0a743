/*
 * Defines the 麻痺 status skill: setInfo loads fixed values into the inherited SkillBase fields, and
 * SetCountProc resets the count to 10. While execActive is set and count is above zero, execCalac
 * passes power and value, in 加算 mode, into each target's CalcSE002 list. A non-empty toParty takes
 * precedence, so CheckTo is consulted only when no party targets are given.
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
    /// スキルSE002（麻痺）
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE002 : SkillBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Skill_SE002()
        {
        }

        /// <summary>
        /// スキル情報の設定
        /// </summary>
        public override void setInfo()
        {
            // コメント編集
            id = "SE002";
            type = SkillBase.SkillType.Last2;
            mode = SkillBase.SkillMode.Abnormal;
            name = "麻痺";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.ラウンド継続;
            // Nothing in this class rolls the 20% chance or applies the hit penalty; execCalac
            // only forwards power and value.
            comment = "20％の確率で行動不能（魅了とは別判定）、物理攻撃の命中判定にペナルティを受ける。" +
                "命中判定のマイナスは100相当（10％）で暗闇とは別枠【－/0～999】";

            // Matches the 10 that SetCountProc passes to SetCount.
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
                    // With three party members, CalcSE002 receives three writes and CheckTo is
                    // never called.
                    for (int nCt = 0; nCt < toParty.Count; nCt++)
                    {
                        // スキル計算結果 -- 麻痺（攻撃系命中力、速度）
                        DataSetDef.SetList2Val(toParty[nCt].work.CalcSE002, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                    }
                }
                // 敵のワーク情報格納
                else
                {
                    // 効果の掛かるユニット
                    List<UnitData> checkToList = CheckTo();
                    // A null or empty CheckTo result leaves every unit untouched.
                    if (checkToList != null && checkToList.Count > 0)
                    {
                        // 敵のワーク情報格納
                        for (int nCt = 0; nCt < checkToList.Count; nCt++)
                        {
                            // スキル計算結果 -- 麻痺（攻撃系命中力、速度）
                            DataSetDef.SetList2Val(checkToList[nCt].work.CalcSE002, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                        }
                    }
                }
            }
            // effectComment never gets entries, so callers always receive an empty, non-null list.
            return effectComment;
        }
    }
}
