/*
 * Drives the title screen's tweened transitions. Each public coroutine starts a batch of DOTween
 * animations on the camera, logo, character panel and UI panels, along with sound and the
 * inherited front view. Most of them then wait a fixed real-time interval, so a caller that yields
 * on them resumes about when the motion ends. ShowMotion and ShowHandoverMotion open the screen
 * and set IsShow, while StartMotion, DirectStartMotion and CloseMotion leave it.
 * StartSettingMotion and StartSettingBackMotion move to and from a settings view, and the two
 * On-prefixed wrappers start the matching coroutine on this component. SetInitialize fills the
 * version and system text lines and calls the sound manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using CoreSystem;
using CoreSystem.SoundManager;
using UnityEngine.UI;
using TMPro;

namespace TitleScene
{
    public class TitleView : ViewBase
    {
        //--------------------------------------------------------------
        // インスペクタ用変数
        //--------------------------------------------------------------
        [SerializeField, SetComponent("TitleCanvas/Logo")]
        private Image _Logo = null;
        /// <summary>
        /// Back logo layer, faded out for settings and restored to 25% alpha on the way back.
        /// </summary>
        [SerializeField, SetComponent("TitleCanvas/Logob")]
        private Image _Logob = null;
        [SerializeField, SetComponent("TitleCanvas/Logof")]
        private Image _Logof = null;
        [SerializeField, SetComponent("TitleCanvas/char")]
        private CanvasGroup _CharPanel = null;
        /// <summary>
        /// Candidate character portraits; ShowMotion enables exactly one of them, chosen at random.
        /// </summary>
        [SerializeField]
        private Image[] _Char = null;

        [SerializeField, SetComponent("TitleCanvas/Title_Panel")]
        private CanvasGroup _Title_Panel = null;
        [SerializeField, SetComponent("TitleCanvas/Title_Panel/Panel")]
        private RectTransform _Panel = null;
        /// <summary>
        /// Its anchored Y marks the UI state: 0 while in settings, 26 after ShowMotion, and 60
        /// after StartSettingBackMotion or StopMotion.
        /// </summary>
        [SerializeField, SetComponent("UiCanvas/UiPanel")]
        private RectTransform _UiPanel = null;

        [SerializeField, SetComponent("UiCanvas/UiPanel/GameText")]
        private TextMeshProUGUI _GameText = null;
        [SerializeField, SetComponent("UiCanvas/UiPanel/SystemText")]
        private TextMeshProUGUI _SystemText = null;

        /// <summary>
        /// Every motion tweens this camera's local position: ShowMotion settles it at the origin,
        /// the settings motions move it to z=100 and back, and StartMotion pushes it to z=1000.
        /// </summary>
        [SerializeField, SetComponent("./MainCamera")]
        private GameObject _MainCamera = null;
        /// <summary>
        /// Optional; ShowMotion and DirectStartMotion play it only when it is assigned.
        /// </summary>
        [SerializeField]
        private AudioClip _opneSound = null;
        /// <summary>
        /// Optional; StartMotion plays it only when it is assigned.
        /// </summary>
        [SerializeField]
        private AudioClip _startSound = null;
        [SerializeField]
        private RawImage _colors = null;

        //--------------------------------------------------------------
        // MonoBehaviour関数
        //--------------------------------------------------------------
        void Awake()
        {
        }
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Fades the BGM over 0.5 s. Unlike the other exits it yields on the front view's close
        /// itself, so the caller resumes when that finishes rather than after a fixed wait.
        /// </summary>
        public IEnumerator CloseMotion()
        {
            SoundManager5.Instance.StopBgm(0.5f);
            yield return _FrontView.CloseMotion(0.5f, (MonoBehaviour)this);
            yield break;
        }

        public IEnumerator StartMotion()
        {
            SoundManager5.Instance.StopBgm(1.0f);
            if (_startSound != null)
            {
                SoundManager5.Instance.PlaySystem(_startSound);
            }
            // The InQuint ease keeps the dive to z=1000 slow at first and sharp at the end. The
            // front view close on the next line is started but not yielded, so only the 2 s wait,
            // equal to the camera tween, decides when the caller resumes.
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 1000), 2).SetEase(Ease.InQuint);
            _FrontView.CloseMotion(1.0f, 1.0f, this);

            yield return new WaitForSecondsRealtime(2.0f);
        }

        /// <summary>
        /// An exit that takes the layout apart instead of diving: the logo and panels fade over 1 s
        /// while the character slides 300 units left over 2 s, and the wait covers that longest
        /// tween.
        /// </summary>
        public IEnumerator DirectStartMotion()
        {
            if (_opneSound != null)
            {
                SoundManager5.Instance.PlaySystem(_opneSound);
            }
            _MainCamera.transform.DOLocalMove(new Vector3(0, -30, 300), 2).SetEase(Ease.InQuint);
            _Logo.DOFade(0, 1).SetEase(Ease.Linear);
            _Title_Panel.DOFade(0, 1).SetEase(Ease.Linear);
            // The slide tweens the RectTransform's anchored position, while the fade below runs on
            // the CanvasGroup.
            RectTransform rt = _CharPanel.GetComponent<RectTransform>();
            rt.DOAnchorPosX(-300, 2).SetEase(Ease.InCubic);
            _CharPanel.DOFade(0, 1).SetEase(Ease.Linear);
            _FrontView.CloseMotion(1.0f, 1.0f, this);

            yield return new WaitForSecondsRealtime(2.0f);
        }

        /// <summary>
        /// Each element is null-checked, so this runs even if some are unassigned. The UI panel
        /// drops to y=0 while the logo and panel fade in 0.5 s, and the 1 s wait matches the camera
        /// move, the longest tween.
        /// </summary>
        public IEnumerator StartSettingMotion()
        {
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 100), 1).SetEase(Ease.InOutCubic);
            if (_Logo != null)
            {
                _Logo.DOFade(0, 0.5f).SetEase(Ease.Linear);
            }
            if (_Logob != null)
            {
                _Logob.DOFade(0, 0.5f).SetEase(Ease.Linear);
            }
            if (_Panel != null)
            {
                _Panel.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.Linear);
            }
            if (_UiPanel != null)
            {
                _UiPanel.DOAnchorPosY(0, 0.5f).SetEase(Ease.InQuart);
            }
            yield return new WaitForSecondsRealtime(1.0f);
        }

        /// <summary>
        /// The argument array is ignored; the returned Coroutine lets the caller yield on the whole
        /// motion.
        /// </summary>
        public Coroutine OnStartSettingBackMotion(object[] arg)
        {
            return StartCoroutine(StartSettingBackMotion());
        }

        /// <summary>
        /// Reverses StartSettingMotion. The UI tweens are delayed 0.5 s, so they start halfway
        /// through the 1 s camera return and end with it. The UI panel goes to y=60 rather than the
        /// 26 that ShowMotion uses.
        /// </summary>
        public IEnumerator StartSettingBackMotion()
        {
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 0), 1).SetEase(Ease.InOutCubic);
            _Logo.DOFade(1, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);
            _Logob.DOFade(0.25f, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);
            _UiPanel.DOAnchorPosY(60, 0.5f).SetEase(Ease.OutQuart).SetDelay(0.5f);
            yield return new WaitForSecondsRealtime(1.0f);
        }

        public Coroutine OnOpenMotion(object[] arg)
        {
            return StartCoroutine(ShowMotion());
        }

        /// <summary>
        /// Timeline: the camera flies in from z=200 over 3 s starting at once, the character and
        /// logo start at 1 s, and the title panel, inner panel and UI panel start at 2 s and finish
        /// by 3 s. Start values are assigned before each tween, so every replay begins from the
        /// same pose.
        /// </summary>
        public IEnumerator ShowMotion()
        {
            IsShow = true;

            if (_opneSound != null)
            {
                SoundManager5.Instance.PlaySystem(_opneSound);
            }

            // Random.Range with int arguments excludes the maximum, so with 3 portraits n is 0, 1
            // or 2 and only that portrait is enabled; with an empty array the loop does nothing.
            int n = UnityEngine.Random.Range(0, _Char.Length);
            for (int i=0; i<_Char.Length; i++)
            {
                _Char[i].enabled = (i == n);
            }
            RectTransform rt = _CharPanel.GetComponent<RectTransform>();
            // Starts 30 units right, so the 2 s OutCubic slide ends at x=0.
            rt.anchoredPosition = new Vector2(30, rt.anchoredPosition.y);
            rt.DOAnchorPosX(0, 2).SetEase(Ease.OutCubic).SetDelay(1.0f);
            _CharPanel.alpha = 0;
            _CharPanel.DOFade(1, 1).SetEase(Ease.Linear).SetDelay(1.0f);

            _FrontView.OpenMotion(1.5f, this);
            _MainCamera.transform.localPosition = new Vector3(0, 0, 200);
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 0), 3).SetEase(Ease.OutQuint);

            RectTransform logo = _Logo.rectTransform;
            // The logo slides 30 units, from 316 to 346, the opposite direction to the character's
            // slide.
            logo.anchoredPosition = new Vector2(316, logo.anchoredPosition.y);
            logo.DOAnchorPosX(346, 2).SetEase(Ease.OutQuint).SetDelay(1.0f);
            // Alpha is set to 0 so the delayed fade starts from invisible; this also forces the
            // RGB to white.
            _Logo.color = new Color(1,1,1,0);
            _Logo.DOFade(1,1).SetEase(Ease.Linear).SetDelay(1.0f);

            _Title_Panel.alpha = 0;
            _Title_Panel.DOFade(1, 1).SetEase(Ease.Linear).SetDelay(2.0f);
            _Panel.GetComponent<CanvasGroup>().alpha = 0;
            _Panel.GetComponent<CanvasGroup>().DOFade(1, 1).SetEase(Ease.Linear).SetDelay(2.0f);
            _UiPanel.anchoredPosition = new Vector2(0, 0);
            _UiPanel.DOAnchorPos(new Vector2(0, 26), 1).SetEase(Ease.OutCubic).SetDelay(2.0f);

            // 3.5 s outlasts every tween, the latest of which ends at 3 s. DOComplete then snaps
            // any tween still running on these targets to its end values. _Panel and its
            // CanvasGroup are completed separately because the fade was started on the CanvasGroup
            // target.
            yield return new WaitForSecondsRealtime(3.5f);

            _MainCamera.transform.DOComplete();
            _Logo.DOComplete();
            _Logof.DOComplete();
            _Title_Panel.DOComplete();
            _Panel.DOComplete();
            _Panel.GetComponent<CanvasGroup>().DOComplete();
            _UiPanel.DOComplete();
        }

        /// <summary>
        /// A shorter open without the title elements: the camera moves from z=-100 to 100 over 2 s,
        /// and the wait equals that time.
        /// </summary>
        public IEnumerator ShowHandoverMotion()
        {
            IsShow = true;
            _FrontView.OpenMotion(1.5f, 0.0f, this);
            _MainCamera.transform.localPosition = new Vector3(0, 0, -100);
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 100), 2).SetEase(Ease.OutQuint);

            yield return new WaitForSecondsRealtime(2.0f);
        }

        /// <summary>
        /// DOTween.KillAll stops every running tween, not just this view's, and leaves targets
        /// where they stopped; afterward only the UI panel is reset to its y=60 pose.
        /// </summary>
        void StopMotion()
        {
            DOTween.KillAll();

            if (_UiPanel != null)
            {
                _UiPanel.anchoredPosition = new Vector2(0, 60);
            }
        }
        //--------------------------------------------------------------
        // 関数
        //--------------------------------------------------------------
        // public ================================================
        public override void SetInitialize(object obj)
        {
            UnityEngine.Rendering.GraphicsDeviceType graphics =  SystemInfo.graphicsDeviceType; // グラフィックスデバイスの種類を取得
            _GameText.text = "Game Version " + GameDatas.Instance.gameVersion + " " + GameDatas.Instance.AppendVersion;

            Resolution r = Screen.currentResolution;
            // Placeholders in order: system version, OS string, graphics API, GPU name, video
            // memory in MB, then the resolution and refresh rate from Screen.currentResolution.
            _SystemText.text = string.Format("System Version {0} {1} {2} {3}/{4}MB {5}x{6}@{7}Hz",GameDatas.Instance.systemVersion, SystemInfo.operatingSystem, SystemInfo.graphicsDeviceType, SystemInfo.graphicsDeviceName, SystemInfo.graphicsMemorySize,r.width, r.height, r.refreshRate);

            soundManager.StopAllwoBgm();
        }

        public override void DrawUpdate()
        {
        }
    }
}
