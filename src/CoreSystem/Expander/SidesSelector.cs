/*
 * Keeps one choice among a row of ButtonExpander buttons, storing the chosen index in select and
 * making only the chosen button non-interactable. Awake numbers the buttons by their array
 * position, and a press reaches OnSelecter with that number. A new choice plays a tick sound,
 * updates the buttons and raises _OnChanged with the object name and index. Hovering writes help
 * text, either the inline message or an entry looked up through TextResource.
 */
using Core.Manager;
using CoreSystem;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using CoreSystem.Expander;
using CoreSystem.SoundManager;

namespace CoreSystem.Expander
{
    public class SidesSelector : MonoBehaviour, IPointerEnterHandler
    {
        /// <summary>
        /// Index of the chosen button. GetSelectBool reads it as a flag where any value above 0
        /// counts as true, and SetSelect(bool) writes 1 or 0.
        /// </summary>
        public int select;
        [SerializeField]
        private ButtonExpander[] _buttonSelect;
        public ButtonExpander[] ButtonSelect { get => _buttonSelect; }

        [SerializeField]
        private TextMeshProUGUI _HelpText;

        [SerializeField]
        private string _HelpMess;

        [SerializeField]
        private ButtonSelectorEvent _OnChanged;

        SoundManager.SoundResources _soundResources;
        public SoundManager.SoundResources soundResources
        {
            get
            {
                // Loaded on first use and then cached; if the load returns null, the next read
                // tries again.
                if (_soundResources == null)
                {
                    _soundResources = Resources.Load<SoundManager.SoundResources>("SoundResources");
                }
                return _soundResources;
            }
        }

        [SerializeField]
        private string _file;
        [SerializeField]
        private string _name;


        // Start is called before the first frame update
        void Start()
        {
        }

        private void Awake()
        {
            for (int n = 0; n < _buttonSelect.Length; n++)
            {
                // OnSelecter compares this number with select, so it must equal the array position
                // that SetSelect uses.
                _buttonSelect[n].buttonIndex = n;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnSelecter(ButtonEventData ev)
        {
            // Pressing the button that is already chosen does nothing: no sound, no button update
            // and no event.
            if (select != ev.buttonIndex)
            {
                Debug.Log("OnSelect= " + ev.buttonIndex);
                SoundManager5.Instance.PlaySystem(soundResources.Tick);
                SetSelect(ev.buttonIndex);
                SetChanged();
            }
        }


        public void OnPointerEnter(PointerEventData eventData)
        {
            Debug.Log("OnHelpSelect");
            // An empty _file means the inline message is shown; otherwise _file and _name select
            // the text.
            if (string.IsNullOrEmpty(_file))
            {
                _HelpText.text = _HelpMess;
            }
            else
            {
                _HelpText.text = TextResource.Get(_file, _name, true);
            }
        }

        public void SetChanged()
        {
            _OnChanged.Invoke(gameObject.name, select);
        }

        public bool GetSelectBool()
        {
            return select > 0;
        }
        public int GetSelect()
        {
            return select;
        }

        public void SetSelect(bool n)
        {
            if (n)
            {
                SetSelect(1);
            }
            else
            {
                SetSelect(0);
            }
        }

        /// <summary>
        /// Turns off interactable on the chosen button only, so it can't be pressed again. For
        /// example, with three buttons SetSelect(1) leaves buttons 0 and 2 clickable, and an index
        /// outside the array leaves all of them clickable. No change event is raised here.
        /// </summary>
        public void SetSelect(int n)
        {
            select = n;
            for (int nn = 0; nn < _buttonSelect.Length; nn++)
            {
                _buttonSelect[nn].interactable = nn != select;
            }
        }
    }
}
