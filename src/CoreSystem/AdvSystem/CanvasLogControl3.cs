/*
 * Keeps a backlog of spoken lines and shows it in a modal list window. SetLog adds the newest
 * entry at the front of a static list capped at lineMax, so the history outlives any single
 * instance. Opening through the modal controller activates the log object, stops and mutes voices
 * and other audio, and hands the entries to a list expander, which calls OnSetDrawData for each
 * row. Closing moves the panel off-screen, hides it and unmutes. F4, a right click, or scrolling
 * down at the list's start all close the log through its button.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;
using DG.Tweening;
using EasingCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;
using CoreSystem.Expander;

namespace CoreSystem.AdvSystem
{
	public class CanvasLogControl3 : ControlBase,IModalStartDelay
	{
		private AdvDataControlUser controlData;
		[SerializeField,SetComponentAttribute("logObject")]
		private GameObject m_logObject;

		/// log 画面の開閉
		public bool logWindowEnable=false;

		[SetComponentAttribute("logObject/ListPanel")]
		[SerializeField]
		private CoreSystem.Expander.SimpleListExpander _simpleListExpander;

		[SerializeField]
		private int lineMax = 50;
		/// <summary>
		/// Index 0 is the newest entry, and the list is shared by every instance.
		/// </summary>
		private static List<LogControlData> backLog = new List<LogControlData>();

		void Awake ()
		{
			// ログ画面非表示
			m_logObject.SetActive (false);
		}

		void Start ()
		{
		}

		void Update ()
		{
		}
		/// <summary>
		/// Entries with empty text are dropped. A non-empty name is wrapped in brackets, so "A"
		/// becomes "【A】", while an empty name is stored as it is.
		/// </summary>
		public void SetLog(string nm,string tx,string vc,int ch)
		{
			// 空文字は登録しない
			if(string.IsNullOrEmpty(tx)){
				return;
			}

			if(string.IsNullOrEmpty(nm)){
				
			}else{
				nm = string.Format("【{0}】", nm);
			}

			// For example, with lineMax 50, the 51st insert pushes the list to 51 entries and the
			// oldest one, at the end, is removed.
			backLog.Insert(0,new LogControlData(nm, tx, vc,ch));
			if(backLog.Count > lineMax)
			{
				backLog.RemoveAt(backLog.Count-1);

			}


		}

		/// <summary>
		/// The IsShow guard stops a second activation while the log is already open.
		/// </summary>
		public void Show()
		{
			if(IsShow){

				return;
			}

			IsShow = true;
			CoreModalControl.Instance.ActiveModal(this.gameObject);
		}

		protected void ShowEnd(){
        }
		public void Hide()
		{
			CoreModalControl.Instance.RestorModal (this.gameObject,false);
		}

		[System.Obsolete]
		protected void HideEnd(){
			rectTransform.anchoredPosition = new Vector2(1280f, 720f);
			logWindowEnable = false;
			m_logObject.SetActive(false);
			IsShow = false;
		}

		/// <summary>
		/// The log object is only set up when it is inactive. If it is already open, input is just
		/// unlocked again.
		/// </summary>
		public override IEnumerator OnOpen(){
			if (!m_logObject.activeSelf)
			{
				IsShow = true;
                m_logObject.SetActive(true);
                this.soundManager.StopVoice();
                this.soundManager.MuteVoiceBack(true);
				this.soundManager.MuteAtoms(true);

				m_logObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);

				// A fresh snapshot of the backlog is handed to the expander, which builds its rows
				// from it.
				var list = new List<object>();
				foreach (var d in backLog) {
					list.Add(d);
				}
				_simpleListExpander.SetDatas(list, true);
				OnUnlockInput();
			}else {
				OnUnlockInput();
			}


            yield return null;
		}


		public override IEnumerator OnClose(){

			
			this.soundManager.StopVoice();
			m_logObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(1280f, 720f);
			logWindowEnable = false;
			m_logObject.SetActive(false);
			IsShow = false;


			this.soundManager.MuteVoiceBack(false);
			this.soundManager.MuteAtoms(false);
			yield return null;

		}
		



		public override void OnKeyUpdate(){
			if (Input.GetKeyDown (KeyCode.F4) )
			{
				OnRightClick ();
			}
			else if(Input.mouseScrollDelta.y<0){
				if(_simpleListExpander.viewLine==0f){
					OnRightClick ();
				}
			}
		}
		public override void OnRightClick(){
			CoreModalControl.ExecuteEventClick ("logObject/logButton");
		}

		public override void OnClick(){

		}


		public void OnCloseClick(ButtonEventData e){
			CoreModalControl.Instance.RestorModal (this.gameObject,false);
		}


		/// <summary>
		/// An n of -1 hides the row. Any other n shows backLog[n], so n must be a valid index.
		/// </summary>
		public void OnSetDrawData(GameObject g,int n,bool b){
			var v = g.GetComponent<LogPanelHandler> ();

			if (n != -1) {
				v.SetLogView (backLog [n]);
				v.SetActive (true);
			} else {
				v.SetActive (false);
			}
		}

		public void OnSetNavigation(List<GameObject> g){
			NavigationSetters.SetterSelectable (g, 1);
		}
	}
}
