/*
 * Shows the cost panel for making an item and sets the create and delete buttons from it. ViewData
 * works out a quantity from the count widget, capped by the item's limit, and fills the gold,
 * magic and up to three material rows with needed and held values. CreateCheck reads those same
 * widget values back, so its answer depends on ViewData having filled them first. OnItemCreate
 * takes the item held by the linked info handler and hands it to the item functions with the
 * count. It then reloads the list and points the info handler at the reloaded copy of that item.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem.Expander;
using CoreSystem;
using FunctionSets;

namespace ShopScene
{
	/// <summary>
	/// アイテム生成ハンドラ
	/// </summary>
	public class ItemEditHandler : CoreMonoBehaviour
	{
		[SerializeField, SetComponent("panel")]
		GameObject _panel;
		/// <summary>
		/// ViewData and CreateCheck index exactly three material rows, so both arrays need at least
		/// three entries.
		/// </summary>
		[SerializeField, SetComponent("panel/material{0}", 3)]
		ValueSet2Control[] _material;
		[SerializeField, SetComponent("panel/material{0}", 3)]
		ValueTextControl[] _materialtxt;
		[SerializeField, SetComponent("panel/gold")]
		ValueControl _gold;
		[SerializeField, SetComponent("panel/element")]
		ValueControl _element;
		[SerializeField]
		ButtonExpander _done;
		[SerializeField]
		ButtonExpander _del;
		[SerializeField, SetAsset("PaysImageObjects")]
		PaysImageObject _paysImage;
		[SerializeField, SetAsset("RankImageObjects")]
		protected RankImageObject	_rankImage;
		[SerializeField]
		protected ButtonImageSoundObject	_buttonImage;
		[SerializeField, SetComponent("buycount")]
		ValueCountUpControl _count;
		/// <summary>
		/// When set, each cost widget turns red if the held amount is below the needed amount.
		/// </summary>
		[SerializeField]
		bool _colored;
		/// <summary>
		/// When set, the shown quantity is always one, whatever the count widget says.
		/// </summary>
		[SerializeField]
		bool _one;
		[SerializeField]
		ItemListHandler _itemList;
		[SerializeField]
		ItemInfoHandler _itemInfo;
		[SerializeField]
		AudioClip _CreateAudio;

		void Awake()
		{
		}

		void Start()
		{
		}

		void Update()
		{
		}

		public void ViewData(ItemsData im)
		{
			if(im != null)
			{
				if(im.materials.Count > 0)
				{
					_panel.SetActive(true);

					GamedataJunctionFunction gamedata = new GamedataJunctionFunction();
					GameInfoData gameinfo = gamedata.GetGameInfoData();

					int cn = _count.count;
					// Caps the quantity so number plus quantity stays within limit. For example,
					// count 5, number 8 and limit 10 give 2; an item already at its limit gives 0,
					// which the next lines raise to 1 so per-unit costs still show.
					if(im.number+cn > im.limit) cn = im.limit-im.number;
					if(_one) cn = 1;
					if(cn == 0) cn = 1;

					_gold.value1 = im.cost[0]*cn;
					_gold.value2 = gameinfo.gold.now;
					if(_colored) _gold.color = (_gold.value2 < _gold.value1) ? Color.red : Color.white;
					_element.value1 = im.cost[1]*cn;
					_element.value2 = gameinfo.magic.now;
					if(_colored) _element.color = (_element.value2 < _element.value1) ? Color.red : Color.white;

					for(int i = 0; i < 3; i++)
					{
						// Rows past the item's material count are hidden, and CreateCheck skips
						// hidden rows.
						bool ist = i < im.materials.Count;
						_material[i].gameObject.SetActive(ist);
						if(ist)
						{
							if(!im.materials[i].image.IsEmpty())
							{
								AssetBundleNames assetbundlename = new AssetBundleNames("itemresource@"+im.materials[i].image);
								_material[i].targetImage.sprite = AssetLoad.Load<Sprite>(assetbundlename);
							}
							_material[i].value1 = im.materials[i].cost*cn;
							_material[i].value2 = im.materials[i].now;
							if(_colored) _material[i].color = (_material[i].value2 < _material[i].value1) ? Color.red : Color.white;
							if(_materialtxt[i] != null)
							{
								_materialtxt[i].text = im.materials[i].name;
								// The material's rank is used directly as an index into the rank
								// sprites.
								_materialtxt[i].targetImage.sprite = _rankImage.sprites[im.materials[i].rank];
							}
						}
					}
				}
				else
				{
					ViewClear();
				}
				if(_del != null) 
				{
					// Delete is enabled only when the item's count is positive.
					_del.SetInteractableAll(im.count > 0);
				}
				if(_done != null) 
				{
					// CreateCheck compares the widget values filled above, so this has to come
					// after them.
					_done.SetInteractableAll(CreateCheck(im));
					int flags = im.flags;
					// flags selects the icon and label token here and the sound in OnItemCreate,
					// all from the same _buttonImage entry.
					_done.IconTarget.sprite = _buttonImage.sprites[flags];
					_done.MLabelTarget.text = TextResource.Get("scene_item", _buttonImage.tokens[flags]);
				}
			}
			else
			{
				ViewClear();
			}
		}
		public void ViewClear()
		{
			_panel.SetActive(false);
			if(_del != null) 
			{
				_del.SetInteractableAll(false);
			}
			if(_done != null) 
			{
				_done.SetInteractableAll(false);
			}
		}

		public bool CreateCheck(ItemsData im)
		{
			bool rtn = true;
			int cn = _count.count;
			// Same cap as in ViewData, but without raising zero to one or applying _one. An item
			// at its limit, or a count of zero, therefore returns false.
			if(im.number+cn > im.limit) cn = im.limit-im.number;
			rtn = (cn == 0) ? false : rtn;
			rtn = (_gold.value2 < _gold.value1) ? false : rtn;
			rtn = (_element.value2 < _element.value1) ? false : rtn;

			for(int i = 0; i < 3; i++)
			{
				// Only material rows that ViewData made visible take part in the check.
				if(_material[i].gameObject.activeSelf)
				{
					rtn = (_material[i].value2 < _material[i].value1) ? false : rtn;
				}
			}
			return rtn;
		}

		public void OnItemCreate(ButtonEventData e)
		{
			// The info handler's stack must hold an ItemsData; when it is null, nothing happens.
			ItemsData sd = (ItemsData)_itemInfo.Stack;
			if(sd != null)
			{
				ItemsJunctionFunction itemsdata = new ItemsJunctionFunction();
				itemsdata.OnItemCreate(sd, _count.count);
				PlaySound(_buttonImage.audios[sd.flags]);
				FunctionSet.Instance.gameloop.OnOpenCheck();
				// Reloads the list so the new counts show. GetNewItems then finds the reloaded
				// object with the same id, so the info panel shows fresh data instead of the old
				// object.
				_itemList.GetItemsDataPage();
				if(_itemInfo != null)
				{
					_itemInfo.SetShowStack(_itemList.GetNewItems(sd.id));
				}
			}
		}
	}
}
