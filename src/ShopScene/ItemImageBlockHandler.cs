/*
 * Shows an item's picture, name and up to six active skill icons, or hides them all when given
 * null. The item picture loads from the item resource bundle by the item's image name. Skill icons
 * load straight from each skill's image value.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace ShopScene
{
	/// <summary>
	/// アイテムデータ画像ハンドラ
	/// </summary>
	public class ItemImageBlockHandler : CoreMonoBehaviour
	{
		[SerializeField, SetComponent("ItemImage")]
		Image _itemImage;
		[SerializeField, SetComponent("skillicon{0}", 6)]
		Image[] skillicon;
		[SerializeField, SetComponent("name")]
		ValueControl _name;
		[SerializeField]
		bool _skilview;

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
				// An item with an empty image keeps whatever sprite and visibility the picture had
				// before.
				if(!im.image.IsEmpty())
				{
					_itemImage.gameObject.SetActive(true);
					AssetBundleNames assetbundlename = new AssetBundleNames("itemresource@"+im.image);
					_itemImage.sprite = AssetLoad.Load<Sprite>(assetbundlename);
				}
				if(_name != null)
				{
					_name.text = im.name;
				}
				for(int i = 0; i < 6; i++)
				{
					// With _skilview off, every icon is hidden. With it on, icons past the skill
					// count are hidden. skillicon needs six entries.
					if(_skilview)
					{
						bool ist = i < im.activeSkills.Count;
						skillicon[i].gameObject.SetActive(ist);
						if(ist)
						{
							skillicon[i].sprite = AssetLoad.Load<Sprite>(im.activeSkills[i].image);
						}
					}
					else
					{
						skillicon[i].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				_itemImage.gameObject.SetActive(false);
				if(_name != null)
				{
					_name.text = string.Empty;
				}
				for(int i = 0; i < 6; i++)
				{
					skillicon[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
