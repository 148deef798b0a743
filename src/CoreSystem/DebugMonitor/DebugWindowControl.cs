/*
 * Drives an in-game debug panel that F12 opens and closes. Opening it copies the stored debug
 * level and switches into the dropdown and toggles, and labels buttons with event memos from a
 * DebugMonitorFunction created in Start. UI callbacks write back into GameDatas, run debug events
 * by button index, or pass node names and numbers to RootManager. While the panel is open, Update
 * refreshes the current node id every frame.
 */
using UnityEngine;
using UnityEngine.UI;

using CoreSystem.RootManager;

namespace CoreSystem.DebugMonitor
{
    public class DebugWindowControl : MonoBehaviour
    {
        /// <summary>
        /// Static, so the open state is shared by every instance and outlives scene loads; Start
        /// applies it to this panel.
        /// </summary>
        public static bool show = false;

        [SerializeField]
        private GameObject _mainpanel;

        [SerializeField]
        private Text _NodeID;
        [SerializeField]
        private Text _NodeName;
        [SerializeField]
        private InputField _NodeJump;
        [SerializeField]
        private Dropdown _debugLevel;
        [SerializeField]
        private InputField _difficulty;
        [SerializeField]
        private InputField _difficulty2;
        [SerializeField]
        private Toggle[] _debugSwitchs;

        [SerializeField]
        private Text _text;

        DebugMonitorFunction _dm;

        // Use this for initialization
        void Start()
        {
            // Building this runs the reflection scan of DebugFunctionSet; doing it in Start means
            // it happens once per component, not on each open.
            _dm = new DebugMonitorFunction();

            _mainpanel.SetActive(show);

        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyUp(KeyCode.F12))
            {
                OnShow();
            }
            // Writes the current node guid every frame while shown, but only once
            // GameDatas.Instance exists.
            if(show && GameDatas.Instance!=null)
            {
                _NodeID.text = GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid;
            }

        }

        public void OnShow()
        {
            show = !show;
            _mainpanel.SetActive(show);



            // Values are pulled from GameDatas on each open, so changes made while the panel was
            // closed show up.
            if (show)
            {
                _debugLevel.value = GameDatas.debugLevel;
                // Toggle i mirrors switch i, so the toggle array must be no longer than
                // GameDatas.debugSwitch.
                for(int i=0; i< _debugSwitchs.Length; i++)
                {
                    string s = string.Format("DebugCanvasPanel/Posision/Toggle{0}/Label",i);
                    GameObject go=GameObject.Find(s);
                    _debugSwitchs[i].isOn = GameDatas.debugSwitch[i];
                }

                // Looks up to 32 buttons by scene path and skips any that are missing. Buttons
                // past the event count get an empty label because GetEventMemo(int) returns empty
                // there. Button i matches event index i in SetDebugEvent.
                for (int i = 0; i < 32; i++)
                {
                    string s = string.Format("DebugCanvasPanel/Posision/Button{0}/Text", i);
                    GameObject go = GameObject.Find(s);
                    if(go != null)
                    {
                        Text text;
                        text = go.GetComponent<Text>();
                        text.text = _dm.GetEventMemo(i);
                    }
                }
                if (GameDatas.Instance != null)
                {
                }
                    
            }
        }

