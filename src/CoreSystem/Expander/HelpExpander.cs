/*
 * Shows a fixed help string in a Text while this object is selected and blanks the Text on
 * deselect. With no Text assigned, both handlers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Expander/HelpExpander")]
    [DisallowMultipleComponent]
    public class HelpExpander : MonoBehaviour , ISelectHandler , IDeselectHandler
    {
        [SerializeField]
        private Text _text;
        [SerializeField,TextArea(2,2)]
        private string _help;
    
        // Update is called once per frame
        void Update()
        {
        
        }
        public virtual void OnSelect(BaseEventData eventData)
        {
            if (_text != null)
            {
                _text.text = _help;
            }
        }
        public virtual void OnDeselect(BaseEventData eventData)
        {
            if (_text != null)
            {
                // Sets the Text to empty rather than restoring what it showed before selection.
                _text.text = string.Empty;
            }
        }
    }
}
