/*
 * Runs the adventure screen as a modal control, turning keyboard, mouse and button events into
 * calls on the shared AdventureDataModel and the global AdvDataControlUser flags. Start
 * initialises the stage and the model, then activates this object as a modal. OnOpen runs a full
 * start-up only while IsShow is false, and OnClose clears IsShow again. While the model reports
 * CutStandby, Update and OnKeyUpdate poll input to stop skip and auto play or to fire the
 * on-screen buttons by path. Most handlers that open another screen first lock this screen's
 * input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CoreSystem.Expander;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// Adventure screen controller; the SetComponent attributes name the path or object each
    /// reference is bound from.
    /// </summary>
    public class AdventureControl : ControlBase, IModalStartDelay
    {

        [SerializeField][SetComponent("UiControl")]
        private AdventureUiControl _uiControl;

        public AdventureUiControl UiControl => _uiControl;

        [SerializeField][SetComponent("CanvasLogControl3")]
        private CanvasLogControl3 _AdvCanvasLogHandler;
        
        public CanvasLogControl3 AdvCanvasLogHandler => _AdvCanvasLogHandler;

        [SerializeField][SetComponent("SelectHandler")]
        private CanvasSelectHandler _CanvasSelect;

        public CanvasSelectHandler CanvasSelect => _CanvasSelect;

        [SetComponent("AdvPlayer")]
        public AdventureDataModel advDataModel;

        [SetComponent("this")]
        public AdventureDataControl advDataControl;

        [SerializeField][SetComponent("./CoreSystem")]
        private SaveLoadMode _SaveLoadMode;

        [SetComponent("UiControl")]
        public GraphicRaycaster _GraphicRaycaster;
        [SerializeField][SetComponent("this")]
        private GraphicRaycaster _raycaster;

        [SerializeField]
        private string _helpImage = string.Empty;

        private bool openSystem = false;

        [SerializeField] private RawImage _stimage;

        public AdvOptionDataSet options => OptionSaveSet.Save.advOption;
        /// <summary>
        /// Reads the global save instance on every access and returns null when no instance exists.
        /// </summary>
        public AdvDataControlUser controlData => GameDataSaveSet.Instance == null ? null : GameDataSaveSet.Instance.advDataControlUser;

        [SerializeField]
        private AdvImageObject _advImageObject;

        private void Awake()
        {
            Debug.Log("AdventureControl.Awake");
        }

        /// <summary>
        /// The stage and UI are reset by advDataControl before the model initialises, and only then
        /// does the screen become the active modal.
        /// </summary>
        private void Start()
        {
            advDataControl.InitProcess();

            advDataModel.InitProcess();
            CoreModalControl.Instance.ActiveModal(this.gameObject);
        }

        int inputcnt = 0;

        /// <summary>
        /// Runs only while the model waits at a cut and the choice selector is hidden.
        /// </summary>
        private void Update()
        {
            if(this.advDataModel.CutStandby && !_CanvasSelect.IsShow)
            {
                if(!this.advDataModel.IsJumpMode)
                {
                    // Outside jump mode, holding either Ctrl key keeps LockSkipControl true, and
                    // releasing it sets it false again on the next frame.
                    this.controlData.LockSkipControl = Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl);
                }
                // Any key press or a downward scroll cancels skip and auto play and turns off the
                // text counter, so ongoing playback yields to user input.
                if (Input.anyKeyDown || Input.mouseScrollDelta.y < 0)
                {
                    this.advDataModel.OnSkipStop();
                    this.advDataModel.OnAutoModeStop();
                    this.advDataModel.textCounterEnable = false;
                }
            }
        }

        public override void StopPrtocess()
        {
            this.advDataModel.StopAllCoroutines();
            this.advDataModel.StopAllCoroutines();
        }

        /// <summary>
        /// Input is locked before checking the click button, so a click that GetClickButton rejects
        /// still leaves input locked.
        /// </summary>
        public void OnClick(ButtonEventData e)
        {
            OnlockInput();
            if (_uiControl.GetClickButton())
            {
                _uiControl.OnClickWait(true);
                this.advDataModel.OnNext();
            }
        }

        public void OnSkipMode(ButtonEventData e)
        {
            // Skip starts only from normal mode (advMode None) when skip is not locked and no jump
            // is running; the button flag is raised before OnNext so the model already sees it
            // when it advances.
            if (this.controlData.advMode == AdvMode.None && !this.controlData.LockSkip && !this.advDataModel.IsJumpMode)
            {
                this.controlData.LockSkipButton = true;
                this.advDataModel.OnNext();
            }
        }

        public void OnAutoMode(ButtonEventData e)
        {
            if (this.controlData.advMode == AdvMode.None)
            {
                this.controlData.LockAutoButton = true;
                this.advDataModel.OnNext();
            }
        }

        /// <summary>
        /// Ignored while LockJump is set; from normal mode a jump needs at least one positive
        /// scene-skip option, otherwise the jump is stopped. Example: sceneSkipS 0 and sceneSkipH 2
        /// allows the jump, while both 0 calls OnSceneJumpStop.
        /// </summary>
        public void OnSceneJump(ButtonEventData e)
        {
            if(!this.controlData.LockJump)
            {
                if (this.controlData.advMode == AdvMode.None && !this.advDataModel.IsJumpMode)
                {
                    if(0 < this.options.sceneSkipS || 0 < this.options.sceneSkipH)
                    {
                        // With the skip-dialog option on, the jump waits for a Yes in the dialog;
                        // on No nothing changes.
                        if (OptionSaveSet.Save.defaultOption.skipDialog)
                        {
                            DialogControl.QueueDialog(string.Empty, TextResource.Get("system_adv","dialog_scenejump"), (res) =>
                            {
                                if (res)
                                {
                                    this.controlData.LockSkipControl = false;
                                    this.controlData.LockJumpButton = true;
                                    this.advDataModel.OnNext();
                                }
                            }, DialogControl.Mode.YesNo);
                        }
                        else
                        {
                            this.controlData.LockSkipControl = false;
                            this.controlData.LockJumpButton = true;
                            this.advDataModel.OnNext();
                        }
                    }
                    else
                    {
                        this.advDataModel.OnSceneJumpStop();
                    }
                }
                else
                {
                    this.advDataModel.OnSceneJumpStop();
                }
            }
        }

        public void OnSceneJumpCancel(ButtonEventData e)
        {
            if(!this.controlData.LockJump)
            {
                this.advDataModel.OnSceneJumpStop();
            }
        }

        /// <summary>
        /// The first branch is a full start-up, the else branch is a return to an already shown
        /// screen, for example after a save, load or option screen closes.
        /// </summary>
        public override IEnumerator OnOpen()
        {
            Debug.Log($"AdventureControl.OnOpen".Yellow());
            // The optional RawImage colour shows the open state: blue while opening, green when
            // done, magenta once closed.
            if (_stimage != null)
            {
                _stimage.color = Color.blue;
            }

            if (!this.IsShow)
            {
                this.IsShow = true;
                // Sound bundles are mounted one after another, each awaited before the next.
                for (int i = 0; i < _advImageObject.selectSound.Length; i++)
                {
                    yield return AssetLoad.AssetBundleMount(_advImageObject.selectSound[i]);
                }

                // After a load, the stored locks are released before playback starts.
                if (this.controlData.isLoaded)
                {
                    this.controlData.SetLockRelease();
                }

                // OP
                this.advDataModel.OnStartAvg();
                // 画像読み込み待ち
                yield return new WaitWhile(() => !this.advDataModel.CutStandby);

                // Length in seconds of the open motion used after a load; a fresh start opens at
                // once with OpenFirst and waits one frame.
                const float _time = 0.5f;
                // OP
                if (this.controlData.isLoaded)
                {
                    yield return _FrontView.OpenMotion(_time);
                }
                else
                {
                    _FrontView.OpenFirst();
                    yield return null;
                }
                Debug.Log($"AdventureControl.OnOpen.End".Yellow());
                // Cleared so that a later open is not treated as coming from a load.
                this.controlData.isLoaded = false;
            }
            else
            {
                // On return, a running scene jump is stopped when both scene-skip options are 0,
                // since the jump is no longer allowed.
                if(0 == this.options.sceneSkipS && 0 == this.options.sceneSkipH)
                {
                    this.advDataModel.OnSceneJumpStop();
                }

                OnUnlockInput();
            }

            if (_stimage != null)
            {
                _stimage.color = Color.green;
            }
            yield break;
        }

        public override IEnumerator OnClose()
        {
            if (_stimage != null)
            {
                _stimage.color = Color.magenta;
            }
            
            // Clearing IsShow makes the next OnOpen run the full start-up again.
            this.IsShow = false;
            OnlockInput();
            
            yield break;
        }

        /// <summary>
        /// Key shortcuts work only at a click wait and outside jump, skip and jumping modes. The
        /// branches form an else-if chain, so only the first match in a frame acts: scrolling up
        /// opens the log, scrolling down advances, and Alt, or both mouse buttons in the same
        /// frame, presses the auto button.
        /// </summary>
        public override void OnKeyUpdate()
        {
            if (!this.advDataModel.IsJumpMode &&
                !this.advDataModel.IsSkipMode &&
                !this.advDataModel.IsJumpingMode &&
                this.controlData.stageStatus == AdvStageStatus.clickWaits)
            {
                if (Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftControl))
                {
                    this.advDataModel.OnNext();
                }
                else if (Input.GetKeyDown(KeyCode.Mouse2))
                {
                    // These shortcuts click the on-screen buttons by hierarchy path, so each
                    // button's own checks and locks still apply.
                    CoreMonoBehaviour.ExecuteEventClick("CanvasUIHandler/ControlButton/SkipButton");
                }
                else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
                {
                    CoreMonoBehaviour.ExecuteEventClick("CanvasUIHandler/SystemButton/PageButton");
                }
                else if ((Input.GetKeyDown(KeyCode.Mouse0) && Input.GetKeyDown(KeyCode.Mouse1))  ||
                    (Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.RightAlt)))
                {
                    CoreMonoBehaviour.ExecuteEventClick("CanvasUIHandler/ControlButton/AutoButton");
                }
                else if (Input.GetKeyDown(KeyCode.F4) || Input.mouseScrollDelta.y > 0)
                {
                    CoreMonoBehaviour.ExecuteEventClick("CanvasUIHandler/SystemButton/LogButton");
                }
                else if (Input.GetKeyDown(KeyCode.Tab))
                {
                    CoreMonoBehaviour.ExecuteEventClick("CanvasUIHandler/ControlButton/JumpButton");
                }
                else if (Input.GetKeyDown(KeyCode.Space))
                {
                    _uiControl.windowShowHide();
                }
                else if(Input.mouseScrollDelta.y < 0)
                {
                    this.advDataModel.OnNext();
                }
                else if(Input.GetKeyDown(KeyCode.F1))
                { // ヘルプ
                    CoreMonoBehaviour.ExecuteEventClick("uiInfo_bt_que");
                }
            }
        }

        public override void OnRightClick()
        {
            _uiControl.windowShowHide();
        }

        public override void OnClick(){}

        /// <summary>
        /// The save, load and quick save/load handlers do nothing while the log is shown or
        /// LockSaveLoad is set; quick load also needs IsQuickLoadCall.
        /// </summary>
        public void OnSaveShow(ButtonEventData ev)
        {
            if (!_AdvCanvasLogHandler.IsShow && !controlData.LockSaveLoad)
            {
                this.OnlockInput();
                // Save and load screens are opened through a static call on SaveLoadMode, while
                // quick save and quick load go through the bound _SaveLoadMode instance.
                SaveLoadMode.OnShow(SaveLoadControl.ModeType.Save);
            }
        }

        public void OnLoadShow(ButtonEventData ev)
        {
            if (!_AdvCanvasLogHandler.IsShow && !controlData.LockSaveLoad)
            {
                this.OnlockInput();
                SaveLoadMode.OnShow(SaveLoadControl.ModeType.Load);
            }
        }

        public void OnQuickSave(ButtonEventData ev)
        {
            if (!_AdvCanvasLogHandler.IsShow && !controlData.LockSaveLoad)
            {
                this.OnlockInput();
                _SaveLoadMode.QuickSaveCall(true);
            }
        }

        public void OnQuickLoad(ButtonEventData ev)
        {
            if (!_AdvCanvasLogHandler.IsShow && !controlData.LockSaveLoad && _SaveLoadMode.IsQuickLoadCall)
            {
                this.OnlockInput();
                _SaveLoadMode.QuickLoadCall();
            }
        }

        public void OnOptionShow(ButtonEventData ev)
        {
            if (!_AdvCanvasLogHandler.IsShow)
            {
                this.OnlockInput();
                OptionControl.OnShow();
            }
        }

        public void OnLogShow(ButtonEventData ev)
        {
            if (!_AdvCanvasLogHandler.IsShow)
            {
                this.OnlockInput();
                GameObject log = this._AdvCanvasLogHandler.gameObject;
                if (log != null)
                {
                    // During a choice the log modal is given the selector's first choice,
                    // otherwise the page button, as the second argument.
                    if(this.controlData.stageStatus == AdvStageStatus.execViewSelector)
                    {
                        CoreModalControl.Instance.ActiveModal(log, this._CanvasSelect.firstSelected);
                    }
                    else
                    {
                        CoreModalControl.Instance.ActiveModal(log, this._uiControl.PageButton);
                    }
                }
            }
        }

        public void OnLogShowSelect(ButtonEventData ev)
        {
            if (!_AdvCanvasLogHandler.IsShow)
            {
                this.OnlockInput();
                CoreModalControl.Instance.ActiveModal(this._AdvCanvasLogHandler.gameObject);
            }
        }

        public void OnHelpManuScene(ButtonEventData ev)
        {
        }
    }
}
