/*
 * Raises m_OnClick with this GameObject and buttonIndex each time the object is clicked; the empty
 * Update does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Expander/Navigation/EventClickExpander"), DisallowMultipleComponent]
    public class EventClickExpander : MonoBehaviour, IPointerClickHandler
    {
        public int buttonIndex;
        [SerializeField]
        private ExpanderButtonEvent m_OnClick;

        // Update is called once per frame
        private void Update()
        {

        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The drop slot is null because a click has no drop target.
            m_OnClick.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex));
        }
    }
}
