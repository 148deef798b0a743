/*
 * Modal controller for the title handover step. It makes itself the active modal on Start and
 * plays the view's handover motion when opened. On close it locks input, waits for the start
 * motion, and then moves the root manager to its next node.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoreSystem;
using CoreSystem.RootManager;
using CoreSystem.Modals;
using CoreSystem.Expander;
using CoreSystem.SoundManager;

namespace TitleScene
{
	public class HandoverControl : ControlBase 
	{
		[SerializeField][SetComponent("this")] TitleView _ViewBase ;

		// Use this for initialization
		void Awake() {
		}

		void Start() {
			CoreModalControl.Instance.ActiveModal(this.gameObject);
		}
		
		// Update is called once per frame
		void Update() {
		}

		public override IEnumerator OnOpen()
		{
			// A repeated open does nothing until OnClose clears IsShow.
			if(IsShow){yield break;}

			IsShow = true;

			// Started without waiting, so the setting canvas becomes active while the motion is
			// still playing.
			StartCoroutine(_ViewBase.ShowHandoverMotion());
			CoreModalControl.Instance.ActiveModal("SettingCanvas");
			yield break;
		}

		public override IEnumerator OnClose()
		{
			IsShow = false;
			OnlockInput();

			yield return _ViewBase.StartMotion();

			RootManager.GoNode();
		}

		public override void OnKeyUpdate()
		{
		}

		public override void OnRightClick()
		{
		}

		public override void OnClick()
		{
		}
	}
}
