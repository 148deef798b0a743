/*
 * Defines the 防御減少 skill using the same two-write pattern as the other stat-reduction skills: per
 * target, execCalac passes power and value into CalcSE015 and power into AddDef. toParty members
 * use statusDebuffParty; when toParty is null or empty, units from CheckTo use statusDebuff
 * instead. Nothing runs unless execActive is set and count exceeds zero.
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
    /// スキルSE015（防御減少）
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE015 : SkillBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Skill_SE015()
        {
        }

        /// <summary>
        /// スキル情報の設定
        /// </summary>
        public override void setInfo()
        {
            // コメント編集
            id = "SE015";
            type = SkillBase.SkillType.Last2;
            mode = SkillBase.SkillMode.Abnormal;
            name = "防御減少";
            // power, 0 after setInfo, feeds both CalcSE015 and AddDef.
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.計算;
            // The 40% maximum in this text is not checked here.
            comment = "防御の最終値がスキル性能％減少する（最大40％）【1～400/0～999】";

            // Begins at 10, the same figure SetCountProc uses.
            count = 10;
            dominion = -1;
            index = -1;
        }

        /// <summary>
        /// Sets the count back to 10.
        /// </summary>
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
                    // With four party units and power 15, AddDef(15) is called four times, once
                    // per unit.
                    for (int nCt = 0; nCt < toParty.Count; nCt++)
                    {
                        // スキル計算結果 -- 防御減少（物理防御減少）
                        DataSetDef.SetList2Val(toParty[nCt].work.CalcSE015, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                        // 防御力デバフ
                        toParty[nCt].work.statusDebuffParty.AddDef(power);
                    }
                }
                // 敵のワーク情報格納
                else
                {
                    // 効果の掛かるユニット
                    List<UnitData> checkToList = CheckTo();
                    // Reached only on the enemy path, after CheckTo.
                    if (checkToList != null && checkToList.Count > 0)
                    {
                        // 敵のワーク情報格納
                        for (int nCt = 0; nCt < checkToList.Count; nCt++)
                        {
                            // スキル計算結果 -- 防御減少（物理防御減少）
                            DataSetDef.SetList2Val(checkToList[nCt].work.CalcSE015, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                            // 防御力デバフ
                            checkToList[nCt].work.statusDebuff.AddDef(power);
                        }
                    }
                }
            }
            // Nothing is added to the returned list.
            return effectComment;
        }
    }
}
