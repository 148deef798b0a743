/*
 * Fills one thumbnail slot of the paged extra grid from a ButtonDatas record. It stores that
 * record on the button so that click handlers can read it back through expanderData. Locked
 * entries show the fallback sprite and are not interactable.
 */
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine;

namespace ExtraScene
{
    public class ExtraCgButtonHandler : CoreMonoBehaviour
    {
        [SerializeField]
        [SetComponent("this")]
        ButtonExpander _buttons;
        [SerializeField]
        Sprite _empimage;
        [SerializeField]
        [SetComponent("Image")]
        UnityEngine.UI.Image _image;
        [SerializeField]
        [SetComponent("Count")]
        ValueControl _value;
        [SerializeField]
        [SetComponent("Text")]
        TMPro.TextMeshProUGUI _text;
        [SerializeField]
        [SetComponent("this")]
        ExpanderData _expanderData;

        string _file = string.Empty;

        void Start()
        {

        }

        void Update()
        {
        }

        public void SetData(ButtonDatas dat)
        {
            _text.enabled = false;
            // With null, only the debug text changes, so the slot keeps whatever it showed before.
            if (dat != null)
            {
                _buttons.buttonIndex = dat.index;

                _expanderData.Set(dat);

                _image.enabled = true;

                // Unlocked entries carry a thumbnail name, loaded as extraimage@name; locked ones
                // have an empty file and get _empimage.
                if (!dat.file.IsEmpty())
                {
                    string pn = "extraimage@{0}".Params(dat.file);
                    _image.sprite = AssetLoad.Load<Sprite>(pn);
                }
                else
                {
                    _image.sprite = _empimage;
                }
                _value.Set(dat.now, dat.max);
                // The count text shows only when now is above zero; H entries pass -1, so it stays
                // hidden for them.
                _value.TextTarget.enabled = dat.now > 0;
                _buttons.SetInteractable(dat.view);

                // Debug switch 0 overlays the ident and the unlock state.
                if (GameDatas.debugSwitch[0])
                {
                    _text.text = dat.ident + "\n" + dat.view;
                    _text.enabled = true;
                }
            }
        }

        public void ClearData()
        {
            _file = string.Empty;
            _image.enabled = false;
            _value.TextTarget.enabled = false;
            _buttons.SetInteractable(false);
            _text.text = string.Empty;
        }
    }
}
