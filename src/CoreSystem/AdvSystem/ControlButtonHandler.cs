using System;
using UnityEngine;
using Object = UnityEngine.Object;

using CoreSystem.UnityExtensions;
using CoreSystem.Collections;
using CoreSystem.SoundManager;
using CoreSystem;

namespace CoreSystem.AdvSystem
{
	/// <summary>
	/// ボタンイベントによるシステムコントロール機能モジュール
	/// </summary>
	public class  ControlButtonHandler : CoreMonoBehaviour
	{
		/// <summary>
		/// Each public handler forwards its button event unchanged to this control. It must be
		/// assigned in the Inspector, or every handler throws.
		/// </summary>
		[SerializeField]
        private AdventureControl _control;
		public ControlButtonHandler(){
			//
			//コントローラ=SkipModeSw,AutoModeSw,SceneJump(Ok|Cancel)
		}
		private void Start(){
		}
		private void Update(){
		}

		//
		//モード設定
		//
		/// <summary>
		/// Ons the skip mode.
		/// </summary>
		/// <param name="e">E.</param>
		public void OnSkipMode(CoreSystem.Expander.ButtonEventData e){
			// Skip and auto mode are separate toggles, each with its own button event.
			_control.OnSkipMode(e);
		}

		/// <summary>
		/// Ons the auto mode.
		/// </summary>
		/// <param name="e">E.</param>
		public void OnAutoMode(CoreSystem.Expander.ButtonEventData e){
			_control.OnAutoMode(e);
		}


		//
		//シーンジャンプ
		//
		/// <summary>
		/// Ons the scene jump.
		/// </summary>
		/// <param name="e">E.</param>
		public void OnSceneJump(CoreSystem.Expander.ButtonEventData e){
			// Confirm and cancel of a scene jump come from separate buttons and are forwarded
			// separately.
			_control.OnSceneJump(e);
		}

		/// <summary>
		/// Ons the scene jump cancel.
		/// </summary>
		/// <param name="e">E.</param>
		public void OnSceneJumpCancel(CoreSystem.Expander.ButtonEventData e){
			_control.OnSceneJumpCancel(e);
		}
	}
}