        /// <summary>
        /// Rebuilds the diagnostic text from scratch each call, giving lines such as
        /// "Screen=1920x1080" followed by mouse, touch and both axis pairs.
        /// </summary>
        void UpdateDraw()
        {
            _text.text = string.Empty;
            _text.text+= string.Format("Screen={0}x{1}\n", Screen.width, Screen.height);
            _text.text += string.Format("mousePosition={0}x{1}\ntouchSupported={2}\ntouchCount={3}\n"
                        , Input.mousePosition.x, Input.mousePosition.y, Input.touchSupported, Input.touchCount);

            _text.text += string.Format("pad={0}x{1}\npad2={2}x{3}",Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")
                , Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2"));

        }

        public void OnResets()
        {
            // Sets all axes and buttons back to zero for one frame.
            Input.ResetInputAxes();
        }
        public void OnNext()
        {
            RootManager.RootManager.GoNode("next");
        }
        public void OnJump()
        {
            RootManager.RootManager.GoNode("jump");
        }
        public void OnJump(string s)
        {
            RootManager.RootManager.GoNode(s);
        }
        public void OnJump(int n)
        {
            RootManager.RootManager.GoNextNode(n);
        }
        /// <summary>
        /// Parses the text as a node number; non-numeric text makes int.Parse throw
        /// FormatException.
        /// </summary>
        public void OnJumpId(string s)
        { 
            RootManager.RootManager.GoNextNode(int.Parse(s));
        }
        /// <summary>
        /// Uses the name of the currently selected UI object as the node key, so a button wired to
        /// this must be named after its target.
        /// </summary>
        public void OnJumpNext()
        {
            var gm = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

            RootManager.RootManager.GoNode(gm.name);
        }
        /// <summary>
        /// Works like OnJumpNext, but the object name must be a number for int.Parse.
        /// </summary>
        public void OnJumpName()
        {
            var gm = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

            RootManager.RootManager.GoNextNode(int.Parse(gm.name));
        }

        public void SetDebugLevel(int n)
        {
            GameDatas.debugLevel = n;
        }

        /// <summary>
        /// These fixed-index wrappers let each Toggle's bool onValueChanged bind to one switch
        /// without passing an index; the 24 wrappers cover switches 0 to 23.
        /// </summary>
        public void SetDebugSwitch0(bool b) { SetDebugSwitch(0, b); }
        public void SetDebugSwitch1(bool b) { SetDebugSwitch(1, b); }
        public void SetDebugSwitch2(bool b) { SetDebugSwitch(2, b); }
        public void SetDebugSwitch3(bool b) { SetDebugSwitch(3, b); }
        public void SetDebugSwitch4(bool b) { SetDebugSwitch(4, b); }
        public void SetDebugSwitch5(bool b) { SetDebugSwitch(5, b); }
        public void SetDebugSwitch6(bool b) { SetDebugSwitch(6, b); }
        public void SetDebugSwitch7(bool b) { SetDebugSwitch(7, b); }
        public void SetDebugSwitch8(bool b) { SetDebugSwitch(8, b); }
        public void SetDebugSwitch9(bool b) { SetDebugSwitch(9, b); }
        public void SetDebugSwitch10(bool b) { SetDebugSwitch(10, b); }
        public void SetDebugSwitch11(bool b) { SetDebugSwitch(11, b); }
        public void SetDebugSwitch12(bool b) { SetDebugSwitch(12, b); }
        public void SetDebugSwitch13(bool b) { SetDebugSwitch(13, b); }
        public void SetDebugSwitch14(bool b) { SetDebugSwitch(14, b); }
        public void SetDebugSwitch15(bool b) { SetDebugSwitch(15, b); }
        public void SetDebugSwitch16(bool b) { SetDebugSwitch(16, b); }
        public void SetDebugSwitch17(bool b) { SetDebugSwitch(17, b); }
        public void SetDebugSwitch18(bool b) { SetDebugSwitch(18, b); }
        public void SetDebugSwitch19(bool b) { SetDebugSwitch(19, b); }
        public void SetDebugSwitch20(bool b) { SetDebugSwitch(20, b); }
        public void SetDebugSwitch21(bool b) { SetDebugSwitch(21, b); }
        public void SetDebugSwitch22(bool b) { SetDebugSwitch(22, b); }
        public void SetDebugSwitch23(bool b) { SetDebugSwitch(23, b); }

        public void SetDebugSwitch(int n, bool b)
        {
            GameDatas.debugSwitch[n] = b;
        }

        /// <summary>
        /// n is the event's position in discovery order, the same index OnShow uses for button
        /// labels.
        /// </summary>
        public void SetDebugEvent(int n)
        {
            _dm.EventCall(n);
        }

        public void SetDifficulty(string str)
        {
            if(GameDatas.Instance!=null)
            {
            }
        }
        public void SetDifficulty2(string str)
        {
            if (GameDatas.Instance != null)
            {
            }
        }

    }

}
