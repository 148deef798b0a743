using UnityEngine;
using UnityEngine.EventSystems;

namespace CoreSystem.Expander
{
	/// <summary>
	/// Button event data.
	/// </summary>
	public class ButtonEventData
	{
		/// <summary>
		/// The select target.
		/// </summary>
		public GameObject selectTarget;
		/// <summary>
        /// The select target drop.
        /// </summary>
        public GameObject selectTargetDrop;
		/// <summary>
		/// The index.
		/// </summary>
		public int buttonIndex = -1;

        /// <summary>
        /// Stays null when built through the shorter constructors.
        /// </summary>
        public PointerEventData eventData;

		public ExpanderData[] expanderData;

        /// <summary>
        /// Every constructor calls Clear first, so fields it is not given keep the same defaults:
        /// null references and buttonIndex -1.
        /// </summary>
        public ButtonEventData ()
        {
            Clear();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonEventData"/> class.
        /// </summary>
        /// <param name="o">O.</param>
        public ButtonEventData(int o)
        {
            Clear();
            buttonIndex = o;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonEventData"/> class.
        /// </summary>
        /// <param name="target">Target.</param>
        public ButtonEventData(GameObject target)
		{
            Clear();
            selectTarget = target;
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonEventData"/> class.
        /// </summary>
        /// <param name="target">Target.</param>
		/// <param name="o">O.</param>
		public ButtonEventData(GameObject target, int o)
		{
            Clear();
            selectTarget = target;
            buttonIndex = o;
		}

        /// <summary>
        /// A null target leaves the cleared defaults, so selectTarget stays null and buttonIndex
        /// stays -1.
        /// </summary>
        public ButtonEventData (ExpanderEventBase target)
        {
            Clear();
            if (target != null)
            {
                selectTarget = target.gameObject;
                buttonIndex = target.buttonIndex;
            }
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ButtonEventData"/> class.
		/// </summary>
		/// <param name="target">Target.</param>
		/// <param name="ev">Ev.</param>
		/// <param name="o">O.</param>
        public ButtonEventData(GameObject target, GameObject droptarget , PointerEventData ev, int o , ExpanderData[] ex = null)
		{
            // ex defaults to null. IndependenceBase passes a one-element array holding its
            // ExpanderData, and that element may itself be null.
            Clear();
            selectTarget = target;
            selectTargetDrop = droptarget;
            eventData = ev;
            buttonIndex = o;
			expanderData = ex;
		}

        /// <summary>
        /// -1 is the index used when no button index was given.
        /// </summary>
        public void Clear() {
            selectTarget = null;
            selectTargetDrop = null;
            eventData = null;
            buttonIndex = -1;
            expanderData = null;
        }
    }
}
