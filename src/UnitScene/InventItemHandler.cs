/*
 * Item panel of the inventory scene. Show hides the item info view and then starts the item list
 * with 0.
 */
using CoreSystem;
using ShopScene;
using UnityEngine;

namespace UnitScene
{
	public class InventItemHandler : CoreMonoBehaviour
	{
		#region init(初期設定処理)
		[SerializeField]
		[SetComponent("this")]
		GameObject _panel;
		[CoreSystem.SetComponent("itemList")]
		public ShopScene.ItemListHandler _itemList;
		[CoreSystem.SetComponent("ItemInfo")]
		public ShopScene.ItemInfoHandler _ItemInfo;
		/// <summary>
		/// Unlike the two fields above, this one carries no SetComponent attribute.
		/// </summary>
		public ShopScene.ItemEditHandler _ItemEdit;
		#endregion

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}

		#region パブリックメソッド
		public void Show()
		{
			////先に出して置く、そうじゃないと見た目わるい
			_ItemInfo.OnHide();
			_itemList.StartSetData(0);
		}
		#endregion
	}
}
