/*
 * Serializable UnityEvent types carrying a ButtonEventData or a raw PointerEventData. IsEvent
 * counts only listeners wired in the Inspector, so listeners added with AddListener at runtime
 * leave it false.
 */
using UnityEngine.EventSystems;

namespace CoreSystem.Expander
{
    [System.Serializable]
	public class ExpanderButtonEvent : UnityEngine.Events.UnityEvent<ButtonEventData>
    {
		public ExpanderButtonEvent() : base()
		{

		}

		public bool IsEvent
		{
			get
			{
				return base.GetPersistentEventCount() > 0;
			}
		}
    }

    [System.Serializable]
	public class ExpanderRightButtonEvent : UnityEngine.Events.UnityEvent<PointerEventData>
	{
		public ExpanderRightButtonEvent() : base()
		{

		}
    }
}
