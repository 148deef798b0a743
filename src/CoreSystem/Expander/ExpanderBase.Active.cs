/*
 * Reports true when events should be ignored: the component is inactive, or its Selectable target
 * exists and is not interactable.
 */
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    public partial class ExpanderBase<T> where T : Selectable
    {
        /// <summary>
        /// ボタンが無効 (非アクティブか操作不可) ならイベントを受けない
        /// </summary>
        protected bool IsActiveButton
        {
            get
            {
                return !IsActive() || (m_ButtonTarget != null && !m_ButtonTarget.IsInteractable());
            }
        }
    }
}
