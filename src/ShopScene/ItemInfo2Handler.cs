/*
 * Item info handler with an extra public base item, created empty; its display comes from
 * ItemInfoHandler.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

namespace ShopScene
{
	/// <summary>
	/// 装備アイテム情報ハンドラ
	/// </summary>
	public class ItemInfo2Handler : ItemInfoHandler
	{
		public FunctionSets.ItemsData _baseItem = new FunctionSets.ItemsData();

		void Start()
		{
		}

		void Update()
		{
		}
	}
}
