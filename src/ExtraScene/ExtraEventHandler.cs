/*
 * Shared paging grid for the CG and H modes. It shows 36 entries per page across up to 12 page
 * buttons, and the current page is stored in static ExtraControl.Page. SetData receives the entry
 * list and the seen and total counts, sizes the pager and fills the slots. For each slot the
 * per-mode IExtraEventHandler on the same object builds the ButtonDatas, and unused slots are
 * cleared.
 */
using CoreSystem;
using CoreSystem.Expander;
using System.Collections.Generic;
using UnityEngine;

namespace ExtraScene
{
    public class ExtraEventHandler : CoreMonoBehaviour
    {
        public int maxPage;
        public float maxCount;
        public float nowCount;

        [SerializeField]
        int _mode;

        [SerializeField]
        [SetComponent("panel/Select/item{0}",36)]
        ExtraCgButtonHandler[] _items;
        [SerializeField]
        [SetComponent("panel/Pages/Button{0}",12)]
        ButtonExpander[] _pages;
        [SerializeField]
        [SetComponent("panel/Par")]
        ValueControl _par;
        [SerializeField]
        [SetComponent("panel/Title")]
        ValueControl _title;

        ButtonEventData _OnClick;
        List<DataSet.ExtraDataSet> _datas;
        List<ButtonDatas> _itemList = new List<ButtonDatas>();

        void Start()
        {
        }
        void Update()
        {
        }

        public void SetData(List<DataSet.ExtraDataSet> da, int[] mm)
        {
            // The counts must be set before SetInitPages, which computes the percentage from them.
            nowCount = mm[0];
            maxCount = mm[1];

            _datas = da;
            SetInitPages(_datas.Count);
            UpdateLists(ExtraControl.Page);
        }

        public void UpdatePages()
        {
            UpdateLists(ExtraControl.Page);
        }

        public void UpdateLists(int n)
        {
            ExtraControl.Page = n;
            _itemList = GetLists(ExtraControl.Page);

            // _items must hold 36 slots; slots past the end of the page's list are cleared.
            for (int i = 0; i < 36; i++)
            {
                if (i < _itemList.Count)
                {
                    _items[i].SetData(_itemList[i]);
                }
                else
                {
                    _items[i].ClearData();
                }
            }
            for (int i = 0; i < _pages.Length; i++)
            {
                _pages[i].interactable = (i != ExtraControl.Page);
            }
        }

        public void SetInitPages(int cn)
        {
            // Ceiling division: 50 entries give 2 pages, and only that many page buttons stay
            // active.
            maxPage = Mathf.CeilToInt(cn / 36f);
            for (int i = 0; i < _pages.Length; i++)
            {
                _pages[i].gameObject.SetActive(i < maxPage);
            }
            if (_title != null)
            {
                _title.text = string.Empty;
            }
            // Truncated to an int: 3 of 7 gives 42.
            _par.value1 = (int)((nowCount / maxCount * 100d));
            UpdatePages();
        }

        public void SetPages(ButtonEventData e)
        {
            ExtraControl.Page = e.buttonIndex;
            UpdatePages();
        }
        public void SetPages(int n)
        {
            ExtraControl.Page = n;
            UpdatePages();
        }
        public List<ButtonDatas> GetLists(int pg)
        {
            var list = new List<ButtonDatas>();
            for (int i = 0; i < 36; i++)
            {
                // Absolute entry index: page 1 covers 36 to 71, so with 50 entries it yields 14
                // items.
                int k = 36 * pg + i;
                // The CG or H handler on this object decides the unlock state and the counts.
                var h = GetComponent<IExtraEventHandler>();
                if (k < _datas.Count)
                {
                    list.Add(h.GetButtonDatas(k, _datas));
                }
            }
            return list;
        }
        public void OnInfomationShow(ButtonEventData ev)
        {
            var a = ev.expanderData[0].Get<ButtonDatas>();
            if (a.view)
            {
                // Only viewable entries update the title, using the name their handler set.
                _title.text = a.name;
            }
        }
    }
}
