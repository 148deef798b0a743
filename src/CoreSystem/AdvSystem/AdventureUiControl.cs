/*
 * Drives the adventure screen's message window and control bar from the flags held in the
 * adventure data model. Each frame, Update copies the skip, auto and jump flags onto the control
 * bar and shows the window's wait mark only during a click wait outside auto mode. windowShow and
 * windowHide switch the window and control bar together, and they set the separate window-on
 * button to the opposite state. The player-facing handlers act only while the stage status is
 * clickWaits. The scene-jump panel's title lives in a static field, so every instance shares it.
 */
using Ionic.Zlib;
using DG.Tweening;
using EasingCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem
{
	public class AdventureUiControl : CoreMonoBehaviour
	{
		/// <summary>
		/// Static, so the last title is kept across instances. ShowSceneJump(bool, string) compares
		/// against it to avoid rewriting unchanged text.
		/// </summary>
		private static string _skiptitle = string.Empty;

		[UnityEngine.SerializeField,SetComponentAttribute("./AdvMain/AdvPlayer")]
		AdventureDataModel _advDataModel;

		[UnityEngine.SerializeField,SetComponentAttribute("WindowHandler")]
		WindowHandler _CanvasWindow;

		[UnityEngine.SerializeField,SetComponentAttribute("FixEffect")]
		RawImage _CanvasFixEffect;

		[UnityEngine.SerializeField,SetComponentAttribute("CanvasUIHandler")]
		CanvasUIHandler _CanvasUi;

		[UnityEngine.SerializeField,SetComponentAttribute("AutoBar")]
		Image _autoBar;

		[UnityEngine.SerializeField,SetComponentAttribute("CanvasUIHandler/SystemButton/PageButton")]
		private GameObject _PageButton; // 左下ページ送りボタン

		[UnityEngine.SerializeField,SetComponentAttribute("WindowOnButton")]
		private GameObject _WindowOnButton;


		public WindowHandler CanvasWindow {
			get { return _CanvasWindow; }
		}

		public RawImage CanvasFixEffect {
			get { return _CanvasFixEffect; }
		}

		public CanvasUIHandler CanvasUi {
			get { return _CanvasUi; }
		}

		/// <summary>
		/// While the auto bar image is disabled, writes are dropped and reads return 0, so callers
		/// can drive the bar without checking it first.
		/// </summary>
		public float autoBarFillAmount {
			set {
				if (_autoBar.enabled) {
					_autoBar.fillAmount = value;
				}
			}
			get {
				if (_autoBar.enabled) {
					return _autoBar.fillAmount;
				} else {
					return 0.0f;
				}

			}
		}

        public GameObject PageButton { get => _PageButton; }

        /// <summary>
        /// Both start hidden, and windowShow is what first makes them visible.
        /// </summary>
        void Start(){
			_CanvasWindow.gameObject.SetActive (false);
			_CanvasUi.gameObject.SetActive (false);
		}
		void Update()
		{
			// Jump overrides skip. Clearing IsSkipMode before the checks are pushed means the skip
			// check is never shown together with the jump check.
			if (_advDataModel.IsJumpMode) {
				_advDataModel.IsSkipMode = false;
			}
			_CanvasUi.SetSkipCheck (_advDataModel.IsSkipMode);
			_CanvasUi.SetAutoCheck (_advDataModel.IsAutoMode);
			_CanvasUi.SetJumpCheck (_advDataModel.IsJumpMode);
			// The mark appears only when the stage waits for a click and auto is off. For example,
			// during clickWaits in auto mode, v is false.
			var v = (GameDataSaveSet.Instance.advDataControlUser.stageStatus == AdvStageStatus.clickWaits) && !_advDataModel.IsAutoMode;
			_CanvasWindow.SetMark (v);
		}

		/// <value><c>true</c> if this instance is window show; otherwise, <c>false</c>.</value>
		public bool IsWindowShow {
			get {
				return _CanvasWindow.gameObject.activeSelf;
			}
		}

		/// <summary>
		/// If the window is already active, only the alpha is forced to 1. Otherwise sk true shows
		/// it at once, and sk false fades it in from 0 to 1 over 0.2 seconds.
		/// </summary>
		public void windowShow(bool sk)
		{
			_CanvasWindow.canvasGroup.alpha = 1.0f;

			if (!_CanvasWindow.gameObject.activeSelf) {
				if (sk) {
					_CanvasWindow.gameObject.SetActive (true);
				} else {
					_CanvasWindow.canvasGroup.alpha = 0.0f;
					// DOComplete(false) finishes any tween still running on the canvas group
					// without its callbacks, so an earlier fade cannot fight the new one.
					_CanvasWindow.canvasGroup.DOComplete (false);
					_CanvasWindow.gameObject.SetActive (true);
					_CanvasWindow.canvasGroup.DOFade (1.0f, 0.2f);
				}

				_CanvasUi.gameObject.SetActive(true);
				_WindowOnButton.SetActive(false);
			}
		}

		public void windowHide()
		{
			// Finishing pending tweens before deactivating stops a half-run fade from carrying
			// over to the next show.
			_CanvasWindow.canvasGroup.DOComplete (false);
			_CanvasWindow.gameObject.SetActive (false);
			_CanvasUi.gameObject.SetActive(false);
			_WindowOnButton.SetActive (true);
		}

		/// <summary>
		/// Requests outside a click wait are ignored, so the window cannot be opened mid-text or
		/// during a choice.
		/// </summary>
		public void OnWindowShow()
		{
			if (GameDataSaveSet.Instance.advDataControlUser.stageStatus != AdvStageStatus.clickWaits) {
				return;
			}

			windowShow (false);
		}

		public void OnWindowHide()
		{
			if (GameDataSaveSet.Instance.advDataControlUser.stageStatus != AdvStageStatus.clickWaits) {
				return;
			}
			windowHide ();
		}
		/// <summary>
		/// It appears and hides an adv window.
		/// </summary>
		public void windowShowHide()
		{
			if (GameDataSaveSet.Instance.advDataControlUser.stageStatus != AdvStageStatus.clickWaits) {
				return;
			}

			// The toggle is sent through the clicks of the on and off buttons, not through
			// windowShow or windowHide directly. This way it follows the same path as a manual
			// press.
			if (!_CanvasWindow.isActiveAndEnabled) {
				CoreModalControl.ExecuteEventClick("WindowOnButton");
				return;
			} else {
				CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/WindowOffButton");
			}
		}

		public void SetWindowAlpha(float al){
			_CanvasWindow.SetWindowAlpha (al);
		}

		/// <param name="b">If set to <c>true</c> b.</param>
		public void OnClickWait(bool b)
		{
			_CanvasUi.SetModes (CanvasUIHandler.ModeType.Wait);

		}

		public void onClickSelectWait()
		{
			_CanvasUi.SetModes (CanvasUIHandler.ModeType.Select);
		}

		public void NoneWaits()
		{
			_CanvasUi.SetModes (CanvasUIHandler.ModeType.None);
		}

		public void onClickTextWait()
		{
				_CanvasUi.SetModes (CanvasUIHandler.ModeType.Text);
		}

		/// <summary>
		/// True in every mode except None.
		/// </summary>
		public bool GetClickButton()
		{
			return !(_CanvasUi.mode == CanvasUIHandler.ModeType.None);
		}

		[UnityEngine.SerializeField,SetComponentAttribute("./FrontCanvas/SkipImage")]
		private GameObject sceneSkipPanel;

		[UnityEngine.SerializeField,SetComponentAttribute("./FrontCanvas/SkipImage/TextInfo")]
		private TextMeshProUGUI sceneSkipInfo;

		public void ShowSceneJumpName(string s){
			sceneSkipInfo.text = _skiptitle;
		}

		public void ShowSceneJump()
		{
			sceneSkipInfo.text = _skiptitle;
			sceneSkipPanel.SetActive (true);
		}

		public void ShowSceneJump(bool b)
		{
			if(sceneSkipPanel.activeSelf!=b)
				sceneSkipPanel.SetActive (b);
		}

		/// <summary>
		/// The label text is rewritten only when the title changes, and the panel is switched only
		/// when its active state differs from b.
		/// </summary>
		public void ShowSceneJump(bool b,string s)
		{
			if (s != _skiptitle) {
				_skiptitle = s;
				sceneSkipInfo.text = _skiptitle;
			}
			if(sceneSkipPanel.activeSelf!=b)
				sceneSkipPanel.SetActive (b);

			Debug.Log("ShowSceneJump = {0}".Tests(b));
		}

		/// <summary>
		/// Hides the overlay effect, drops its texture and returns its transform to identity before
		/// clearing the window.
		/// </summary>
		public void SetClear()
		{
			_CanvasFixEffect.enabled = false;
			_CanvasFixEffect.texture = null;
			_CanvasFixEffect.transform.localPosition = Vector3.zero;
			_CanvasFixEffect.transform.localScale = Vector3.one;
			_CanvasFixEffect.transform.localEulerAngles = Vector3.zero;
			CanvasWindow.SetClear();
		}
	}
}
