/*
 * Lets a UI element be moved with the left mouse button and reports the move through three
 * serialized events. OnDrag moves m_dragTarget after the pointer, optionally locked to one axis,
 * and clamps its position to 0..1280 by 0..720. OnEndDrag records what lies under the pointer as
 * the drop, raises the end event and puts the target back. Both act only while
 * ExpanderEventBase.selectTarget is set and while the linked expander is active, its Selectable
 * interactable and enableDrag on. The static GetDropGameObject helpers let listeners test whether
 * the drop landed on one of their objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    [RequireComponent(typeof(CanvasGroup))]
    public partial class DrugExpanderBase<T, X> : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
        where T : ExpanderBase<X>
        where X : Selectable
    {
        #region InputFields

        [SerializeField]
        protected T m_ButtonTarget;
        /// <summary>
        /// Passed in every ButtonEventData this component raises, so listeners can tell which
        /// button sent it.
        /// </summary>
        public int ButtonIndex;
        [SerializeField]
        protected GameObject m_dragTarget;
        /// <summary>
        /// Anchored position restored at drag end when retrunPos is true.
        /// </summary>
        protected Vector2 m_startPos;
        protected Vector2 m_ancPos;
        /// <summary>
        /// Offset subtracted from the pointer in OnDrag when centerPos is false, so the target
        /// keeps its grab point instead of jumping under the cursor.
        /// </summary>
        protected Vector2 m_pointer;

        [SerializeField]
        protected LockType m_dragLockType;

        public T ButtonTarget { get { return m_ButtonTarget; } }

        public GameObject dragTarget { get { return m_dragTarget; } set { m_dragTarget = value; } }
        public LockType dragLockType { get { return m_dragLockType; } set { m_dragLockType = value; } }
        #endregion

        [SerializeField]
        protected ExpanderButtonEvent m_OnBeginDrag = new ExpanderButtonEvent();
        [SerializeField]
        protected ExpanderButtonEvent m_OnDrag = new ExpanderButtonEvent();
        [SerializeField]
        protected ExpanderButtonEvent m_OnEndDrag = new ExpanderButtonEvent();
        public void AddBeginDrag(UnityAction<ButtonEventData> ev)
        {
            m_OnBeginDrag.AddListener(ev);
        }
        public void RemoveBeginDrag(UnityAction<ButtonEventData> ev)
        {
            m_OnBeginDrag.RemoveListener(ev);
        }
        /// <summary>
        /// Replaces the whole event object, so listeners added earlier through AddBeginDrag are
        /// lost; SetDrag and SetEndDrag behave the same way.
        /// </summary>
        public void SetBeginDrag(ExpanderButtonEvent ev)
        {
            m_OnBeginDrag = ev;
        }
        public void AddDrag(UnityAction<ButtonEventData> ev)
        {
            m_OnDrag.AddListener(ev);
        }
        public void RemoveDrag(UnityAction<ButtonEventData> ev)
        {
            m_OnDrag.RemoveListener(ev);
        }
        public void SetDrag(ExpanderButtonEvent ev)
        {
            m_OnDrag = ev;
        }
        public void AddEndDrag(UnityAction<ButtonEventData> ev)
        {
            m_OnEndDrag.AddListener(ev);
        }
        public void RemoveEndDrag(UnityAction<ButtonEventData> ev)
        {
            m_OnEndDrag.RemoveListener(ev);
        }
        public void SetEndDrag(ExpanderButtonEvent ev)
        {
            m_OnEndDrag = ev;
        }
        [SerializeField]
        protected bool m_enableDrag;
        public bool enableDrag
        {
            get { return m_enableDrag; }
            set { m_enableDrag = value; }
        }
        /// <summary>
        /// Static, so shared by all instances of the same closed DrugExpanderBase&lt;T, X&gt; type;
        /// when non-empty, OnEndDrag reparents m_dragTarget to m_DrugPlaneBack before raising the
        /// end event.
        /// </summary>
        public static string DrugPlane;
        protected Transform m_DrugPlaneBack;
        [SerializeField]
        private bool m_retrunPos = true;
        public bool retrunPos
        {
            get { return m_retrunPos; }
            set { m_retrunPos = value; }
        }
        [SerializeField]
        private bool m_CenterPos;
        public bool centerPos
        {
            get { return m_CenterPos; }
            set { m_CenterPos = value; }
        }

        /// <summary>
        /// Axis the drag is limited to: vertical lets only y follow the pointer and horizontal only
        /// x, the other coordinate staying at its current value.
        /// </summary>
        public enum LockType
        {
            none,
            vertical,
            horizontal,
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            // Same gate as OnDrag; if it fails, raycast blocking and selection are left untouched.
            if (!(m_ButtonTarget.IsActive() && m_ButtonTarget.ButtonTarget.IsInteractable() && enableDrag))
                return;

            // With no current selection nothing was dragged, so only raycast blocking and
            // selection are reset below.
            if (ExpanderEventBase.selectTarget != null)
            {
                // Whatever the pointer's raycast hits at release becomes the drop; it is null when
                // nothing was hit.
                var dropTarget = eventData.pointerCurrentRaycast.gameObject;
                Debug.Log("OnEndDrag= " + ExpanderEventBase.selectTarget + ":" + eventData.position.x + "," + eventData.position.y + "->" + dropTarget);
                ExpanderEventBase.selectTargetDrop = dropTarget;
                if (!string.IsNullOrEmpty(DrugPlane))
                    m_dragTarget.transform.SetParent(m_DrugPlaneBack);
                // Listeners run while the target still sits at the drop point and before
                // selectTarget is cleared, so both the dragged and dropped objects are still
                // readable.
                m_OnEndDrag.Invoke(new ButtonEventData(ExpanderEventBase.selectTarget, ExpanderEventBase.selectTargetDrop, eventData, ButtonIndex));
                if (m_retrunPos)
                    m_dragTarget.GetComponent<RectTransform>().anchoredPosition = m_startPos;
                else
                    m_dragTarget.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                // Clearing the shared selection makes further OnDrag calls do nothing.
                ExpanderEventBase.selectTarget = null;
            }
            // Runs even when no selection was set, so every left-button end that passes the gate
            // makes the element hit by raycasts again.
            GetComponent<CanvasGroup>().blocksRaycasts = true;

            if (UnityEngine.EventSystems.EventSystem.current != null)
            {
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null); //選択の解除をしとかないと例えばボタンの中にあるアイコンだとホバー状態が解除されずに残る
                // Removes any sprite override on the Selectable's image so its normal graphic
                // shows.
                m_ButtonTarget.ButtonTarget.image.overrideSprite = null;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            if (!(m_ButtonTarget.IsActive() && m_ButtonTarget.ButtonTarget.IsInteractable() && enableDrag))
                return;

            if (ExpanderEventBase.selectTarget != null)
            {
                float x = m_dragTarget.transform.position.x;
                float y = m_dragTarget.transform.position.y;
                switch (dragLockType)
                {
                    case LockType.none:
                        if (m_CenterPos)
                        {
                            x = eventData.position.x;
                            y = eventData.position.y;
                        }
                        else
                        {
                            // Example: pointer at (300, 200) with m_pointer (20, 10) puts the
                            // target at (280, 190).
                            x = eventData.position.x - m_pointer.x;
                            y = eventData.position.y - m_pointer.y;
                        }
                        break;

                    case LockType.vertical:
                        if (m_CenterPos)
                        {
                            y = eventData.position.y;
                        }
                        else
                        {
                            y = eventData.position.y - m_pointer.y;
                        }
                        break;

                    case LockType.horizontal:
                        if (m_CenterPos)
                        {
                            x = eventData.position.x;
                        }
                        else
                        {
                            x = eventData.position.x - m_pointer.x;
                        }
                        break;
                }
                // Example: pointer (1300, -5) with centerPos true clamps to (1280, 0).
                if (x < 0)
                    x = 0;
                if (x > 1280)
                    x = 1280;
                if (y < 0)
                    y = 0;
                if (y > 720)
                    y = 720;
                m_dragTarget.transform.position = new Vector2(x, y);

                var dropTarget = eventData.pointerCurrentRaycast.gameObject;
                // Unlike the end event, this passes this component's GameObject as the selected
                // object, together with whatever the pointer is over now.
                m_OnDrag.Invoke(new ButtonEventData(gameObject, dropTarget, eventData, ButtonIndex));
            }
        }

        public static GameObject GetDropGameObject(List<GameObject> obj, GameObject tar)
        {
            // Returns the list element equal to tar, or null when none matches or the list is
            // empty.
            var one = obj.FirstOrDefault(a => a.Equals(tar));
            return one;
        }
        public static GameObject GetDropGameObject(GameObject[] obj, GameObject tar)
        {
            // Copies the array into a list and reuses the list overload.
            return GetDropGameObject(new List<GameObject>(obj), tar);
        }
        public static GameObject GetDropGameObject(GameObject obj, GameObject tar)
        {
            var one = obj.Equals(tar);
            return one ? obj : null;
        }
        /// <summary>
        /// Same lookup against the drop recorded in the event data, for use inside an end-drag
        /// listener.
        /// </summary>
        public static GameObject GetDropGameObject(List<GameObject> obj, ButtonEventData ev)
        {
            var one = obj.FirstOrDefault(a => a.Equals(ev.selectTargetDrop));
            return one;
        }
        public static GameObject GetDropGameObject(GameObject obj, ButtonEventData ev)
        {
            var one = obj.Equals(ev.selectTargetDrop);
            return one ? obj : null;
        }
    }
}
