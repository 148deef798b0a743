/*
 * One slot in a character grid. SetData either shows the given status in the child character view
 * and stores it in the button's expander data, or, given null, hides the character and clears the
 * stored data. A press is forwarded to the parent selection interface, so the slot keeps no
 * selection state of its own.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CoreSystem;
using CoreSystem.Expander;

namespace UnitScene
{
    public class CharaBlockHandler : CoreMonoBehaviour
    {
        [SerializeField]
        private OnSelectedInterface _parent = null;

        [SerializeField, SetComponent("chara")]
        private CharaSingleHandler _chara = null;
        [SerializeField, SetComponent("Button")]
        private ButtonExpander _Button = null;
        /// <summary>
        /// Looked up on the same "Button" child as _Button.
        /// </summary>
        [SerializeField, SetComponent("Button")]
        private ExpanderData _expanderData = null;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void SetData(FunctionSets.StatusData obj)
        {
            if(obj != null)
            {
                _expanderData.Set(obj);
                _chara.ViewData(obj);
                _chara.gameObject.SetActive(true);

            }
            else
            {
                _expanderData.Set(null);
                _chara.gameObject.SetActive(false);
            }
        }

        public void OnSelect(ButtonEventData e)
        {
            // A press is silently dropped when no parent is assigned.
            if (_parent != null)
            {
                _parent.OnSelected(e);
            }
        }

        public void OnDoubleClick(ButtonEventData e)
        {
        }
    }
}
