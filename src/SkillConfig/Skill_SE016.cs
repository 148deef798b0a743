/*
 * Defines the 技量減少 skill. Gated on execActive and a positive count, execCalac writes power and
 * value into CalcSE016 and then calls AddTec with power for each target. Targets are the toParty
 * units, using statusDebuffParty, or, when toParty is null or empty, the CheckTo units, using
 * statusDebuff.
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
    /// スキルSE016（技量減少）
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE016 : SkillBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Skill_SE016()
        {
        }

        /// <summary>
        /// スキル情報の設定
        /// </summary>
        public override void setInfo()
        {
            // コメント編集
            id = "SE016";
            type = SkillBase.SkillType.Last2;
            mode = SkillBase.SkillMode.Abnormal;
            name = "技量減少";
            // power is 0 until something sets it after setInfo, so both writes pass 0 by default.
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.計算;
            // The percentage and the 40% ceiling described here are not computed in this class.
            comment = "技量の最終値がスキル性能％減少する（最大40％）【1～400/0～999】";

            // Any count of 0 or less would block every write; 10 does not.
            count = 10;
            dominion = -1;
            index = -1;
        }

        /// <summary>
        /// Fixed reset to 10, not tied to power.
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
                    // Order per unit: CalcSE016 first, then the AddTec call on statusDebuffParty.
                    for (int nCt = 0; nCt < toParty.Count; nCt++)
                    {
                        // スキル計算結果 -- 技量減少（回復補正減少）
                        DataSetDef.SetList2Val(toParty[nCt].work.CalcSE016, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                        // 技量デバフ
                        toParty[nCt].work.statusDebuffParty.AddTec(power);
                    }
                }
                // 敵のワーク情報格納
                else
                {
                    // 効果の掛かるユニット
                    List<UnitData> checkToList = CheckTo();
                    // An empty CheckTo result leaves every debuff store unchanged.
                    if (checkToList != null && checkToList.Count > 0)
                    {
                        // 敵のワーク情報格納
                        for (int nCt = 0; nCt < checkToList.Count; nCt++)
                        {
                            // スキル計算結果 -- 技量減少（回復補正減少）
                            DataSetDef.SetList2Val(checkToList[nCt].work.CalcSE016, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                            // 技量デバフ
                            checkToList[nCt].work.statusDebuff.AddTec(power);
                        }
                    }
                }
            }
            // Returns the list with no entries.
            return effectComment;
        }
    }
}
