/*
 * Keeps a list of ButtonExpanders that point at this group and add themselves in their Awake. It
 * shows the check mark only on the member whose buttonIndex matches a given index or event.
 */
using System.Collections.Generic;
using CoreSystem;
using UnityEngine;

namespace CoreSystem.Expander
{
    /// <summary>
    /// ガループ化
    /// </summary>
    [AddComponentMenu("Core/Expander/Button/ButtonExpanderGroup")]
    public class ButtonExpanderGroup : MonoBehaviour
    {
        List<ButtonExpander> Lists = new List<ButtonExpander>();

        /// <summary>
        /// ボタン追加
        /// </summary>
        /// <param name="o"></param>
        public void Add(ButtonExpander o)
        {
            Lists.Add(o);
        }
        /// <summary>
        /// 中のチェック更新
        /// </summary>
        /// <param name="n"></param>
        public void UpdateCheck(int n)
        {
            foreach (var v in Lists)
            {
                // For example, with members indexed 0, 1 and 2, UpdateCheck(2) checks the third
                // and unchecks the other two. A button added twice is set twice.
                v.SetActiveCheck(v.buttonIndex == n);
            }
        }
        /// <summary>
        /// 中のチェック更新
        /// </summary>
        /// <param name="e"></param>
        public void OnUpdateCheck(ButtonEventData e)
        {
            foreach (var v in Lists)
            {
                v.SetActiveCheck(v.buttonIndex == e.buttonIndex);
            }
        }
    }
}
