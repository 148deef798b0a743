/*
 * Raises m_OnEnter with this GameObject and buttonIndex when the pointer enters the object,
 * nothing else.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Expander/Navigation/EventEnterExpander"), DisallowMultipleComponent]
    public class EventEnterExpander : MonoBehaviour, IPointerEnterHandler
    {
        public int buttonIndex;
        [SerializeField]
        private ExpanderButtonEvent m_OnEnter;

        // Update is called once per frame
        private void Update()
        {

        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Skips the call when IsEvent reports false, so an unset event costs nothing.
            if (m_OnEnter.IsEvent)
            {
                m_OnEnter.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex));
            }
        }
    }
}
