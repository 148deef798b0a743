/*
 * Handles the start of a left-button drag: when the button is active, interactable and dragging is
 * enabled, it records the start position and grab offset, marks this object as the current
 * selection, can move the dragged object under a named plane, and raises the begin-drag event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    public partial class DrugExpanderBase<T, X>
    {
        /// <summary>
        /// ドラッグ開始: 掴んだ位置を覚えて、ドラッグ中の対象にする
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            if (!(m_ButtonTarget.IsActive() && m_ButtonTarget.ButtonTarget.IsInteractable() && enableDrag))
                return;

            if (m_dragTarget == null)
                m_dragTarget = gameObject;

            ExpanderEventBase.selectTarget = gameObject;
            ExpanderEventBase.selectTargetDrop = null;

            var rt = m_dragTarget.GetComponent<RectTransform>();
            m_startPos = rt.anchoredPosition;
            m_ancPos = rt.anchoredPosition;
            // Offset between the pointer and the dragged object's position at the moment of
            // grabbing.
            m_pointer = new Vector2(eventData.position.x - m_dragTarget.transform.position.x, eventData.position.y - m_dragTarget.transform.position.y);

            // 最前面のプレーンに移して表示する
            if (!string.IsNullOrEmpty(DrugPlane))
            {
                // The original parent is stored before the move; if no object carries the
                // DrugPlane name, the target keeps its parent.
                m_DrugPlaneBack = m_dragTarget.transform.parent;
                var plane = GameObject.Find(DrugPlane);
                if (plane != null)
                {
                    m_dragTarget.transform.SetParent(plane.transform);
                }
            }

            // ドロップ先にレイが届くようにする
            GetComponent<CanvasGroup>().blocksRaycasts = false;

            m_OnBeginDrag.Invoke(new ButtonEventData(gameObject, null, eventData, ButtonIndex));
        }
    }
}
