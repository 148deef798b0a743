/*
 * Ties one SliderExpander to a float value that is reported through _OnChanged with the object
 * name, and shows help text on hover. OnChanged is the path for user changes and raises the event.
 * SetSelect on its own only stores the value and moves the slider, without calling _OnChanged from
 * this class.
 */
using Core.Manager;
using CoreSystem;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace CoreSystem.Expander
{
    public class SliderSelector : MonoBehaviour, IPointerEnterHandler
    {
        public float select;
        [SerializeField]
        private SliderExpander _sliderButton;

        /// <summary>
        /// スライダ要素
        /// </summary>
        public SliderExpander Slider { get { return _sliderButton; } }

        [SerializeField]
        private TextMeshProUGUI _HelpText;

        [SerializeField]
        private string _HelpMess;
        /// <summary>
        /// ヘルプメッセージ
        /// </summary>
        public string HelpMess { get => _HelpMess; set => _HelpMess = value; }

        [SerializeField]
        private ButtonSelectorEvent _OnChanged;


        [SerializeField]
        private string _file;
        [SerializeField]
        private string _name;

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// ヘルプ表示
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerEnter(PointerEventData eventData)
        {
            // An empty _file means the inline message is shown; otherwise _file and _name select
            // the text from TextResource.
            if (string.IsNullOrEmpty(_file))
            {
                _HelpText.text = _HelpMess;
            }
            else
            {
                _HelpText.text = TextResource.Get(_file, _name, true);
            }
        }


        /// <summary>
        /// Stores the value first, so SetChanged reports the new value rather than the old one.
        /// </summary>
        public void OnChanged(float f)
        {
            SetSelect(f);
            SetChanged();
        }

        public void SetChanged()
        {
            _OnChanged.Invoke(gameObject.name, select);
        }

        public float GetSelect()
        {
            return select;
        }

        public void SetSelect(float f)
        {
            select = f;
            // Writes the stored value back to the slider so the view matches select, for example
            // when saved values are loaded.
            _sliderButton.ButtonTarget.value = select;
        }
    }
}
