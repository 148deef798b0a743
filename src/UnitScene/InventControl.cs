/*
 * Controls the inventory scene. The static OnShow requests a load of "InventScene" only once,
 * guarded by isLoad until this control is destroyed. Show registers the control as a modal, and
 * the first OnOpen activates the back panel, calls Show on the four sub-handlers and starts the
 * bottom menu. Hide plays the close sound and passes this object and the scene name to
 * RestorModalUnloadScene.
 */
using CoreSystem;
using FunctionSets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnitScene
{
	public class InventControl : ControlBase
	{
		#region init(初期設定処理)
		[SerializeField]
		[SetComponent("BackPanel")]
		RectTransform _BackPanel = null;
		[SerializeField]
		[SetComponent("BackPanel/SceneBottom")]
		InventSceneBottomMenuHandler _InventSceneBottomMenu = null;
		[SerializeField]
		[SetComponent("BackPanel")]
		GameObject _inventCanvas;
		[SerializeField]
		[SetComponent("BackPanel/chara")]
		InventCharaHandler _chara;
		[SerializeField]
		[SetComponent("BackPanel/unit")]
		InventUnitHandler _unit;
		[SerializeField]
		[SetComponent("BackPanel/item")]
		InventItemHandler _item;
		[SerializeField]
		[SetComponent("BackPanel/data")]
		InventDataHandler _data;
		#endregion

		#region member(メンバ宣言)
		#endregion

		// Use this for initialization
		void Awake()
		{
			// The back panel starts hidden so nothing shows until OnOpen activates it.
			IsShow = false;
			_BackPanel.gameObject.SetActive(false);
		}

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update () {
		}

		#region IModal
		/// <summary>
		/// 開く時の設定.
		/// </summary>
		public override IEnumerator OnOpen()
		{
			if (IsShow)
			{
				OnUnlockInput();
				yield break;
			}
			IsShow = true;
			_BackPanel.gameObject.SetActive(true);
			_chara.Show();
			_unit.Show();
			_item.Show();
			_data.Show();
			_InventSceneBottomMenu.MenuStart();
			OnUnlockInputFirst();
			
			yield break;
		}
		public override IEnumerator OnClose()
        {
			// Closing only clears the flag and locks input; the back panel stays active.
			IsShow = false;
            OnlockInput();
			yield break;
        }
		#endregion

		#region OnKeyUpdate(キー操作とか)
		/// <summary>
		/// キー入力.
		/// </summary>
		public override void OnKeyUpdate()
        {
		}
		#endregion

		#region シーン移動ってんじゃねえけど移動するぜだよ。
		public void Show()
		{
			CoreModalControl.Instance.ActiveModal(gameObject);
		}
		
		public void Hide()
		{
            CoreSystem.SoundManager.SoundManager5.Instance.PlaySystem(soundResources.Close);
			CoreModalControl.Instance.RestorModalUnloadScene(gameObject, "InventScene");
		}

		/// <summary>
		/// Static, so it is shared across scene loads. It is true from the LoadScene request until
		/// this control's OnDestroy, which stops repeated OnShow calls from loading the scene
		/// twice.
		/// </summary>
		public static bool isLoad = false;
		/// <summary>
		/// InventSceneだよ。シーンの初期
		/// </summary>
		public static void OnShow()
		{
			if (!isLoad)
			{
				isLoad = true;
                CoreModalControl.Instance.LoadScene("InventScene");

			}
		}
		
		void OnDestroy()
		{
			isLoad = false;
		}
		#endregion

	}
}
