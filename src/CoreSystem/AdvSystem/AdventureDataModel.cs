/*
 * Plays an adventure scenario cut by cut: a scenario asset is loaded into cutdata, and a coroutine
 * state machine then draws one cut at a time and waits for input. OnStartAvg creates the event
 * handler and starts UpdateMainLoop. The loop moves through these statuses: start loads the file
 * and mounts character bundles (CutsStart); cut finds the next drawable cut, applies call/return,
 * jumps and skip rules, then draws it (CutsNext and execSceneView); standby waits for a click or
 * the auto timer; next stops tweens and advances the index. Play position, jump targets and mode
 * locks live in controlData, and the current cut is held in stage. UI callbacks such as OnNext,
 * onSelected and OnSkipMode steer the loop by writing _mainLoopStatus from outside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreSystem.SoundManager;
using CoreSystem.RootManager;

namespace CoreSystem.AdvSystem
{
    ///アドベンチャーモード実行処理
    public class AdventureDataModel : CoreMonoBehaviour
    {
        /// <summary>
        /// Static, so the value is shared by every instance. When true, a cut that has neither a
        /// selector nor a text window leaves the loop in execute instead of advancing on its own.
        /// </summary>
        public static bool stepMode;
        ///カメラとリンクしているキャンバスのレンダラーコンポーネントハンドル
        [SetComponentAttribute("./FaceCamera")]
        public FaceCameraHandler FaceCamera;

        /// <summary>
        /// These four properties read through _advDataControl on every access, so they always
        /// reflect the handlers it currently holds.
        /// </summary>
        public BackStageHandler BackStage
        {
            get
            {
                return _advDataControl.BackStage;
            }
        }

        public CharsStageHandler CharsStage
        {
            get
            {
                return _advDataControl.CharsStage;
            }
        }

        public MainCameraHandler MainCamera
        {
            get
            {
                return _advDataControl.MainCamera;
            }
        }

        public AdventureUiControl UiBase
        {
            get
            {
                return _advDataControl.UiBase;
            }
        }

        /// <summary>
        /// Created in OnStartAvg and called by CutsStart for file load events and by executeEvent
        /// for per-cut events, so OnStartAvg must run before either of them.
        /// </summary>
        AdvEventUserBase _advEventUser;
        ///フェード用コンポーネントハンドル
        [SerializeField]
        [SetComponentAttribute("./AdvMain/Stage/FrontRawImage")]
        MaterialHandler _fontRawTexture;
        /// <summary>
        /// Source for snapScreen2, which copies this texture into the front image's render texture
        /// so the previous screen can be faded away during a transition.
        /// </summary>
        [SerializeField]
        [SetComponentAttribute("./AdvMain/Stage/BackRawImage")]
        RawImage _backRawTexture;
        /// <summary>
        /// Full-screen overlay. InitProcess sets it opaque or clear depending on advMode,
        /// initFixImageScene prepares its colour, mask and sprite, and execFixImageScene animates
        /// its shader range.
        /// </summary>
        [SerializeField]
        [SetComponentAttribute("./AdvMain/Stage/FadeRawImage")]
        MaterialHandler _FixImage;

        // 設定データ

        public AdvDataControlUser controlData
        {
            get
            {
                // Returns null when no GameDataSaveSet instance exists; the play position, file
                // names, jump targets and lock flags used throughout this class all come from this
                // object.
                return GameDataSaveSet.Instance == null ? null : GameDataSaveSet.Instance.advDataControlUser;
            }
        }

        public AdvDataControlSystem systemData
        {
            get
            {
                // Holds the read log, selection log, image and BGM logs, and the scene-skip
                // records consulted by CheckDrawViewData.
                return SystemDataSet.Save.advDataControl;
            }
        }

        public AdvOptionDataSet options
        {
            get
            {
                return OptionSaveSet.Save.advOption;
            }
        }

        public bool editmode;
        /// <summary>
        /// The cut currently being processed, assigned only in CheckDrawViewData. At the top of
        /// each CutsNext pass it still refers to the previous cut, which is why that cut's
        /// call/return request is handled there.
        /// </summary>
        [NonSerialized]
        public ViewControlData stage;
        /// <summary>
        /// Parsed scenario from ScenarioLoad; it keeps its previous value when the asset cannot be
        /// loaded.
        /// </summary>
        [NonSerialized]
        public ViewControlRoot cutdata;

        /// <summary>
        /// True while execViewTxt or execViewSelector is writing to the window; execSceneView skips
        /// the text write when it is already set.
        /// </summary>
        public bool isTextView = false;
        /// <summary>
        /// Rebuilt for every selector cut from the enabled choices only, so the index passed to
        /// onSelected refers to this list, not to stage.select.
        /// </summary>
        [NonSerialized]
        public List<ViewSelectData> enableSelectors = null;

        /// <summary>
        /// Absolute deadline in Time.realtimeSinceStartup seconds; for example, a text shown at
        /// 12.0 with autoModeTime 3 gives 15.0, and the standby state advances once the clock
        /// reaches it.
        /// </summary>
        float _autoModeExecTime = 0;
        /// <summary>
        /// Set while the current cut's voice is playing, so auto mode waits for the voice to finish
        /// before the auto timer is checked.
        /// </summary>
        public bool _autoModeIsVoice = false;

        [SerializeField]
        [SetComponentAttribute("./AdvMain")]
        AdventureDataControl _advDataControl;

        /// <summary>
        /// Keeps the last non-empty fileTag, so later cuts with an empty tag are still checked by
        /// sceneSkipCheck under the scene they belong to.
        /// </summary>
        private string _tagBuff = string.Empty;

        public bool TextReadMode=false;
        /// <summary>
        /// Result of SetReadLog for the current cut; it decides whether text and choices use the
        /// read colour and feeds TestSkipMode.
        /// </summary>
        private bool _logSetter = false;

        [SerializeField]
        private bool _jumpStop;
        /// <summary>
        /// IsSkipMode is recalculated for each cut in CutsNext from the controlData lock flags, so
        /// setting it directly lasts only until the next cut.
        /// </summary>
        public bool IsSkipMode = false;
        public bool IsAutoMode = false;
        public bool IsJumpMode = false;
        public bool IsJumpingMode = false;





        /// <summary>
        /// Only start, cut and next do work in UpdateMainLoop, and standby polls auto mode. Execute
        /// is an idle state set before yielding to a coroutine or before waiting for a callback, so
        /// nothing happens until some other code writes a new status.
        /// </summary>
        public enum MainLoopStatus
        {
            start,      // 実行開始
            cut,        // カットタグ実行
            next,       // カット遷移
            execute,    // 排他処理
            end,        // 終了
            standby,    // カット選択待ち状態
            pre,        // カットスキップ判定
        }

        /// <summary>
        /// Written both by the loop and by UI callbacks (OnNext, OnCutNext, onSelected,
        /// OnSkipMode), so the loop reads the latest value on each frame.
        /// </summary>
        MainLoopStatus _mainLoopStatus;
        public MainLoopStatus LoopStatus
        {
            get
            {
                return _mainLoopStatus;
            }
        }

        ///カット実行準備フラグ
        public bool CutStandby;
        ///ウィンドウ内テキストカウンター
        public bool textCounterEnable =false;

        /// <summary>
        /// Text colour for cuts already read, used only when the skipModeColor option is on.
        /// </summary>
        [SerializeField]
        private Color _tagdColor;
        /// <summary>
        /// Colour of choices already picked at this file and index, according to the selection log.
        /// </summary>
        [SerializeField]
        private Color _selectColor;


        /// <summary>
        /// Handle to the running main loop, kept so a restart or destroy can stop it and at most
        /// one loop runs.
        /// </summary>
        Coroutine _task = null;


        /// <summary>
        /// Clears the skip, auto and jump modes so none of them carries over into a new scene
        /// object.
        /// </summary>
        private void Awake()
        {
            IsSkipMode = false;
            IsAutoMode = false;
            IsJumpMode = false;
            Debug.Log(StringExtensions.Magenta("AdventureDataModel.Awake"));
        }
        // Use this for initialization
        private void Start()
        {
            // When the user data reports it is loaded, its lock is released through
            // SetLockRelease.
            if (controlData.isLoaded)
            {
                controlData.SetLockRelease();
            }
            
            Debug.Log(StringExtensions.Magenta("AdventureDataModel.Start"));
        }

        // Update is called once per frame
        void Update()
        {
        }
        /// <summary>
        /// Stops the main loop coroutine if one was started.
        /// </summary>
        public void OnDestroy()
        {
            if (_task != null)
            {
                StopCoroutine(_task);
            }
        }
        /// <summary>
        /// Must run before the first cut is drawn. In simple mode the overlay is hidden; otherwise
        /// it covers the stage in black until execSceneView disables it for the first cut.
        /// </summary>
        public void InitProcess()
        {

            // アドベンチャーオプション不透明度変更処理
            if (controlData.advMode == AdvMode.simple)
            {
                _FixImage.image.color = Color.clear;
                _FixImage.targetEnabled = false;
            }
            else
            {
                _FixImage.image.color = Color.black;
                _FixImage.targetEnabled = true;
            }
        }

        public void OnStartAvg()
        {
            // 擬似デリゲート処理
            Debug.Log("onStartAvg.jumplabel= " + controlData.jumplabel);
            // Looks the event class up by its full name; without an assembly name, Type.GetType
            // searches only the calling assembly and the core library. When the type is not found,
            // the base class is used, so event names have no user handler.
            Type type2 = Type.GetType("CoreSystem.AdvSystem.AdvEventUser");
            if (type2 != null)
            {
                _advEventUser = System.Activator.CreateInstance(type2) as AdvEventUserBase;
            }
            else
            {
                _advEventUser = new AdvEventUserBase();
            }
            Debug.Log(StringExtensions.Params("onStartAvg._advEventUser({0})= {1}", type2, _advEventUser));
            

            // Starting again resets the state to start and stops any earlier loop, so restarting
            // from a new file does not run two loops at once.
            _mainLoopStatus = MainLoopStatus.start;
            if (_task != null)
            {
                StopCoroutine(_task);
            }
            _task = StartCoroutine(UpdateMainLoop());
        }

        /// <summary>
        /// Handles one status per frame because of the trailing yield. Once the status becomes end,
        /// it calls RestorModalGoNode with the jump option of the last cut processed.
        /// </summary>
        IEnumerator UpdateMainLoop()
        {

            while (_mainLoopStatus != MainLoopStatus.end)
            {
                switch (_mainLoopStatus)
                {
                case MainLoopStatus.start:
                    // Releases the modal lock that execSceneView sets while waiting for a click.
                    CoreModalControl.Instance.SetLock(false);
                    _mainLoopStatus = MainLoopStatus.execute;
                    // In normal play the jump lock is forced on only when sceneJump is enabled and
                    // at least one scene-skip count is above zero; for example, sceneSkipS 0,
                    // sceneSkipH 2 and sceneJump true give true, and otherwise the stored value is
                    // kept. Recollection mode always clears it.
                    if(!(controlData.RecollectionMode)){
                        controlData.LockJumpButton =
                            (options.sceneSkipS <= 0 && options.sceneSkipH <= 0) || !options.sceneJump ? controlData.LockJumpButton : true;
                    }
                    else
                    {
                        controlData.LockJumpButton =  false;
                    }
                    IsJumpMode = controlData.LockJumpButton;
                    // When RootManager has not started, scene jumping is switched off completely.
                    if(RootManager.RootManager.isStart){
                        IsJumpMode = controlData.LockJumpButton;
                    }else{
                        controlData.LockJumpButton = false;
                        IsJumpMode = false;
                    }
                    // The scenario must be loaded and its character bundles mounted before the
                    // first cut is read.
                    yield return CutsStart();
                    CutStandby = true;
                    _mainLoopStatus = MainLoopStatus.cut;

                    break;
                case MainLoopStatus.cut:
                    CoreModalControl.Instance.SetLock(false);
                    // Turns jump mode back on for each cut while the lock flag still asks for it.
                    if (!IsJumpMode && controlData.LockJumpButton)
                    {
                        IsJumpMode = true;

                    }

                    // The status is set to execute before yielding, so CutsNext and execSceneView,
                    // or a callback, can choose the next status; if none does, the loop stays
                    // idle.
                    _mainLoopStatus = MainLoopStatus.execute;
                    yield return CutsNext();
                    break;
                case MainLoopStatus.next:
                    _mainLoopStatus = MainLoopStatus.execute;
                    // GoNext runs synchronously and ends by setting the status to cut.
                    GoNext();
                    break;
                case MainLoopStatus.standby:
                    // Auto advance applies only while a text is waiting for a click; selectors and
                    // scene skips are never auto-advanced.
                    if (IsAutoMode && controlData.stageStatus == AdvStageStatus.clickWaits)
                    {
                        if (_autoModeIsVoice)
                        {
                            if (!SoundManager5.Instance.IsVoicePlay())
                            {
                                _autoModeIsVoice = false;
                            }
                        }
                        else
                        {
                            UiBase.autoBarFillAmount = Time.realtimeSinceStartup / (_autoModeExecTime);

                            // When the deadline passes, the timer is cleared so a later cut starts
                            // fresh, and the loop advances as if clicked.
                            if (Time.realtimeSinceStartup >= _autoModeExecTime)
                            {
                                OnResetAutoMode();
                                _mainLoopStatus = MainLoopStatus.next;
                              
                            }
                        }
                    }
                    break;
                case MainLoopStatus.execute:

                    break;

                }
                yield return null;
            }

            // Reached only after the status becomes end, either through the QUIT label or when the
            // last cut of a file finishes with no pending call to return to.
            CoreModalControl.Instance.RestorModalGoNode(stage.jumpOtption);

        }

        /// <summary>
        /// Ends any movement still running before the next cut. With MoveActionEnable off, every
        /// tween is pushed to its final state; otherwise the tweens are stopped where they are.
        /// </summary>
        void GoNext()
        {
            if (!options.MoveActionEnable)
            {
                // 持ってるテクスチャを完了状態にする処理 
                for (int i = 0; i < BackStage.bgSprites.Length; i++)
                {
                    BackStage.bgSprites[i].stopTweenNext();
                }
                for (int i = 0; i < CharsStage.Sprites.Length; i++)
                {
                    CharsStage.Sprites[i].stopTweenNext();
                }
                MainCamera.moveControl.stopTweenNext();
            }
            else
            {
                // 持ってるテクスチャを停止する処理 
                for (int i = 0; i < BackStage.bgSprites.Length; i++)
                {
                    BackStage.bgSprites[i].stopTween();
                }
                for (int i = 0; i < CharsStage.Sprites.Length; i++)
                {
                    CharsStage.Sprites[i].stopTween();
                }
                MainCamera.moveControl.stopTween();
            }
            OnCutsEnd();
        }

        /// <summary>
        /// Advances to the next cut index and asks the loop to process it; GoNext and onSelected
        /// both finish through this method.
        /// </summary>
        public void OnCutsEnd()
        {
            controlData.indexNum += 1;
            _mainLoopStatus =  MainLoopStatus.cut ;

        }


        /// <summary>
        /// Adds the language suffix to the scenario name before loading. For example, "ch01" with
        /// language "en" becomes "ch01_en", while "ch01_a", an empty language and "jp" leave the
        /// name unchanged. The bundle is then mounted as "scenario/" plus that name and its text is
        /// parsed as JSON.
        /// </summary>
        public IEnumerator ScenarioLoad(string fn)
        {

            if(PlayerPrefs.HasKey("CoreSystem_LanguageMode")){

                var lang = PlayerPrefs.GetString("CoreSystem_LanguageMode");
                if(fn.IndexOf("_") == -1 && !string.IsNullOrEmpty(lang) && lang != "jp"){
                    fn = string.Format("{0}_{1}",fn,lang);
                }
            }
            var rec = "scenario/" + fn;  
            yield return AssetLoad.AssetBundleMount(rec);
            var txt = AssetLoad.LoadToUnMount<TextAsset>(rec);
            if (txt != null)
            {
                cutdata = BinaryLoad.JsonToObject<ViewControlRoot>(txt.text);
            }


        }


        /// <summary>
        /// Stops voice, ambient sound and sound effects from the previous scene, and clears skip
        /// mode at scene start when the skipModeScene option is on.
        /// </summary>
        IEnumerator CutsStart()
        {
            Debug.Log("AdventureDataModel.CutsStart");
            SoundManager5.Instance.StopVoice();
            SoundManager5.Instance.StopAtoms();
            SoundManager5.Instance.StopSound();
            if (options.skipModeScene && IsSkipMode)
            {
                OnSkipFalse(false);
            }

            // A jump label of "scene" keeps the current cutdata and reloads nothing.
            if (controlData.jumplabel != "scene")
            {
                Debug.Log("AdventureDataModel.ScenarioLoad = " + controlData.filename);
                yield return ScenarioLoad(controlData.filename);
                if (cutdata != null)
                {

                    Debug.Log(StringExtensions.Params("AdventureDataModel.StartIndex = {0}",controlData.indexNum));
                    // Clamps a saved index that points past the end of the file; for example, 12
                    // with 10 cuts becomes 9.
                    controlData.indexMax = cutdata.Count;

                    if (controlData.indexNum >= controlData.indexMax)
                    {
                        controlData.indexNum = controlData.indexMax - 1;
                    }

                    if (!string.IsNullOrEmpty(cutdata.fileEvent))
                    {
                        Debug.Log("AdventureDataModel.OnLoadEvent = " + cutdata.fileEvent);
                        // Trailing semicolons are removed before splitting, so "a;b;" calls a and
                        // then b; each call gets the Load type and a selection of -1.
                        var f = cutdata.fileEvent.TrimEnd(';').Split(';');
                        for (int i = 0; i < f.Length; i++)
                        {
                            _advEventUser.CallFunction(f[i], new object[] { cutdata, null, -1, EventClassBase.EventType.Load });
                        }
                    }

                    // Collects each distinct bundle name from asset entries that contain "char",
                    // taking the part before '@'. "char01@face" and "char01@body" both mount
                    // "char01" once.
                    var cl = new List<string>();
                    for (int i = 0; i < cutdata.assets.Count; i++)
                    {
                        if (cutdata.assets[i].Contains("char"))
                        {
                            var ps = cutdata.assets[i].Split('@');
                            if (!cl.Contains(ps[0]))
                            {
                                cl.Add(ps[0]);
                            }
                        }
                    }


                    for (int i = 0; i < cl.Count; i++)
                    {
                        yield return AssetLoad.AssetBundleMount(cl[i]);
                    }

                }
            }

        }

        /// <summary>
        /// The loop body runs once for each cut that is not drawn and stops after drawing one cut
        /// or hitting a jump. stack keeps standby when the status chosen by execSceneView should
        /// stand, and becomes start or end to override it.
        /// </summary>
        public IEnumerator CutsNext()
        {
            // cutdata 実データ
            // Viewcontrol.Data データ個別のコントロール
            var stack = MainLoopStatus.standby;
            while (cutdata.Count > controlData.indexNum)
            {
                if(options.VoiceCutEnable){
                    SoundManager5.Instance.StopVoice();
                }
                Debug.Log(StringExtensions.Monitor("CutsNext = {0}/{1}",controlData.indexNum, cutdata.count));


                // The label "QUIT" ends playback without drawing anything more.
                if (controlData.jumplabel != "QUIT")
                {

                    // controlCall 1 pushes the current file and index and marks the play as inside
                    // a call; controlCall 2 pops the saved position when the call stack is
                    // enabled. Resetting it to 0 makes each request take effect only once.
                    if (stage != null)
                    {
                        if (stage.controlCall == 1)
                        {
                            controlData.stackCall(controlData.filename, controlData.indexNum, controlData.IsCall);
                            controlData.IsCall = true;

                        }
                        else if (controlData.IsEnableCallStack && stage.controlCall == 2)
                        {
                            var svcs = controlData.returnCall();
                            controlData.jumpfile = svcs.file;
                            controlData.indexNum = svcs.index;
                            controlData.IsCall = svcs.isCall;
                            
                        }
                        stage.controlCall = 0;
                    }

                    // A pending file jump moves to that file and returns to start; CutsStart then
                    // reloads it and clamps the current index. Any jump label set at the same time
                    // is applied on the next pass.
                    if (!string.IsNullOrEmpty(controlData.jumpfile))
                    {
                        controlData.filename = controlData.jumpfile;
                        controlData.jumpfile = string.Empty;
                        stack = MainLoopStatus.start;
                        break;
                    }


                    // Label jumps are resolved within the current file through
                    // cutdata.seekLabelIndexD.
                    if (!string.IsNullOrEmpty(controlData.jumplabel))
                    {
                        controlData.indexNum = seekLabelIndex(controlData.jumplabel);
                        controlData.jumplabel = string.Empty;

                    }


                    if (cutdata.Count > controlData.indexNum)
                    {
                        // The skip button lock forces skip; otherwise LockSkipControl decides, and
                        // jump mode always turns skip off. A positive LockSkipAuto forces skip
                        // until the index reaches it: with 20, cuts 5 to 19 are skipped, and at 20
                        // the value becomes -1 and skip ends.
                        if(controlData.LockSkipButton){
                            IsSkipMode = true;
                        }else{
                            IsSkipMode = controlData.LockSkipControl;
                        }
                        if(IsJumpMode){
                            IsSkipMode = false;
                        }
                        if (controlData.LockSkipAuto > 0)
                        {
                            if (controlData.indexNum < controlData.LockSkipAuto)
                            {
                                IsSkipMode = true;
                            }
                            else
                            {
                                controlData.LockSkipAuto = -1;
                                IsSkipMode = false;
                            }
                        }
                        if(IsSkipMode){
                            SoundManager5.Instance.StopVoice();
                            SoundManager5.Instance.StopVoiceBack();
                            SoundManager5.Instance.StopAtoms();
                            SoundManager5.Instance.StopSound();
                        }

                        // Auto mode follows its lock flag only when not skipping, so a skipping
                        // cut keeps the previous auto state.
                        if (IsSkipMode == false)
                        {
                            IsAutoMode = controlData.LockAutoButton;
                        }

                        textCounterEnable = false;
                        // Loads stage and decides whether the cut is drawn. This runs before
                        // SetReadLog marks the cut read, so the unread check inside it sees the
                        // state before this visit.
                        bool cdd = CheckDrawViewData();
                        // A cut tagged with saveTagControl records its scene for the scene-skip
                        // check and the scene log.
                        if (stage != null && stage.fileTag.IndexOf("saveTagControl;") != -1)
                        {
                            Debug.Log(StringExtensions.Red("saveTagControl;"));
                            systemData.sceneSkipSave(stage.fileTag, options);
                            controlData.SetSceneLog(stage.fileTag);
                            
                        }

                        _logSetter = systemData.SetReadLog(controlData.filename, controlData.indexNum);

                        // A drawn cut waits one frame and then runs the whole presentation. A
                        // control-only or scene-skipped cut advances the index and the loop
                        // continues, which also applies that cut's jump label or file.
                        if (cdd)
                        {
                            /*　描写処理用のコルーチン */
                            yield return null;
                            yield return execSceneView();

                            break;
                        }
                        else
                        {
                            controlData.indexNum += 1;
                            yield return null;
                            continue;
                        }

                    }

                }
                else
                {
                    controlData.jumplabel = string.Empty;
                    stack = MainLoopStatus.end;
                }
                // Reached when the QUIT label was handled or a label seek left the index past the
                // last cut.
                break;
            }
            // Past the last cut, a pending call returns to the saved file and index through start;
            // otherwise playback ends.
            if (cutdata.Count <= controlData.indexNum)
            {

                if (controlData.IsCall)
                {
                    var svcs = controlData.returnCall();

                    controlData.jumpfile = string.Empty;
                    controlData.filename = svcs.file;
                    controlData.indexNum = svcs.index;
                    controlData.IsCall = svcs.isCall;

                   _mainLoopStatus = MainLoopStatus.start;
                }
                else
                {
                    controlData.jumplabel = string.Empty;
                    _mainLoopStatus = MainLoopStatus.end;
                }


            }

            else
            {
                // Overrides the status only for file jumps (start) or QUIT (end); otherwise the
                // status set by execSceneView stays.
                if (stack != MainLoopStatus.standby)
                {
                    _mainLoopStatus = stack;
                }
            }

           var rm = GameDataSaveSet.Instance.rootManagerSaveSet;
            
            if (rm.SaveSubName != string.Empty)
            {
                UiBase.ShowSceneJumpName(rm.SaveName + " " + rm.SaveSubName);
            }
        }

        /// <summary>
        /// Runs the drawing steps in a fixed order. The old screen is copied to the front image
        /// before the stage changes, so a transition can dissolve from it. The stage is then set,
        /// the transition or fix overlay played, sounds and movement started, and the cut ends in
        /// selector wait, click wait, or immediate advance.
        /// </summary>
        IEnumerator execSceneView()
        {

            if (!stage.select_enable)
            {
                UiBase.CanvasWindow.SetText(string.Empty, string.Empty);
            }
            _FixImage.targetEnabled = false;
            _fontRawTexture.targetEnabled = false;
            UiBase.CanvasFixEffect.enabled = false;

            UiBase.NoneWaits();
            // Must come before SetViewDataStage: the snapshot has to capture the previous cut's
            // picture.
            yield return snapScreen2();
            if (stage.effect.fix_enable)
            {
                yield return initFixImageScene();
            }
            yield return (SetViewDataStage(IsSkipMode));

       

            // 画面まるごと処理
            if (stage.effect.transfx_enabled && (!IsSkipMode && options.MoveActionEnable))
            {
                yield return execTransScene();
            }else {
                execTransSceneEnd();
            }
            if (stage.effect.fix_enable && (!IsSkipMode && options.MoveActionEnable))
            {
                execFixImageScene();
            }

            // While skipping, no sound effects, system sound, ambient sound or back voice of the
            // cut play.
            if(!IsSkipMode){
                yield return execSoundPlay(options.MoveActionEnable);
            }


            if (!IsSkipMode && options.MoveActionEnable)
            {
                execMovePlay();
                // preWait is in real seconds, so it is not affected by Time.timeScale.
                yield return new WaitForSecondsRealtime(stage.preWait);
            }

            yield return new WaitForEndOfFrame();

            // Choices leave the loop in standby, and onSelected advances it when a choice is made.
            if (stage.select_enable)
            {
                execViewSelector();
                Debug.Log(controlData.stageStatus);
                UiBase.onClickSelectWait();


            }
            else if(stage.window_enable && !string.IsNullOrEmpty(stage.window.GetText(0)))
            {
                UiBase.onClickTextWait();
                if (!isTextView)
                {
                    yield return execViewTxt(IsSkipMode);

                }
                // While skipping, the text is shown and the loop advances straight away without
                // waiting for a click.
                if (IsSkipMode || controlData.LockSkipControl)
                {
                    controlData.stageStatus = AdvStageStatus.clickSkip;
                    _mainLoopStatus = MainLoopStatus.next;
                    yield break;
                }


                if (IsAutoMode)
                {
                    // The auto deadline is set after the text has finished being written, so the
                    // wait starts when the text is complete.
                    _autoModeExecTime = Time.realtimeSinceStartup + options.autoModeTime;
                }

                // Locks modal input while waiting for the click; the start and cut states unlock
                // it again.
                CoreModalControl.Instance.SetLock(true);
                controlData.stageStatus = AdvStageStatus.clickWaits;


                UiBase.OnClickWait(!IsAutoMode);

            }else{
                // A cut without choices or text advances by itself unless stepMode holds it.
                if (!stepMode)
                {
                    _mainLoopStatus = MainLoopStatus.next;
                }
                yield break;
            }
            _mainLoopStatus = MainLoopStatus.standby;

        }


        /// <summary>
        /// Returns false for control-only cuts or when a scene skip suppresses drawing. It also
        /// copies the cut's jump label and file into controlData, where the next CutsNext pass
        /// applies them. A pre event's result n selects preEvent.label[n] as the jump label when it
        /// is within range.
        /// </summary>
        bool CheckDrawViewData()
        {
            controlData.stageStatus = AdvStageStatus.CheckDrawViewData;
            stage = cutdata.cuts[controlData.indexNum];
            if (!string.IsNullOrEmpty(stage.fileTag) && _tagBuff != stage.fileTag)
            {
                _tagBuff = stage.fileTag;
            }

            bool mv = !stage.controlCut;

            GameDataSaveSet.Instance.rootManagerSaveSet.SaveSubName = stage.subTitle;
            controlData.jumplabel = stage.jumplabel;
            controlData.jumpfile = stage.jumpfile;
            if (stage.preEvent != null)
            {
                var n = executeEvent(stage.preEvent, EventClassBase.EventType.Pre, -1);
                if (n > -1 && n < stage.preEvent.label.Count)
                {
                    controlData.jumplabel = stage.preEvent.label[n];
                }
            }

            if (!string.IsNullOrEmpty(controlData.jumplabel))
            {
                Debug.Log("setViewDataExec.controlData.jumplabel= " + controlData.jumplabel);
            }


            // In jump mode, sceneSkipCheck decides whether this part of the scene may be jumped
            // over. If it may, each non-choice cut is not drawn, all sound stops and the jump
            // notice is shown. Choices are always shown, and once the check fails, jump mode is
            // switched off.
            if (IsJumpMode && !IsAutoMode)
            {

                if (!GameDataSaveSet.Instance.advDataControlUser.RecollectionMode && !controlData.LockJump && systemData.sceneSkipCheck(_tagBuff, options, controlData.filename, controlData.indexNum, false))
                {
                    OnSkipFalse(false);
                    if (!stage.select_enable)
                    {
                        // 分岐肢中はシーンスキップボタンは被らない。
                        var rm = GameDataSaveSet.Instance.rootManagerSaveSet;
                        string subInfo = string.Empty;
                        if (rm.SaveSubName != string.Empty)
                        {
                            subInfo = rm.SaveName + " " + rm.SaveSubName;
                        }
                        mv = false;
                        SoundManager5.Instance.StopAll();
                        UiBase.ShowSceneJump(true, subInfo);
                        IsJumpingMode = true;
                        controlData.stageStatus = AdvStageStatus.sceneSkip;
                    }
                    else
                    {
                        UiBase.ShowSceneJump(false, string.Empty);
                        IsJumpingMode = false;
                    }
                }
                else
                {
                    UiBase.ShowSceneJump(false, string.Empty);
                    IsJumpingMode = false;
                    OnSkipFalse(false);
                    OnSceneJumpStop();
                }
            }
            else if (options.skipModeSelect && stage.select_enable && IsSkipMode)
            {
                //連続既読時は選択肢で停止
                OnSkipFalse(false);
            }

            else if (!systemData.GetReadLog(controlData.filename, controlData.indexNum) && !options.skipModeType && IsSkipMode)
            {
                // 未読時
                OnSkipFalse(false);
            }

            return mv;
        }



        /// <summary>
        /// skp makes every element snap to its final state; it is true when skipping or when the
        /// movement option is off.
        /// </summary>
        IEnumerator SetViewDataStage(bool skip)
        {
            controlData.stageStatus = AdvStageStatus.SetViewDataStage;
            bool skp = skip || (!options.MoveActionEnable);
            /************************************************/
            //	背景
            /************************************************/
            if (stage != null)
            {
                for (int i = 0; i < stage.bgimage.Count; i++)
                {
                    // Background images whose path contains the saved-image folder are logged by
                    // file name without extension; for example, ".../cg01.png" is logged as
                    // "cg01".
                    if (stage.bgimage[i].image.IndexOf(options.savedImageDir) != -1)
                    {
                        systemData.SetImageLog(System.IO.Path.GetFileNameWithoutExtension(stage.bgimage[i].image));
                    }
                }

                // The background is set and awaited before the characters are placed.
                yield return BackStage.IESetBGSprite(stage.bgimage, false, skp);
                /************************************************/
                // キャラ表示
                /************************************************/
                CharsStage.SetSubSprite(stage.subimage, false, skp);
                controlData.xmlbase.CharSetting(stage.mainimage);
                CharsStage.SetSprite(stage.mainimage, false, skp);

                // カメラ

                if (skp)
                {
                    MainCamera.moveControl.setData2Transform(stage.camrrapos);
                }
                else
                {
                    // Camera position is applied at once when skipping, and moved otherwise.
                    MainCamera.moveControl.updateCam2Transform(stage.camrrapos);
                }

                if (stage.effect.cam_efx.enable)
                {
                    MainCamera.SetCameraEfx(stage.effect);
                }
                else
                {
                    MainCamera.SetCameraEfx(null);
                }
                if (stage.window != null)
                {
                    if (stage.window.faceeffect != null)
                    {
                        // With sync on, the face camera copies the main camera effect, and its
                        // enable flag is overwritten to match, so the stored window data changes
                        // too.
                        if (stage.window.faceeffect.sync)
                        {
                            stage.window.faceeffect.enable = stage.effect.cam_efx.enable;
                            FaceCamera.SetCameraEfx(stage.effect.cam_efx);
                        }
                        else if (stage.window.faceeffect.enable)
                        {
                            FaceCamera.SetCameraEfx(stage.window.faceeffect);
                        }
                        else
                        {
                            FaceCamera.SetCameraEfx(null);
                        }
                    }
                    else
                    {
                        FaceCamera.SetCameraEfx(null);
                    }
                }


                if (stage.effect.fixdis_enabled)
                {
                    MainCamera.SetEfx(stage.effect);
                }
                else
                {
                    MainCamera.SetEfx(null);
                }

                if (stage.window != null)
                {
                    if (stage.window.faceimage_enable)
                    {
                        controlData.xmlbase.CharFaceSetting(stage.window.face, true);
                        controlData.xmlbase.CharFacePosSetting(stage.window.face);
                        UiBase.CanvasWindow.SetAutoFaceImage(stage.window);
                    }
                    // The face image switch is applied whenever window data exists, even when the
                    // window itself is hidden.
                    UiBase.CanvasWindow.SetFaceImageEnable(stage.window.faceimage_enable);
                    if (stage.window_enable)
                    {
                        UiBase.SetWindowAlpha(options.windowAlpha);
                        UiBase.windowShow(skip);
                        UiBase.CanvasWindow.SetWindowImage(stage.window.windowimage);
                    }
                    else
                    {
                        UiBase.windowHide();
                    }
                }
                else
                {
                    UiBase.windowHide();
                }

            }

            // The audio block runs outside the stage null check. An empty BGM file stops the music
            // after the given delay, a different file is loaded and played, and the same file
            // keeps playing. The fade is 0.3 s, or 0 when skipping, and restor selects mode 2
            // instead of 0.
            if (stage.audio.bgm != null)
            {
                if (string.IsNullOrEmpty(stage.audio.bgm.file))
                {
                    SoundManager5.Instance.StopBgm(stage.audio.bgm.delay);
                }
                else if (!string.IsNullOrEmpty(stage.audio.bgm.file) && SoundManager5.Instance.bgm.file != stage.audio.bgm.file)
                {
                    var rec = stage.audio.bgm.file;
                    yield return AssetLoad.AssetBundleMount(rec);
                    var bgmAudioClip = AssetLoad.LoadToUnMount<AudioClip>(rec);
                    if (bgmAudioClip != null){
                        SoundManager5.Instance.PlayBgm(bgmAudioClip, stage.audio.bgm.file, !stage.audio.bgm.restor ? 0 : 2, !skip ? 0.3f : 0f);
                    }
                }
            }
            if (stage.audio.bgm != null && !string.IsNullOrEmpty(stage.audio.bgm.file))
            {
                systemData.SetBgmLog(stage.audio.bgm.file);
            }
            if (stage.audio.voicestop)
            {
                SoundManager5.Instance.StopVoice();
            }
            if (stage.audio.soundstop)
            {
                SoundManager5.Instance.StopSound();
            }

        }


        /// <summary>
        /// Clicks count only while waiting in standby, so a click during drawing is ignored.
        /// </summary>
        public void OnNext()
        {
            if (_mainLoopStatus == MainLoopStatus.standby)
            {
                _mainLoopStatus = MainLoopStatus.next;
            }
        }

        /// <summary>
        /// Completes any running text tweens and forces the next cut whatever the current status
        /// is.
        /// </summary>
        public void OnCutNext()
        {
            UiBase.CanvasWindow.CanvasText.DOComplete(false);
            _mainLoopStatus = MainLoopStatus.cut;
        }

        /// <summary>
        /// Writes the name and text of the cut into the window. The log receives the raw text
        /// before semicolons become line breaks. The voice starts before the typing begins, and the
        /// typing can be cut short by clearing textCounterEnable.
        /// </summary>
        IEnumerator execViewTxt(bool skip)
        {
            controlData.stageStatus = AdvStageStatus.execViewTxt;
            isTextView = true;
            if (stage.window_enable)
            {
                // xmlbase chooses the displayed name and the text index from the window tag.
                var names = controlData.xmlbase.NameSetting(stage.window.tag, stage.window.name);
                var texts = stage.window.GetText(controlData.xmlbase.GetTxtId(stage.window.tag));

                UiBase.CanvasWindow.CanvasText.fontSize = (float)stage.window.textsize;
                UiBase.CanvasWindow.CanvasText.text = string.Empty;
                UiBase.CanvasWindow.SetName(names);
                UiBase.CanvasWindow.SetNamePlateImage(0);

                if(_logSetter){
                    if (options.skipModeColor)
                    {
                        UiBase.CanvasWindow.SetColor(_tagdColor);
                    }
                    else
                    {
                        UiBase.CanvasWindow.SetColor(Color.white);
                    }
                }else{
                    UiBase.CanvasWindow.SetColor(Color.white);
                }

                string voicef = string.Empty;
                int voicec = -1;
                if(stage.audio.voice != null && !string.IsNullOrEmpty(stage.audio.voice.file)){
                    voicef = stage.audio.voice.file;
                    voicec = stage.audio.voice.channel;
                }


                _advDataControl.AdvCanvasLogHandler.SetLog(names, texts,voicef,voicec);

                if (texts.Length > 0)
                {
                    texts = texts.Replace(";", "\n");
                }
             


                _autoModeIsVoice = false;
                // Voice plays only when not skipping. The back voice is muted when its tag matches
                // this voice's tag or is "all".
                if(!skip && stage.audio.voice != null && !string.IsNullOrEmpty(stage.audio.voice.file)){

                    SoundManager5.Instance.StopVoice();
                    if(stage.audio.voiceback != null && stage.audio.voiceback.tag != string.Empty){
                        var x = stage.audio.voice.tag == stage.audio.voiceback.tag || stage.audio.voiceback.tag == "all";
                        SoundManager5.Instance.MuteVoiceBack(x);
                    }


                     controlData.xmlbase.CharVoiceSetting(stage.audio.voice);
                     // The voice is loaded and played only when GetVolPlayVoice allows it for the
                     // channel; only then does auto mode wait for the voice.
                     if(SoundManager5.Instance.GetVolPlayVoice(stage.audio.voice.channel)){
                        var rec = stage.audio.voice.file;
                        yield return AssetLoad.AssetBundleMount(rec);
                        var audioClip = AssetLoad.LoadToUnMount<AudioClip>(rec);
                        SoundManager5.Instance.PlayVoice(
                            audioClip, stage.audio.voice.file, true, stage.audio.voice.channel
                        );

                        _autoModeIsVoice = true;
                        yield return null;
                     }
                }

                if (!skip && options.textSpeeds > 0)
                {
                    // Seconds per character: (1/30) × textSpeeds × 0.1. With textSpeeds 5 that is
                    // about 0.0167 s, so 60 characters take 1 s. The number of visible characters
                    // grows in proportion to the elapsed time.
                    float kt = (1.0f / 30.0f) * (options.textSpeeds * 0.1f);
                    float tm = (texts.Length) * kt;
                    UiBase.CanvasWindow.CanvasText.text = texts;
                    float wtm = 0;
                    UiBase.CanvasWindow.CanvasText.maxVisibleCharacters = 0;
                    textCounterEnable = true;
                    // OnSkipMode clears textCounterEnable, which ends the typing at once; the full
                    // text is then shown.
                    while (wtm < tm && textCounterEnable)
                    {

                        UiBase.CanvasWindow.CanvasText.maxVisibleCharacters = Mathf.FloorToInt(texts.Length * (wtm / tm));

                        wtm += Time.deltaTime;
                        yield return null;
                    }
                    UiBase.CanvasWindow.CanvasText.text = texts;
                    UiBase.CanvasWindow.CanvasText.maxVisibleCharacters = 256;
                    textCounterEnable = false;
                }
                else
                {

                    UiBase.CanvasWindow.CanvasText.text = texts;
                    UiBase.CanvasWindow.CanvasText.maxVisibleCharacters = 256;
                    yield return null;
                }
                isTextView = false;
            }
            else
            {
                UiBase.windowHide();
                isTextView = false;
            }
        }

        /// <summary>
        /// Shows the window text and one button for each enabled choice, in order. Choices already
        /// picked at this file and index use _selectColor.
        /// </summary>
        void execViewSelector()
        {
            controlData.stageStatus = AdvStageStatus.execViewSelector;
            isTextView = true;
            UiBase.windowShow(false);

            UiBase.CanvasWindow.SetTexts(stage.window, controlData.xmlbase.GetTxtId(stage.window.tag));
            if(_logSetter){
                if (options.skipModeColor)
                {
                    UiBase.CanvasWindow.SetColor(_tagdColor);
                }
                else
                {
                    UiBase.CanvasWindow.SetColor(Color.white);
                }
            }else{
                UiBase.CanvasWindow.SetColor(Color.white);
            }
            if (enableSelectors == null)
            {
                enableSelectors = new List<ViewSelectData>();
            }
            else
            {
                enableSelectors.Clear();
            }

            for (int i = 0; i < stage.select.Count; i++)
            {
                if (stage.select[i] != null && stage.select[i].enable)
                {
                    enableSelectors.Add(stage.select[i]);
                }
            }

            _advDataControl.CanvasSelect.SelectReset();

            for (int i = 0; i < enableSelectors.Count; i++)
            {
                bool isRead = systemData.GetSelectLog(controlData.filename, controlData.indexNum, enableSelectors[i].id);
                _advDataControl.CanvasSelect.SetSelect(i, enableSelectors[i].text, !isRead ? Color.white : _selectColor);

            }

            // The selector is shown as a modal; onSelected is expected to receive the index of the
            // chosen button.
            CoreModalControl.Instance.ActiveModal(_advDataControl.CanvasSelect.gameObject);

            isTextView = false;


        }

        /// <summary>
        /// n indexes enableSelectors. It records the choice and sets a label jump, and writes
        /// filename directly rather than jumpfile; CutsNext only reloads on a non-empty jumpfile.
        /// The Select event gets the choice id, and OnCutsEnd moves on to the next cut, where the
        /// label is applied.
        /// </summary>
        public void onSelected(int n)
        {
            if (enableSelectors[n] != null)
            {

                systemData.SetSelectLog(controlData.filename, controlData.indexNum, enableSelectors[n].id);
                _advDataControl.CanvasSelect.SelectShow(false);
                if (!string.IsNullOrEmpty(enableSelectors[n].jumplabel))
                {
                    controlData.jumplabel = enableSelectors[n].jumplabel;
                }
                if (!string.IsNullOrEmpty(enableSelectors[n].jumpfile))
                {
                    controlData.filename = enableSelectors[n].jumpfile;
                }
                if (stage.preEvent != null)
                {
                    executeEvent(stage.preEvent, EventClassBase.EventType.Select, (int)enableSelectors[n].id);
                }
                OnCutsEnd();
            }

        }


        /// <summary>
        /// Stops the legacy Animation components on the camera, background and character objects,
        /// then plays any named clips. anime_wait 1, 2 or 3 waits for the camera, background or
        /// sprite clip length in real seconds, and any other value waits 0.
        /// </summary>
        IEnumerator execAnimePlay()
        {
            controlData.stageStatus = AdvStageStatus.execAnimePlay;
            var _cam = MainCamera.gameObject.GetComponent<Animation>();
            var _bg = BackStage.gameObject.GetComponent<Animation>();
            var _cha = CharsStage.gameObject.GetComponent<Animation>();
            _cam.Stop();
            _bg.Stop();
            _cha.Stop();
            if (!string.IsNullOrEmpty(stage.anime.camera_anime) || !string.IsNullOrEmpty(stage.anime.bg_anime) || !string.IsNullOrEmpty(stage.anime.sprite_anime))
            {
                if (!string.IsNullOrEmpty(stage.anime.camera_anime) && !_cam.isPlaying)
                {
                    _cam.Play(stage.anime.camera_anime);
                }

                if (!string.IsNullOrEmpty(stage.anime.bg_anime) && !_bg.isPlaying)
                {
                    _bg.Play(stage.anime.bg_anime);
                }

                if (!string.IsNullOrEmpty(stage.anime.sprite_anime) && !_cha.isPlaying)
                {
                    _cha.Play(stage.anime.sprite_anime);
                }

                if (stage.anime.anime_wait > 0)
                {
                    float waitLength = 0;
                    switch (stage.anime.anime_wait)
                    {
                    case 1:
                        waitLength = _cam[stage.anime.camera_anime].clip.length;
                        break;
                    case 2:
                        waitLength = _bg[stage.anime.bg_anime].clip.length;
                        break;
                    case 3:
                        waitLength = _cha[stage.anime.sprite_anime].clip.length;
                        break;
                    default:
                        waitLength = 0;
                        break;
                    }

                    yield return new WaitForSecondsRealtime(waitLength);
                }
            }
        }


        /// <summary>
        /// A tween starts only when the first move step has a positive moveTime. Sprites are
        /// addressed by the image id, and a character's sub sprite with the same id gets a colour
        /// tween as well.
        /// </summary>
        void execMovePlay()
        {
            controlData.stageStatus = AdvStageStatus.execMovePlay;
            for (var i = 0; i < stage.bgimage.Count; i++)
            {
                ViewImageData vimg = stage.bgimage[i];
                if (vimg == null) continue;
                if (stage.bgimage[i].moveData.Count > 0 && vimg.moveData[0].moveTime > 0)
                {
                    BackStage.bgSprites[vimg.id].setMoveTween(vimg);
                }
            }
            for (var i = 0; i < stage.mainimage.Count; i++)
            {
                if (stage.mainimage[i] == null) continue;
                if (stage.mainimage[i].moveData.Count > 0)
                {
                    ViewImageData vimg = stage.mainimage[i];
                    if (vimg.moveData[0].moveTime > 0)
                    {
                        CharsStage.Sprites[vimg.id].setMoveTween(vimg);
                        CharsStage.subSprites[vimg.id].setColorTween(vimg);
                    }
                }
            }

            if (stage.camrrapos.moveData != null && stage.camrrapos.moveData.Count > 0 && stage.camrrapos.moveData[0].moveTime > 0)
            {
                MainCamera.moveControl.setCamMoveTween(stage.camrrapos);
                Debug.Log("stage.camrrapos.moveData.Count= " + stage.camrrapos.moveData.Count);
            }
        }
        
        /// <summary>
        /// s is the movement option. When it is false, only sounds with zero delay play. Each
        /// effect uses the channel name "sfx" plus its list index, so a cut's sounds do not replace
        /// one another.
        /// </summary>
        IEnumerator execSoundPlay(bool s)
        {
            controlData.stageStatus = AdvStageStatus.execSoundPlay;
            for (int i = 0; i < stage.audio.sound.Count; i++)
            {
                if (!string.IsNullOrEmpty(stage.audio.sound[i].file))
                {
                    if (s || stage.audio.sound[i].delay == 0)
                    {
                        var rec = stage.audio.sound[i].file;
                        yield return AssetLoad.AssetBundleMount(rec);
                        var audioClip = AssetLoad.LoadToUnMount<AudioClip>(rec);
                        SoundManager5.Instance.PlaySound(
                            "sfx" + i, audioClip, stage.audio.sound[i].delay
                        );
                    }
                }
            }

            if (stage.audio.systemsound != null && !string.IsNullOrEmpty(stage.audio.systemsound.file))
            {
                if (s || stage.audio.systemsound.delay == 0)
                {
                    var rec = stage.audio.systemsound.file;
                    yield return AssetLoad.AssetBundleMount(rec);
                    var audioClip = AssetLoad.LoadToUnMount<AudioClip>(rec);
                    SoundManager5.Instance.PlaySystem(
                        "system", audioClip, stage.audio.systemsound.delay
                    );
                }
            }

            // Ambient sound from the cut is played, and a cut without one stops the current
            // ambient sound.
            if (stage.audio.atoms != null && !string.IsNullOrEmpty(stage.audio.atoms.file))
            {
                var rec = stage.audio.atoms.file;
                yield return AssetLoad.AssetBundleMount(rec);
                var audioClip = AssetLoad.LoadToUnMount<AudioClip>(rec);
                SoundManager5.Instance.PlayAtoms(audioClip);
            }
            else
            {
                SoundManager5.Instance.StopAtoms();
            }

            // The back voice plays only when the backVoiceEnable option is on; otherwise any back
            // voice still playing is stopped.
            if (stage.audio.voiceback != null && options.backVoiceEnable && !string.IsNullOrEmpty(stage.audio.voiceback.file))
            {
                SoundManager5.Instance.StopVoice();
                var rec = stage.audio.voiceback.file;
                yield return AssetLoad.AssetBundleMount(rec);
                var audioClip = AssetLoad.LoadToUnMount<AudioClip>(rec);
                SoundManager5.Instance.PlayVoiceBack(audioClip);
                SoundManager5.Instance.MuteVoiceBack(false);
            }
            else
            {
                SoundManager5.Instance.StopVoiceBack();
            }

           
        }


        //###############################################
        //  画面まるごとフェードサブルーチン
        //###############################################
        void execTransSceneEnd()
        {
            // Hides the front overlay and leaves it opaque black, ready for the next snapshot or
            // fade.
            _fontRawTexture.targetEnabled = false;
            _fontRawTexture.rawimage.color = new Color(0,0,0,1);
        }
       

        /// <summary>
        /// Fades the front overlay from black to transparent over one real second, then hides it.
        /// </summary>
        IEnumerator execTransSceneLoad()
        {
            controlData.stageStatus = AdvStageStatus.execTransScene;
            _fontRawTexture.rawimage.color = new Color(0, 0, 0, 1);
            _fontRawTexture.targetEnabled = true;
            _fontRawTexture.rawimage.DOFade(0, 1).SetEase(Ease.Linear);
            yield return new WaitForSecondsRealtime(1);
            execTransSceneEnd();

            yield break;
        }
        /// <summary>
        /// The front image holds the snapshot of the previous screen. Its shader range goes from 0
        /// to 1 over transfx_time, with an optional mask from the "maskimage@" bundle, and the
        /// overlay is then hidden.
        /// </summary>
        IEnumerator execTransScene()
        {
            controlData.stageStatus = AdvStageStatus.execTransScene;
            _fontRawTexture.rawimage.color = new Color(1, 1, 1, 1);
            _fontRawTexture.material.SetFloat("_Range", 0);
            if (!string.IsNullOrEmpty(stage.effect.transfx_mask))
            {
                var rec = "maskimage@" + stage.effect.transfx_mask;
                yield return AssetLoad.AssetBundleMount(rec);
                var text2d = AssetLoad.LoadToUnMount<Texture2D>(rec);
                _fontRawTexture.material.SetTexture("_MaskTex", text2d);
            }
            else
            {
                _fontRawTexture.material.SetTexture("_MaskTex", null);
            }
            _fontRawTexture.targetEnabled = true;
            _fontRawTexture.material.DOFloat(1, "_Range", stage.effect.transfx_time);
            yield return new WaitForSecondsRealtime(stage.effect.transfx_time);
            execTransSceneEnd();

        }


        /// <summary>
        /// Prepares the fix overlay without animating it. A non-zero fix_alpha starts the range at
        /// 0 and a zero fix_alpha starts it at 1; execFixImageScene then moves it to the other end.
        /// The optional mask and image both come from "maskimage@" bundles.
        /// </summary>
        IEnumerator initFixImageScene()
        {

            Color c = stage.effect.fix_color.ToColor();

            _FixImage.image.color = c;
            float st = (stage.effect.fix_alpha != 0) ? 0 : 1;
            float ed = ((st == 1) ? 0 : 1);

            _FixImage.material.SetFloat("_Range", st);
            if (!string.IsNullOrEmpty(stage.effect.fix_mask))
            {
                var rec = "maskimage@" + stage.effect.fix_mask;
                yield return AssetLoad.AssetBundleMount(rec);
                var text2d = AssetLoad.LoadToUnMount<Texture2D>(rec);
                _FixImage.material.SetTexture("_MaskTex", text2d);
            }
            else
            {
                _FixImage.material.SetTexture("_MaskTex", null);
            }
            if (!string.IsNullOrEmpty(stage.effect.fix_image))
            {
                var rec = "maskimage@" + stage.effect.fix_image;
                yield return AssetLoad.AssetBundleMount(rec);
                var text2d = AssetLoad.LoadToUnMount<Texture2D>(rec);
                // The sprite covers the whole texture with a centred pivot at one pixel per unit.
                _FixImage.image.sprite = Sprite.Create(text2d, new Rect(0, 0, text2d.width, text2d.height), Vector2.one * 0.5f, 1f, 0, SpriteMeshType.FullRect);
            }
            else
            {
                _FixImage.image.sprite = null;
            }



            _FixImage.targetEnabled = true;

        }


        /// <summary>
        /// Recomputes the same start and end as initFixImageScene and tweens the range to the end
        /// value after fix_delay, over fix_time seconds.
        /// </summary>
        void execFixImageScene()
        {

            float st = (stage.effect.fix_alpha != 0) ? 0 : 1;
            float ed = ((st == 1) ? 0 : 1);

            _FixImage.material.DOFloat(ed, "_Range", stage.effect.fix_time).SetDelay(stage.effect.fix_delay);

        }

        /// <summary>
        /// Like snapScreen2, but copies the picture only when the cut has no fixeffect, and it
        /// leaves the shader range unchanged.
        /// </summary>
        IEnumerator snapScreen()
        {

            controlData.stageStatus = AdvStageStatus.snapScreen;

            yield return new WaitForEndOfFrame();

            if (string.IsNullOrEmpty(stage.effect.fixeffect))
            {
                Graphics.Blit(_backRawTexture.texture, _fontRawTexture.rawimage.texture as RenderTexture);

            }
            _fontRawTexture.rawimage.color = new Color(1, 1, 1, 1);
            _fontRawTexture.targetEnabled = true;

        }

        /// <summary>
        ///  切り替え用画像作成
        /// </summary>
        /// <returns></returns>
        IEnumerator snapScreen2()
        {

            controlData.stageStatus = AdvStageStatus.snapScreen;

            // Waiting for the end of the frame ensures the back texture holds the fully rendered
            // current frame before it is copied.
            yield return new WaitForEndOfFrame();

            Graphics.Blit(_backRawTexture.texture, _fontRawTexture.rawimage.texture as RenderTexture);
            _fontRawTexture.rawimage.color = new Color(1, 1, 1, 1);
            _fontRawTexture.material.SetFloat("_Range", 0);
            _fontRawTexture.targetEnabled = true;

        }

        /// <summary>
        /// Clears the auto deadline and the voice wait, so the next cut starts its own timer.
        /// </summary>
        public void OnResetAutoMode()
        {
            _autoModeExecTime = 0;
            _autoModeIsVoice = false;


        }


        /// <summary>
        /// True when skipModeType is off and SetReadLog returned false for the current cut.
        /// </summary>
        public bool TestSkipMode()
        {
            return !options.skipModeType && !(_logSetter); 
        }

        /// <summary>
        /// Ignored while skipping or jumping. It sets the skip lock, so CutsNext turns skip on from
        /// the next cut, and ends any typing. If a text is waiting for a click, the loop advances
        /// at once. It always returns true.
        /// </summary>
        public bool OnSkipMode()
        {
            if(!IsSkipMode && !IsJumpMode)
            {
                textCounterEnable = false;
                controlData.LockSkipButton = true;
                if (controlData.stageStatus == AdvStageStatus.clickWaits)
                {
                    controlData.stageStatus = AdvStageStatus.clickSkip;
                    _mainLoopStatus = MainLoopStatus.next;
                }
            }
            return true;
        }
        /// <summary>
        /// Clears only the lock; IsSkipMode itself drops when CutsNext recalculates it for the next
        /// cut.
        /// </summary>
        public void OnSkipStop()
        {
            if (IsSkipMode)
            {
                controlData.LockSkipButton = false;
            }
        }

        /// <summary>
        /// Sets the skip lock and the skip mode together, so the next CutsNext pass does not turn
        /// skip back on.
        /// </summary>
        void OnSkipFalse(bool b)
        {
            controlData.LockSkipButton = b;
            IsSkipMode = b;
        }

        /// <summary>
        /// Switches auto off, clears the timer and shows the click indicator again.
        /// </summary>
        public void OnAutoModeStop()
        {
            if(IsAutoMode)
            {
                controlData.LockAutoButton = false;
                IsAutoMode = false;
                OnResetAutoMode();
                UiBase.OnClickWait(true);
            }
        }

        /// <summary>
        /// Clears both the lock and the mode, so the cut state in UpdateMainLoop will not turn jump
        /// mode back on.
        /// </summary>
        public void OnSceneJumpStop()
        {
            controlData.LockJumpButton = false;
            IsJumpMode = false;
        }


        /// <summary>
        /// Every caller in this class passes stage.preEvent as ev. For non-select events, a
        /// testMode of 0 or more is returned without calling anything. Otherwise each ';'-separated
        /// function is called, and the last non-null result is cast to int, with -1 when none
        /// returns a value. For selections, testMode replaces the chosen id.
        /// </summary>
        public int executeEvent(ViewCallbackEventData ev, EventClassBase.EventType tp, int sel)
        {
            int n = -1;
            if (tp != EventClassBase.EventType.Select && ev.testMode> -1) {
                n = ev.testMode;
            }else if(!string.IsNullOrEmpty(stage.preEvent.func)) {
                
                Debug.Log("executeEvent(" + ev.func + "[" + ev.option+ "])= "+n);
                if (tp == EventClassBase.EventType.Select && ev.testMode > -1)
                {
                    sel = ev.testMode;
                }
                var f = ev.func.TrimEnd(';').Split(';');
                for (int i = 0; i < f.Length; i++)
                {
                    var rn = _advEventUser.CallFunction(f[i], new object[] { cutdata, stage, sel, tp });
                    n = rn == null ? n : (int)rn;
                }
            }
            return n;
        }

        /// <summary>
        /// Resolves a label to a cut index within the current cutdata.
        /// </summary>
        public int seekLabelIndex(string l) {
            return cutdata.seekLabelIndexD(l);
        }


    }
}
