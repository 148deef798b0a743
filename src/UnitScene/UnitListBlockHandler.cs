/*
 * One cell of the unit list. SetData fills the cell from a StatusData, or hides it and clears its
 * stored data when given null, and OnSelect passes selections on to the enclosing list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreSystem;
using CoreSystem.Expander;
using Expander = CoreSystem.Expander;

namespace UnitScene
{
	public class UnitListBlockHandler : CoreMonoBehaviour 
	{
		[SerializeField] Expander.IListBlock _parent;
		[SerializeField][SetComponent("panel")] GameObject _panel;
		[SerializeField][SetComponent("panel")] UnitListBlockImageHandler _unitListBlockImage;
		[SerializeField][SetComponent("panel/stat")] ValueListControl _skillList;
		[SerializeField][SetComponent("this")] ExpanderData _expanderData;

		void Start () 
		{
		}

		void Update () 
		{
		}

		public void SetData(FunctionSets.StatusData sd)
		{
			if(sd != null)
			{
				_panel.SetActive(true);
				_expanderData.Set(sd);

				if(_unitListBlockImage != null)
				{
					_unitListBlockImage.ViewData(sd);
				}

				if(_skillList != null)
				{
					// Four skill slots. For example, a unit with two skills shows slots 0 and 1,
					// each with its skill's image and first value, and hides slots 2 and 3.
					for(int i = 0; i < 4; i++)
					{
						bool b = i < sd.skilllist.Count;
						_skillList[i].gameObject.SetActive(b);
						if(b)
						{
							_skillList[i].targetImage.sprite = AssetLoad.Load<Sprite>(sd.skilllist[i].image);
							_skillList[i].value1 = sd.skilllist[i].value[0];
						}
					}
				}
			}
			else
			{
				_expanderData.Set(null);
				_panel.SetActive(false);
			}
		}

		public void OnSelect(Expander.ButtonEventData e)
		{
			if(_parent == null)
			{
				// Looked up on first use when not set in the inspector and kept after that; with
				// no IListBlock parent, the selection is dropped.
				_parent = GetComponentInParent<Expander.IListBlock>();
			}
			if(_parent != null)
			{
				_parent.OnSelect(e);
			}
		}

		public void OnDoubleClick(Expander.ButtonEventData e)
		{
		}
	}
}
