/*
 * Keeps one target index and marks only the matching enemy status panel. When the serialized list
 * is empty, it fills the list from child components on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// 敵軍ステータス群の管理 (攻撃目標の師団番号とターゲット表示)
    /// </summary>
    public class EnemyStatusGroupControl : MonoBehaviour
    {
        /// <summary>敵軍のステータス (師団番号順、未設定なら子のステータス)</summary>
        [SerializeField] List<StatusControl> statusCtrls = new List<StatusControl>();

        /// <summary>攻撃目標の師団番号 (-1:未選択)</summary>
        public int target = -1;

        /// <summary>
        /// 目標の師団にだけターゲット表示を付ける
        /// </summary>
        public void SetTargetMark()
        {
            if (statusCtrls.Count == 0)
            {
                // Children are collected once, inactive ones included, in hierarchy order, and
                // index i then follows that order. A list that already has entries is never
                // rescanned.
                statusCtrls.AddRange(GetComponentsInChildren<StatusControl>(true));
            }
            for (int i = 0; i < statusCtrls.Count; i++)
            {
                if (statusCtrls[i] == null || !statusCtrls[i].gameObject.activeSelf) continue;
                // Null or inactive panels are skipped and keep their last mark. With target -1,
                // every active panel is unmarked.
                statusCtrls[i].SetTarget(i == target);
            }
        }
    }
}
