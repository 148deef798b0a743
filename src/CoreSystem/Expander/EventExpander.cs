/*
 * Forwards pointer click, enter and exit and select and deselect on this object to five serialized
 * events, each carrying this GameObject, a null drop and buttonIndex. Click and select are also
 * relayed to m_Throw through ThrowEventInvoke, which waits for the end of the frame first, so a
 * second object reacts to the same input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Expander/Navigation/EventExpander"), DisallowMultipleComponent]
    public class EventExpander : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public int buttonIndex;
        [SerializeField]
        private GameObject m_Throw;
        [SerializeField]
        private ExpanderButtonEvent m_OnClick;
        [SerializeField]
        private ExpanderButtonEvent m_OnEnter;
        [SerializeField]
        private ExpanderButtonEvent m_OnExit;
        [SerializeField]
        private ExpanderButtonEvent m_OnSelect;
        [SerializeField]
        private ExpanderButtonEvent m_OnDeselect;

        // Update is called once per frame
        private void Update()
        {

        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Debug.Log("OnPointerClick");
            m_OnClick.Invoke(new ButtonEventData(gameObject, null, eventData,buttonIndex));
            StartCoroutine(ThrowEventInvoke<IPointerClickHandler>(m_Throw, eventData, ExecuteEvents.pointerClickHandler));
        }


        public void OnPointerEnter(PointerEventData eventData)
        {
            m_OnEnter.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex));
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            m_OnExit.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex));
        }

        public void OnSelect(BaseEventData eventData)
        {
            // Selection is not a pointer event, so null PointerEventData is passed and listeners
            // must not rely on it.
            m_OnSelect.Invoke(new ButtonEventData(gameObject, null, (PointerEventData)null, buttonIndex));
            // The relayed select also carries null event data to m_Throw's ISelectHandler.
            StartCoroutine(ThrowEventInvoke<ISelectHandler>(m_Throw, null, ExecuteEvents.selectHandler));
        }

        public void OnDeselect(BaseEventData eventData)
        {
            m_OnDeselect.Invoke(new ButtonEventData(gameObject, null, (PointerEventData)null, buttonIndex));
        }

        /// <summary>
        /// Coroutine started by OnPointerClick and OnSelect; it delivers the event once to g
        /// through the given ExecuteEvents handler.
        /// </summary>
        public IEnumerator ThrowEventInvoke<T>(GameObject g, PointerEventData p, ExecuteEvents.EventFunction<T> f) where T : IEventSystemHandler
        {
            // Waiting for the end of the frame delivers the event only after the rest of this
            // frame's work, rather than inside the current handler.
            yield return new WaitForEndOfFrame();
            ExecuteEvents.Execute(g, p, f);
            Debug.Log("OnPointerClick.ThrowEventInvoke");
        }
    }
}
