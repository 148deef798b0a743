/*
 * Defines only the 遅滞 skill's metadata. SetCountProc has no body and the guarded block in
 * execCalac has no statements, so execCalac writes to no unit and returns an empty list.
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
    /// スキルSE020（遅滞）
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE020 : SkillBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Skill_SE020()
        {
        }

        /// <summary>
        /// スキル情報の設定
        /// </summary>
        public override void setInfo()
        {
            // コメント編集
            id = "SE020";
            type = SkillBase.SkillType.Last2;
            mode = SkillBase.SkillMode.Abnormal;
            name = "遅滞";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.ラウンド継続;
            // The wait-time increase and its MP and recast conditions are not implemented in this
            // class.
            comment = "保有するスキルの待機時間が性能値分増加する。【1～99/0～999】" +
                      "リキャストの計算結果の規定値が１以上で、かつＭＰを１以上消費するスキル。" +
                      "ＭＰ消費が０などの攻撃や、リキャスト短縮によってリキャストが０のスキルには無効";

            // Stays at MAXCOUNT because SetCountProc never changes it.
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Left empty, unlike the skills that set their count here.
        /// </summary>
        public override void SetCountProc()
        {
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
            }

            // Returned whether or not the guard passes.
            return effectComment;
        }
    }
}
