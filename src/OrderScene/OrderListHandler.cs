/*
 * Shows a scrolling mission list. GetItemsData fetches the list from a lazily created
 * MissionJunctionFunction. SetData fills a fixed set of block objects starting at the slider's
 * page value, then refreshes the info panel. The page value is an item offset, not a page of
 * blocks, so page-up and page-down move by one item. GetItemsData must run before SetData, since
 * dataList starts null.
 */
using System;
using System.Collections.Generic;
using CoreSystem.Expander;
using FunctionSets;
using UnityEngine;
using UnityEngine.UI;
using DataSet;
using UnityEngine.EventSystems;
using CoreSystem;

namespace OrderScene
{
  public class OrderListHandler : CoreMonoBehaviour,IListBlock
  {
    [SerializeField]
    public OrderInfoHandler dataInfo;
    public MissionJunction.MissionsList dataList = null;
    [SerializeField, SetComponent("Slider")]
    ValuePagesSliderControl _pages;
    [SerializeField, SetComponent("List")]
    ValueGameObjectListControl _blocks;
    private MissionJunction _missionJunction;

    void Awake()
    {
    }

    void OnDestroy()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void GetItemsDataPage(int pn = 0)
    {
      GetItemsData();
      _pages.page = pn;
      SetData();
    }
    
    
    public void GetItemsData()
    {
      _missionJunction = _missionJunction ?? new MissionJunctionFunction();
      dataList = _missionJunction.GetItemDataList();
    }

    /// <summary>
    /// Both tab handlers reload the list and return to page 0, whatever tab number they receive.
    /// </summary>
    public void OnSetTab(int n)
    {
      GetItemsDataPage();
    }
    
    public void OnTab(int e)
    {
      GetItemsDataPage();
    }
    
    public void SetData()
    {
      SetData(_pages.page);
    }

    /// <summary>
    /// With 12 items and 5 blocks the slider max is 7, and page 7 fills the blocks with items 7 to
    /// 11. Blocks past the list end get null; for example, 3 items and 5 blocks leave the last two
    /// empty, with max 0.
    /// </summary>
    public void SetData(int pn)
    {
      _pages.page = pn;

      int n = dataList.Count - _blocks.Count;
      if (n > 0)
      {
        _pages.max = dataList.Count - _blocks.Count;
      }
      else
      {
        _pages.max = 0;
      }
      for (int i = 0; i < _blocks.Count; i++)
      {
        int bpg = _pages.page + i;
        OrderListBlockHandler h = _blocks[i].GetComponent<OrderListBlockHandler>();
        if (bpg < dataList.Count)
        {
          h.SetData(dataList[bpg]);
        } 
        else 
        {
          h.SetData(null);
        }
      }
      
      dataInfo.UpdateData();
    }
    
    public void ClearData()
    {
      dataInfo.ViewClear();
    }
    
    public void OnSelect(ButtonEventData e)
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
  }
}
