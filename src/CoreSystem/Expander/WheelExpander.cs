/*
 * Turns mouse wheel movement into two UnityEvents while isWheelEnable is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;



namespace CoreSystem.Expander {
    [AddComponentMenu("Core/Expander/Button/WheelExpander")]
    [DisallowMultipleComponent]
    public class WheelExpander : MonoBehaviour, IScrollHandler {
        [SerializeField] protected GameObject m_ParentControl;

        [SerializeField] protected UnityEvent m_OnWheelUp;
        [SerializeField] protected UnityEvent m_OnWheelDown;

        public bool isWheelEnable = true;

        // Update is called once per frame
        void Update() {

        }

        public void OnScroll(PointerEventData eventData) {
            if (isWheelEnable) {
                // A dead zone of 0.1 ignores tiny deltas; a negative y invokes m_OnWheelUp and a
                // positive y invokes m_OnWheelDown.
                if (eventData.scrollDelta.y < -0.1f) {
                    m_OnWheelUp.Invoke();
                } else if (eventData.scrollDelta.y > 0.1f) {
                    m_OnWheelDown.Invoke();
                }
            }
        }
    }
}
