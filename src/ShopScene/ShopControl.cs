/*
 * Controls the item management screen. It registers itself as the active modal at start. On open
 * it only refreshes the list if the screen is already showing; otherwise it loads the list and
 * clears the info and control panels. The last tab is kept in a static field on close, so
 * reopening starts on that tab.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

namespace ShopScene
{
	/// <summary>
	/// アイテム管理の制御コントロール
	/// </summary>
	public class ShopControl : ControlBase, IModalStartDelay
	{
		[SerializeField, SetComponent("EventCanvas/itemList")]
		ItemListHandler		_itemList;
		[SerializeField, SetComponent("EventCanvas/itemInfo")]
		ItemInfoHandler		_itemInfo;
		[SerializeField, SetComponent("EventCanvas/controlpanel")]
		ItemEditHandler		_controlpanel;

		/// <summary>
		/// Static, so it is shared across instances and starts at 0.
		/// </summary>
		static int _tab;

		void Awake()
		{
		}

		private void OnDestroy()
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
				// Already open: redraws from page 0 using the cached data, without reloading.
				_itemList.ItemsDataPage();
				OnUnlockInput();
			}
			else
			{
				IsShow = true;
				// Loads the data on the saved tab, with nothing selected in the info or control
				// panels.
				_itemList.StartSetData(_tab);
				_itemInfo.OnHide();
				_controlpanel.ViewClear();
				if(_FrontView != null)
				{
					yield return _FrontView.OpenMotion();
				}
				// Input is unlocked only after the open motion has finished.
				OnUnlockInputFirst();
				InformationCutinControl.Instance.SetDialogId(13);
			}
			yield break;
		}
		public override System.Collections.IEnumerator OnClose()
		{
			// The tab is saved before closing so the next OnOpen can restore it.
			_tab = _itemList.tab;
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
			SceneBottomMenuHandler.ReturnHome();
		}
	}
}
