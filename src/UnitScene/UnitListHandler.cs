/*
 * Paged list of unit cells with a detail panel. GetItemsData loads the full unit list, or one
 * chara's units when charaItem is set. SetData filters that list by the mode tabs and the
 * favourite toggle, sorts it, updates the count and the page slider, fills the cells six units per
 * row, and then refreshes the detail panel. A bookmark change is written through
 * StatusJunctionFunction, the list is reloaded, and the edited unit is selected again by id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreSystem.Expander;
using CoreSystem;
using FunctionSets;
using Expander = CoreSystem.Expander;

namespace UnitScene
{
	public class UnitListHandler : CoreMonoBehaviour , Expander.IListBlock
	{
		[SerializeField] public UnitInfoHandler dataInfo;
		[SerializeField][SetAsset("EquipImageObjects")] EquipImageObject _equipsImage;
		public FunctionSets.StatusJunction.StatusDataList dataList;
		[SerializeField][SetComponent("panel/pages")] ValuePagesSliderControl _pages;
		[SerializeField][SetComponent("List")] ValueGameObjectListControl _blocks;
		int filterIndex;
		[SerializeField] bool charaItem = false;
		[SerializeField][SetComponent("modes/Sort")] ValueSortUpControl _sorts;
		[SerializeField][SetComponent("modes/favo")] ValueToggleIconControl _favos;
		[SerializeField][SetComponent("modes")] ValueTabSwitchControl _switch;
		[SerializeField][SetComponent("Count")] ValueControl _count;

		public string charaID = string.Empty;


		void Awake()
		{
		}

		void OnDestroy()
		{
		}

		void Start()
		{
			dataInfo.ViewClear();
		}

		void Update()
		{
		}

		public void StartSetData()
		{

			GetItemsDataPage();
		}

		public void GetItemsDataPage()
		{

			GetItemsData();

			GetItemsDataPage(_pages.page);
		}

		public void ItemsDataPage()
		{

			_pages.page = 0;	

			SetData();

			_sorts.DrawUpdate();
			_switch.DrawUpdate();
		}

		public void GetItemsDataPage(int pn)
		{
			FunctionSets.StatusData sd = dataInfo.GetStackData<FunctionSets.StatusData>();
			_pages.page = pn;

			SetData();

			// Clears the detail panel's stacked selection after the page has been redrawn.
			dataInfo.ClearStack();
		}

		public FunctionSets.StatusData GetNewItems(string id)
		{
			// Returns the first non-null entry with the given id, or null when none matches.
			return dataList.Find((a) => {return ((a != null) && (a.id == id));});
		}

		public void GetItemsData()
		{
			FunctionSets.StatusJunctionFunction statusJunction = new StatusJunctionFunction();

			if(charaItem)
			{
				dataList = statusJunction.GetUnitStatusListChara(charaID);
			}
			else
			{
				dataList = statusJunction.GetUnitStatusList();
			}
		}

		public void OnSetTab(int n)
		{
			GetItemsDataPage(0);
		}

		public void SetData()
		{
			SetData(_pages.page);
		}

		public void SetData(int pn)
		{
			int maxCount = 0;
			int count = 0;

			StatusJunctionFunction unitJunction = new StatusJunctionFunction();

			var currentList = dataList;

			// maxCount is taken before filtering, so the counter shows the filtered count against
			// the total, for example 8 of 30.
			maxCount = currentList.Count;

			currentList = unitJunction.GetUnitStatusListJobFavorite(currentList, _switch.GetEnables(), _favos.enable);
			currentList = unitJunction.GetSort(currentList, _sorts.index);
			count = currentList.Count;

			if(_count != null)
			{
				_count.value1 = count;
				_count.max1 = maxCount;
			}

			// Page count from rows of six. With 12 cells (two rows) and 25 units, 25/6 is 4 with a
			// remainder, so max = 4 - 1 = 3 and page 3 shows units 18 to 24. With 24 units, max =
			// 4 - 2 = 2.
			int lastrow = _blocks.Count/6;
			int maxpage = ((currentList.Count/6) - ((currentList.Count%6 != 0) ? lastrow-1: lastrow));

			if(maxpage > 0)
			{ _pages.max = maxpage; }
			else
			{ _pages.max = 0; }

			for(int i=0; i < _blocks.Count; i++)
			{
				// Page pn starts at unit pn*6, so each page step moves by one row while all cells
				// stay filled; cells past the end get null and are hidden.
				int num = pn*6 + i;

				UnitListBlockHandler blockScript =  _blocks[i].GetComponent<UnitListBlockHandler>();

				if (num < currentList.Count)
				{
					blockScript.SetData(currentList[num]);
				}
				else
				{
					blockScript.SetData(null);
				}
			}

			dataInfo.UpdateData();
		}

		public void ClearData()
		{
			dataInfo.ViewClear();
		}

		public void OnSelect(Expander.ButtonEventData e)
		{
		}


		public void OnPage(int n)
		{

			SetData(n);

		}

		public void OnPageUp()
		{
			_pages.page += 1;
			SetData();
		}

		public void OnPageDown()
		{
			_pages.page -= 1;
			SetData();
		}

		public void OnSetBookmark(bool b)
		{
			FunctionSets.StatusData s = (FunctionSets.StatusData)dataInfo.GetStackData();
			if(s != null)
			{
				FunctionSets.StatusJunctionFunction j = new FunctionSets.StatusJunctionFunction();
				j.Setfavorite(s.id, b);
				// The list is reloaded after the change, and the detail panel is pointed at the
				// new object with the same id, because dataList now holds new entries.
				GetItemsDataPage();

				if(dataInfo != null)
				{ dataInfo.SetShowStack(GetNewItems(s.id)); }
 
			}
		}
	}
}
