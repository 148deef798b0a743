/*
 * On Start, fills the TextMeshProUGUI on the same object with the TextResource entry named by
 * _file and _name, passing _split through. NameToText shows the key itself, and TextToName stores
 * the current text as the key.
 */
using UnityEngine;
using TMPro;

namespace CoreSystem.Expander {
    [AddComponentMenu("Core/Expander/TextExpander")]
    [DisallowMultipleComponent]
    public class TextExpander : MonoBehaviour {

        [SerializeField] string _file;
        [SerializeField] string _name;

        [SerializeField] bool _split = false;

        // Use this for initialization
        void Start() {
            TextMeshProUGUI tmp = GetComponent<TextMeshProUGUI>();

            tmp.text = TextResource.Get(_file, _name, _split);
        }

        public void NameToText() {
            TextMeshProUGUI tmp = GetComponent<TextMeshProUGUI>();

            tmp.text = _name;
        }

        public void TextToName() {
            TextMeshProUGUI tmp = GetComponent<TextMeshProUGUI>();

            _name = tmp.text;
        }
    }
}
