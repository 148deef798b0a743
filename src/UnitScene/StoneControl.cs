/*
 * Controls the unit list screen and registers itself as the active modal at start. On first open
 * it loads the unit list, plays the front view motion and then unlocks input. On close it locks
 * input and plays the close motion.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

namespace UnitScene
{
	/// <summary>
	/// ユニット編成の制御コントロール
	/// </summary>
	public class StoneControl : ControlBase, IModalStartDelay
	{
		[SerializeField, SetComponent("EventCanvas/unitList")]
		UnitListHandler		_unitList;

		void Awake()
		{
		}

		void Start()
		{
			CoreModalControl.Instance.ActiveModal(gameObject);
		}


		void Update()
		{
		}

		public override System.Collections.IEnumerator OnOpen()
		{
			if(IsShow)
			{
				OnUnlockInput();
			}
			else
			{
				// IsShow is set before the motion, so a repeated OnOpen during it takes the first
				// branch and only unlocks input.
				IsShow = true;
				_unitList.StartSetData();
				if(_FrontView != null)
				{
					yield return _FrontView.OpenMotion();
				}
				OnUnlockInputFirst();
				InformationCutinControl.Instance.SetDialogId(1);
			}
			yield break;
		}
		public override System.Collections.IEnumerator OnClose()
		{
			IsShow = false;
			OnlockInput();
			if(_FrontView != null)
			{
				yield return _FrontView.CloseMotion(0.2f);
			}
			yield break;
		}
		public override void OnKeyUpdate()
		{
		}

		public override void OnRightClick()
		{
		}
	}
}
