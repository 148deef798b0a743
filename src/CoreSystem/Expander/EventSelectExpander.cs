/*
 * A Selectable whose selection only raises the parameterless m_OnSelect; overriding OnSelect
 * without calling the base skips Selectable's own select handling.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Expander/Navigation/EventSelectExpander"), DisallowMultipleComponent]
    public class EventSelectExpander : Selectable
    {
        [SerializeField]
        private UnityEvent m_OnSelect;

        // Update is called once per frame
        private void Update()
        {

        }
        
        public override void OnSelect(BaseEventData eventData)
        {
            m_OnSelect.Invoke();
        }
    }
}
