/*
 * Defines the 即死 skill's metadata. SetCountProc and the guarded block in execCalac are empty, so
 * execCalac writes nothing to any unit and only ever returns an empty list.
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
    /// スキルSE011（即死）
    /// </summary>
    [System.Serializable]
    [SkillClassSetup]
    public class Skill_SE011 : SkillBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Skill_SE011()
        {
        }

        /// <summary>
        /// スキル情報の設定
        /// </summary>
        public override void setInfo()
        {
            // コメント編集
            id = "SE011";
            type = SkillBase.SkillType.Last2;
            mode = SkillBase.SkillMode.Abnormal;
            name = "即死";
            power = 0;
            hierarchy = Hierarchy;
            // The only skill in this group with plain ラウンド timing, rather than round-lasting or
            // calculation timing.
            timing = SkillBase.SkillTiming.ラウンド;
            // The HP-to-zero death described here is not carried out in this class.
            comment = "抵抗に失敗した場合死亡する。（ダメージ計算外でHPを0にする）【－/0～999】";

            // Stays at MAXCOUNT, since SetCountProc does not change count.
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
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

            return effectComment;
        }
    }
}
