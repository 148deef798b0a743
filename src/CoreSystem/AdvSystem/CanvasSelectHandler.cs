/*
 * Presents up to seven choice buttons as a modal and reports the chosen index to the adventure
 * data model. Callers reset the buttons, fill labels with SetSelect and then show the panel. A
 * button counts as a choice only while its label is enabled. OnOpen plays the show animation. A
 * click stores the index and asks the modal controller to restore. OnClose plays the hide
 * animation, after which the index is passed to onSelected and reset to -1.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EasingCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem.AdvSystem;
using CoreSystem.Expander;


namespace CoreSystem.AdvSystem
{
	public class CanvasSelectHandler : ControlBase,IModalStartDelay
	{

		[SerializeField,SetComponentAttribute("./AdvMain/AdvPlayer")]
		AdventureDataModel _advDataModel;

		[SerializeField,SetComponentAttribute("BackPanel/Panel/selectButton{0}",7)]
		private ButtonExpander[] selectButton;

		[SerializeField,SetComponentAttribute("BackPanel")]
		private GameObject m_BackPanel;

		[SetComponentAttribute("BackPanel/ControlButton/SkipButton")]
		public ButtonExpander SkipButton;

		[SetComponentAttribute("BackPanel/ControlButton/AutoButton")]
		public ButtonExpander AutoButton;

		[SetComponentAttribute("BackPanel/ControlButton/JumpButton")]
		public ButtonExpander JumpButton;

		[SerializeField]
		private string _helpImage = string.Empty;

		/// <summary>
		/// -1 means no choice has been made yet.
		/// </summary>
		private int _selectNum = -1;

		void Awake()
		{
		}

		void Start()
		{
			m_BackPanel.SetActive (false);
			for (var i = 0; i < selectButton.Length; i++) {
				selectButton[i].SetSwapSprite (false);
			}
		}

		// Update is called once per frame
		void Update()
		{
		}

		/// <summary>
		/// A disabled label marks the button as unused, so ShowMotion keeps it hidden.
		/// </summary>
		public void SelectReset()
		{
			for (var i = 0; i < selectButton.Length; i++) {
				var te = selectButton[i].MLabelTarget;
				te.text = string.Empty;
				te.enabled = false;
				selectButton[i].gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// j must be a valid button index. Enabling the label is what makes the button appear as a
		/// choice.
		/// </summary>
		public void SetSelect(int j,string tx,Color co)
		{
			var te = selectButton[j].MLabelTarget;
			te.text = tx;
			te.enabled = true;
			te.color = co;
		}

		/// <summary>
		/// With en false, the handler is parked at y 720 and every button is hidden, without
		/// animation.
		/// </summary>
		public void SelectShow(bool en)
		{
			gameObject.SetActive (true);

			if (en) {
				StartCoroutine (ShowMotion ());
			} else {
				transform.localPosition = new Vector3 (0f, 720f, 0f);
				for (var i = 0; i < selectButton.Length; i++) {
					selectButton[i].gameObject.SetActive (false);
				}
			}

		}



		public void onSelected(int n)
		{
				_selectNum = n;
				CoreModalControl.Instance.RestorModal (this.gameObject,false);
		}

		public void OnSelected(ButtonEventData e){
			_selectNum = e.buttonIndex;
			CoreModalControl.Instance.RestorModal (this.gameObject,false);
		}

		/// <summary>
		/// Only the button whose index matches the event shows its swapped sprite.
		/// </summary>
		public void OnSelect(ButtonEventData e){
			for (var i = 0; i < selectButton.Length; i++) {
				selectButton [i].SetSwapSprite (e.buttonIndex == i);
			}
		}


		public void SelectHide(int en)
		{
				StartCoroutine (HideMotion (en));
		}

		IEnumerator ShowMotion()
		{
			IsShow = true;

			m_BackPanel.SetActive(true);
			m_BackPanel.transform.localPosition = new Vector3(0f, 0f, 0f);


			CoreModalControl.Instance.SetLock(false);
			m_BackPanel.GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			m_BackPanel.GetComponent<Image>().DOFade(0.5f,0.5f).SetEase(Ease.Linear);

			// n counts visible choices, and each one fades in 0.1 seconds after the one before it.
			var n = 0;
			var dl = 0f;
			GameObject obj = null;
			for (int i = 0; i < selectButton.Length; i++) {
				var te = selectButton[i].MLabelTarget;
				if (te.enabled) {
					selectButton [i].gameObject.SetActive(true);
					var cv = selectButton [i].GetComponent<CanvasGroup> ();
					cv.alpha = 0f;
					cv.DOFade (1f, 0.2f).SetDelay (0.1f * n).SetEase(Ease.Linear);
					dl += 0.1f;
					n++;
					if(obj==null){
						obj = selectButton [i].gameObject;
					}
				} else {
					selectButton [i].gameObject.SetActive(false);
				}
			}
			// Example: with three choices, the fades start at 0, 0.1 and 0.2 seconds, and the wait
			// is 0.3 + 0.3 = 0.6 seconds, enough for the last 0.2-second fade. Realtime waits
			// ignore the time scale.
			yield return new WaitForSecondsRealtime (0.3f+0.1f*n);

			OnUnlockInputFirst();
		}

		IEnumerator HideMotion(int en){
			CoreModalControl.Instance.SetLock(false);
			m_BackPanel.GetComponent<Image>().DOFade(0f,0.5f).SetEase(Ease.Linear);

			for (int i = 0; i < selectButton.Length; i++) {
				var te = selectButton[i].MLabelTarget;
				if (te.enabled) {
					// The chosen button fades out after a 0.3-second delay, while the other
					// choices vanish at once.
					if(i==en){
						selectButton[i].gameObject.SetActive(true);
						var cv = selectButton [i].GetComponent<CanvasGroup> ();
						cv.DOFade (0f, 0.2f).SetDelay (0.3f).SetEase(Ease.Linear);
					}else{
						selectButton[i].gameObject.SetActive(true);
						var cv = selectButton [i].GetComponent<CanvasGroup> ();
						cv.alpha= 0f;
					}
				}
			}

			// The 1.5-second realtime wait lets the fades finish before the choice is reported and
			// the panel is parked off-screen.
			yield return new WaitForSecondsRealtime(1.5f);
			_advDataModel.onSelected (_selectNum);
			_selectNum = -1;

			m_BackPanel.SetActive(false);
			m_BackPanel.transform.localPosition = new Vector3(-1280f, 720f, 0f);

			IsShow = false;
			OnUnlockInput ();
		}
		public override IEnumerator OnOpen(){
			// If the panel is already shown, the animation is skipped and input is only unlocked.
			if (!IsShow) {
				yield return ShowMotion ();
			}else{
				OnUnlockInput ();
			}
			yield break;
		}

		public override IEnumerator OnClose(){
			yield return HideMotion (_selectNum);
			yield break;
		}

		public override void OnKeyUpdate(){
			// F4 or scrolling up opens the log through its button, and F1 clicks the
			// uiInfo_bt_sque button.
			if (Input.GetKeyDown (KeyCode.F4) || Input.mouseScrollDelta.y>0f)
			{
				CoreModalControl.ExecuteEventClick ("BackPanel/SystemButton/LogButton");
			}
			else if(Input.GetKeyDown (KeyCode.F1)){
				CoreModalControl.ExecuteEventClick ("uiInfo_bt_sque");
			}
		}

		public override void OnRightClick(){

		}
		public override void OnClick(){

		}

		public void OnHelpManuScene(ButtonEventData ev){
		}
	}
}
