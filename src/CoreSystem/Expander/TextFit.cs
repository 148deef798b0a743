/*
 * Resizes a target RectTransform to the preferred width and/or height of a UI Text whenever text
 * is assigned through the text property. Each axis is replaced only when its fit flag is set;
 * otherwise the current size is kept. The Text is looked up on first access and then cached.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
namespace CoreSystem.Expander
{
    public class TextFit : MonoBehaviour {

        public UnityEngine.UI.Text uiText
        {
            get
            {
                // GetComponent runs only while the cached reference is null.
                _uiText = _uiText ?? GetComponent<UnityEngine.UI.Text>();
                return _uiText;
            }
        }

        [SerializeField]
        private bool HorizontalFit;
        [SerializeField]
        private bool VerticalFit;
        [SerializeField]
        private RectTransform target;

        //-------------------------------------------------
        // private
        //-------------------------------------------------
        private UnityEngine.UI.Text _uiText;
       
        public string text
        {
            get { return uiText.text; }
            set
            {
                uiText.text = value;
                SetFit();
            }
        }

        public Color color
        {
            get { return uiText.color; }
            set
            {
                uiText.color = value;
            }
        }

        void Start () {

		}

        // Update is called once per frame
        void Update () {

        }

        /// <summary>
        /// target must be assigned before text is set, because this dereferences it.
        /// </summary>
        public void SetFit()
        {
            Vector2 v = target.sizeDelta;

            target.sizeDelta = new Vector2(
                HorizontalFit ? uiText.preferredWidth : v.x,
                VerticalFit ? uiText.preferredHeight : v.y);
        }
    }
}
