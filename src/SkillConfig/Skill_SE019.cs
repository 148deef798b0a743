/*
 * Defines the スロウ status skill. setInfo sets fixed metadata and a count of 10, and SetCountProc
 * restores that count. execCalac writes power and value into CalcSE019 for toParty units when that
 * list has entries, or else for units from CheckTo. No writes happen unless execActive is true and
 * count is above zero.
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
    /// スキルSE019（スロウ）
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE019 : SkillBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Skill_SE019()
        {
        }

        /// <summary>
        /// スキル情報の設定
        /// </summary>
        public override void setInfo()
        {
            // コメント編集
            id = "SE019";
            type = SkillBase.SkillType.Last2;
            mode = SkillBase.SkillMode.Abnormal;
            name = "スロウ";
            // power is 0 after setInfo and is forwarded unchanged.
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.ラウンド継続;
            comment = "イニシアチブに速度ペナルティが発生し、リキャストが遅延する。【1～2000/0～999】" +
                        "イニシアチブはスキル性能÷10％ダウン。（上限99％鈍足化）" +
                      "リキャストはスキル性能÷10％増加扱い。（上限200％増加）" +
                      "リキャストは増加の結果、小数点第一位は四捨五入、未満は切り捨て。";

            // 10 lets the guard pass; any count of 0 or less would block writes.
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
                    // Writes once per party unit; CheckTo is skipped.
                    for (int nCt = 0; nCt < toParty.Count; nCt++)
                    {
                        // スキル計算結果 -- スロウ（待機時間増加）
                        DataSetDef.SetList2Val(toParty[nCt].work.CalcSE019, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                    }
                }
                // 敵のワーク情報格納
                else
                {
                    // 効果の掛かるユニット
                    List<UnitData> checkToList = CheckTo();
                    // Checks the CheckTo result for null before iterating.
                    if (checkToList != null && checkToList.Count > 0)
                    {
                        // 敵のワーク情報格納
                        for (int nCt = 0; nCt < checkToList.Count; nCt++)
                        {
                            // スキル計算結果 -- スロウ（待機時間増加）
                            DataSetDef.SetList2Val(checkToList[nCt].work.CalcSE019, 2, 0, DataSetDef.ENUM_SETPOWVAL.加算, power, value);
                        }
                    }
                }
            }
            // No effect text is produced.
            return effectComment;
        }
    }
}
