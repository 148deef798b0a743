/*
 * Draws one cell of the item list, with a picture, rank icon, count and in-use marker, or hides
 * the cell when given null. The item is stored in the cell's expander data. A selection is passed
 * up to the nearest IListBlock parent.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using CoreSystem.Expander;

namespace ShopScene
{
	/// <summary>
	/// アイテムリスト１個ハンドラ
	/// </summary>
	public class ItemListBlockHandler : CoreMonoBehaviour
	{
		[SerializeField]
		IListBlock _parent;
		[SerializeField, SetComponent("panel")]
		GameObject _panel;
		[SerializeField, SetComponent("panel/item")]
		Image _item;
		[SerializeField, SetComponent("panel/Icon")]
		Image _rank;
		[SerializeField, SetComponent("panel/count")]
		ValueControl _count;
		[SerializeField, SetAsset("RankImageObjects")]
		protected RankImageObject	_rankImage;
		[SerializeField, SetComponent("Button")]
		ButtonExpander _Button;
		[SerializeField]
		Image _useitem;
		[SerializeField, SetComponent("this")]
		ExpanderData _expanderData;
		[SerializeField]
		bool _zeroGray;

		public ExpanderData expanderData{get{return _expanderData;}}

		void Start()
		{
		}

		void Update()
		{
		}

		/// <summary>
		/// データを設定
		/// </summary>
		public void SetData(FunctionSets.ItemsData sd)
		{
			if(sd != null)
			{
				// Stores the item, or null below, so expanderData always matches what the cell
				// shows.
				_expanderData.Set(sd);
				if(_item != null && !string.IsNullOrEmpty(sd.image))
				{
					// The loaded sprite is cached on the item, so later draws of the same object
					// skip loading.
					if(sd.sprite == null)
					{
						AssetBundleNames assetbundlename = new AssetBundleNames("itemresource@"+sd.image);
						sd.sprite = AssetLoad.Load<Sprite>(assetbundlename);
						_item.sprite = sd.sprite;
					}
					else
					{
						_item.sprite = sd.sprite;
					}
					_item.color = Color.white;
					// With _zeroGray, an item with flags 0 and number 0 is drawn gray.
					if(_zeroGray && sd.flags == 0 && sd.number == 0)
					{
						_item.color = Color.gray;
					}
					// The rank icon is set only inside the image branch. An item with no image
					// leaves the rank icon as it was.
					if(_rank != null)
					{
						_rank.gameObject.SetActive(true);
						_rank.sprite = _rankImage.sprites[sd.rare];
					}
				}
				_count.value1 = sd.count;
				// A count of zero is drawn gray.
				_count.color = (sd.count != 0) ?  Color.white : Color.gray;
				if(_useitem != null)
				{
					// The marker shows only when useing is 2 or 3.
					_useitem.enabled = (sd.useing == 2 || sd.useing == 3);
				}
				_panel.SetActive(true);
			}
			else
			{
				_expanderData.Set(null);
				_panel.SetActive(false);
			}
		}

		public void OnSelect(ButtonEventData e)
		{
			// When the parent is not set, it is looked up on the first selection and kept.
			if (_parent == null) {
				_parent = GetComponentInParent<IListBlock>();
			}
			_parent.OnSelect(e);
		}
		public void OnDoubleClick(ButtonEventData e)
		{
		}
	}
}
