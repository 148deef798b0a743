/*
 * Fills the item detail panel from the ItemsData held by the info base class, and clears it again.
 * ViewData passes the same item to the picture block, both skill lists and the linked edit
 * handler. One call therefore refreshes the whole panel, including the create and delete button
 * states. ViewClear resets each of those parts, while OnHideEvent resets only the edit handler.
 * OnSetBaseItem takes a status record, stacks its equipped item, refreshes and shows the panel.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem.Expander;
using CoreSystem;

namespace ShopScene
{
	/// <summary>
	/// アイテム情報ハンドラ
	/// </summary>
	public class ItemInfoHandler : InfoHandlerBase
	{
		[SerializeField, SetComponent("panel")]
		protected GameObject _panel;
		[SerializeField, SetComponent("panel/name")]
		protected ValueControl _name;
		[SerializeField, SetComponent("panel/rank")]
		protected Image _rank;
		[SerializeField, SetComponent("panel/status/para{0}", 6)]
		protected ValueControl[] _para;
		/// <summary>
		/// A second widget under each stat row; it shows the stat's next value.
		/// </summary>
		[SerializeField, SetComponent("panel/status/para{0}/Value0", 6)]
		protected ValueControl[] _para2;
		[SerializeField, SetComponent("panel/equip")]
		protected ItemImageBlockHandler _equip;
		[SerializeField, SetComponent("panel/count")]
		protected ValueControl _count;
		[SerializeField, SetComponent("panel/statusskill")]
		protected UnitScene.SkillListHandler _skill;
		[SerializeField, SetComponent("panel/skillList")]
		protected UnitScene.SkillListHandler _skillList;
		[SerializeField, SetComponent("panel/comment")]
		protected ValueControl _comment;
		/// <summary>
		/// Uses the same panel/equip path as _equip, so both resolve from that one object.
		/// </summary>
		[SerializeField, SetComponent("panel/equip")]
		protected ItemEditHandler _itemEdit;
		[SerializeField, SetAsset("PaysImageObjects")]
		protected PaysImageObject	_paysImage;
		[SerializeField, SetAsset("RankImageObjects")]
		protected RankImageObject	_rankImage;
		[SerializeField, SetAsset("JobImageObjects")]
		protected JobImageObject	_jobImage;

		void Start()
		{
		}

		void Update()
		{
		}

		/// <summary>
		/// 表示
		/// </summary>
		public override void ViewData()
		{
			// When nothing of this type is stacked, this is null and the panel is left as it is.
			FunctionSets.ItemsData pd = GetData<FunctionSets.ItemsData>();
			if(pd != null)
			{
				if(_equip != null)
				{
					_equip.ViewData(pd);
				}
				if(_name != null)
				{
					_name.text = pd.name;
				}
				if(_rank != null)
				{
					_rank.gameObject.SetActive(true);
					// rare is used directly as an index into the rank sprites.
					_rank.sprite = _rankImage.sprites[pd.rare];
				}
				if(_count != null)
				{
					// For flags 0, the count shows unequipped against equipped; for example,
					// number 5 and equips 2 show 3 and 2. Any other flags show count against
					// limit.
					if(pd.flags == 0)
					{
						_count.SetActive(true);
						_count.label = TextResource.Get("scene_unit", "所持装備");
						_count.value1 = pd.number-pd.equips;
						_count.value2 = pd.equips;
					}
					else
					{
						_count.SetActive(true);
						_count.label = TextResource.Get("scene_item", "所持数");
						_count.value1 = pd.count;
						_count.value2 = pd.limit;
					}
				}

				// The six rows map in order to hp, mp, pow, def, tec and mnd. Each shows now and
				// add, and next goes in the second widget, so _para and _para2 need six entries.
				if(_para[0] != null)
				{
					_para[0].SetActive(true);
					_para[0].value1 = pd.hp.now;
					_para[0].value2 = pd.hp.add;
					if(_para2[0] != null)
					{
						_para2[0].value1 = pd.hp.next;
					}
				}
				if(_para[1] != null)
				{
					_para[1].SetActive(true);
					_para[1].value1 = pd.mp.now;
					_para[1].value2 = pd.mp.add;
					if(_para2[1] != null)
					{
						_para2[1].value1 = pd.mp.next;
					}
				}
				if(_para[2] != null)
				{
					_para[2].SetActive(true);
					_para[2].value1 = pd.pow.now;
					_para[2].value2 = pd.pow.add;
					if(_para2[2] != null)
					{
						_para2[2].value1 = pd.pow.next;
					}
				}
				if(_para[3] != null)
				{
					_para[3].SetActive(true);
					_para[3].value1 = pd.def.now;
					_para[3].value2 = pd.def.add;
					if(_para2[3] != null)
					{
						_para2[3].value1 = pd.def.next;
					}
				}
				if(_para[4] != null)
				{
					_para[4].SetActive(true);
					_para[4].value1 = pd.tec.now;
					_para[4].value2 = pd.tec.add;
					if(_para2[4] != null)
					{
						_para2[4].value1 = pd.tec.next;
					}
				}
				if(_para[5] != null)
				{
					_para[5].SetActive(true);
					_para[5].value1 = pd.mnd.now;
					_para[5].value2 = pd.mnd.add;
					if(_para2[5] != null)
					{
						_para2[5].value1 = pd.mnd.next;
					}
				}
				if(_skill != null)
				{
					_skill.ViewData(pd.passiveSkills);
				}
				if(_skillList != null)
				{
					_skillList.ViewData(pd.activeSkills);
				}
				if(_comment != null)
				{
					_comment.text = pd.comment;
				}
				if(_itemEdit != null)
				{
					// Also refreshes the cost panel and the create and delete buttons for this
					// item.
					_itemEdit.ViewData(pd);
				}
			}
		}
		/// <summary>
		/// クリア
		/// </summary>
		public override void ViewClear()
		{
			if(_equip != null)
			{
				_equip.ViewData(null);
			}
			if(_name != null)
			{
				_name.text = string.Empty;
			}
			if(_rank != null)
			{
				_rank.gameObject.SetActive(false);
			}
			if(_count != null)
			{
				_count.SetActive(false);
			}
			// Only the first widget of each stat row is hidden here.
			for(int i = 0; i < _para.Length; i++)
			{
				if(_para[i] != null)
				{
					_para[i].SetActive(false);
				}
			}
			if(_skill != null)
			{
				_skill.ViewData(null);
			}
			if(_skillList != null)
			{
				_skillList.ViewData(null);
			}
			if(_comment != null)
			{
				_comment.text = string.Empty;
			}
			if(_itemEdit != null)
			{
				_itemEdit.ViewClear();
			}
		}

		/// <summary>
		/// 非表示受取
		/// </summary>
		public override void OnHideEvent()
		{
			// Hiding clears only the edit panel; the other fields keep their values.
			if(_itemEdit != null)
			{
				_itemEdit.ViewClear();
			}
		}

		public void OnSetBaseItem(object da)
		{
			// da must be a StatusData; its equipped item becomes the stacked data.
			FunctionSets.StatusData pd = (FunctionSets.StatusData)da;
			SetDataStack(pd.equip);

			// Refreshes from the new stack first, then shows the panel.
			UpdateData();
			OnShow(true);
		}

		public void OnSetBaseItemClear()
		{
			OnHide(true);
		}
	}
}
