/*
 * Top-level controller for the extra screen, opened as a modal. The first OnOpen mounts the
 * extraimage bundle, creates the dataset singleton that every handler reads, and has
 * ExtraButtonHandler show the panel for the mode kept in static Extramode. Later opens only unlock
 * input. Its click handlers read the ButtonDatas stored on a thumbnail and either open the image
 * viewer with the images already seen or jump to a story node.
 */
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.SoundManager;
using DataSet;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ExtraScene
{

    public class ExtraControl : ControlBase, IModalStartDelay
    {

        /// <summary>
        /// These are static, so the chosen mode and page survive closing and reopening the screen
        /// until ResetScene runs.
        /// </summary>
        public static ExtraMode Extramode = ExtraMode.CG;
        public static int Page = 0;

        [SerializeField]
        ExtraButtonHandler _ExtraButton;
        [SerializeField]
        bool _fullopen;

        public static void ResetScene()
        {
            Extramode = ExtraMode.CG;
            Page = 0;
        }
        // Use this for initialization
        void Awake()
        {
            // _fullopen turns on debug switch 0, which every handler treats as everything
            // unlocked.
            if (_fullopen)
            {
                GameDatas.SetDebugSwitch(0, true);
            }
        }

        void Start()
        {
            CoreModalControl.Instance.ActiveModal(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
        }

        public override IEnumerator OnOpen()
        {
            if (IsShow)
            {
                OnUnlockInput();
            }
            else
            {
                // The bundle must be mounted and the singleton created before UpdateButton,
                // because the panels load sprites and call ExtraSceneDatas.Instance.
                yield return AssetLoad.AssetBundleMount("extraimage");

                ExtraSceneDatas.ReadDataSet();
                IsShow = true;
                _ExtraButton.UpdateButton();
                yield return _FrontView.OpenMotion(0.3f);
                OnUnlockInputFirst();
            }
        }

        public override IEnumerator OnClose()
        {
            IsShow = false;
            OnlockInput();
            SoundManager5.Instance.StopBgm(0.2f);
            yield return _FrontView.CloseMotion(0.2f);
        }

        public override void OnKeyUpdate()
        {
        }

        public void OnViewShow(ButtonEventData ev)
        {
            ButtonDatas bd = ev.expanderData[0].Get<ButtonDatas>();
            if (bd.view)
            {
                if (!string.IsNullOrEmpty(bd.file) || GameDatas.debugSwitch[0])
                {
                    List<string> arr = new List<string>();
                    var d = bd.exData;

                    // Scans only the first dataCount slots, so this relies on the non-empty data
                    // values sitting at the front of the 20. Seen images keep their order.
                    for (int i = 0; i < d.dataCount; i++)
                    {
                        if (SystemDataSet.Save.advDataControl.CheckImageLog(d.data[i]) || GameDatas.debugSwitch[0])
                        {
                            arr.Add(d.data[i]);
                        }
                    }
                    if (d != null)
                    {
                        OnlockInput();
                        PlaySound(soundResources.Tick);
                        // The viewer is filled before it is activated.
                        ImageViewerControl ctrl = CoreModalControl.Instance.GetModal<ImageViewerControl>("ViewCanvas");
                        if (ctrl != null)
                        {
                            ctrl.Set(arr.ToArray());
                            CoreModalControl.Instance.ActiveModal("ViewCanvas");
                        }

                    }
                }
            }
        }
        public void OnPlayShow(ButtonEventData ev)
        {
            var a = ev.expanderData[0].Get<ButtonDatas>();
            if (a.view)
            {
                if (!string.IsNullOrEmpty(a.file) || GameDatas.debugSwitch[0])
                {
                    var d = a.exData;
                    if (d != null)
                    {
                        OnlockInput();
                        PlaySound(soundResources.Tick);
                        // For these entries data[1] holds an integer passed as the node argument,
                        // and data[0] is passed as the second argument. int.Parse throws on
                        // non-numeric text.
                        CoreModalControl.Instance.RestorModalGoToNode(int.Parse(d.data[1]), d.data[0]);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Display record for one grid slot, built by the mode handler's GetButtonDatas; exData links
    /// back to the source entry for the click handlers.
    /// </summary>
    public class ButtonDatas
    {
        public int index = 0;
        public string file = string.Empty;
        public string ident = string.Empty;
        public int now = 0;
        public int max = 0;
        public string name = string.Empty;
        public bool view = false;
        public ExtraDataSet exData;
    }
}
