/*
 * Drives a paged list's page buttons and completion percentage. SetInitPages sizes the pager at 36
 * entries per page and stores a callback that button-driven page changes invoke. UpdatePages
 * refreshes the percentage and disables the current page's button.
 */
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using System;

public class ExtraPageHandler : CoreMonoBehaviour
{
    public int maxPage;
    public int nowPage;
    public float maxCount;
    public float nowCount;

    [SerializeField]
    [SetComponent("Pages/Button{0}",10)]
    ButtonExpander[] _pages;
    [SerializeField]
    [SetComponent("par")]
    ValueControl _par;
    [SerializeField]
    [SetComponent("title")]
    ValueControl _title;

    Action<int> _action;

    private void Awake()
    {

    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetInitPages(int cn, float co, float mx, Action<int> ac)
    {
        maxCount = mx;
        nowCount = co;
        // Ceiling division by 36: 37 entries give 2 pages. Only the first maxPage of the 10
        // buttons stay active, so _pages needs at least 10 entries.
        maxPage = Mathf.CeilToInt(cn / 36f);
        nowPage = 0;
        Debug.Log("SetInitPages {0}/{1}".Params(maxPage, cn));
        for (int i = 0; i < 10; i++)
        {
            _pages[i].gameObject.SetActive(i < maxPage);
        }
        _action = ac;
        _title.text = string.Empty;

        UpdatePages();
    }

    /// <summary>
    /// Must follow SetInitPages, because it calls the stored callback; the int overload changes the
    /// page without calling it.
    /// </summary>
    public void SetPages(ButtonEventData e)
    {
        nowPage = e.buttonIndex;
        _action(nowPage);
        UpdatePages();
    }
    public void SetPages(int n)
    {
        nowPage = n;
        UpdatePages();
    }
    public void UpdatePages()
    {
        // Truncated percentage: 15 of 40 gives 37.
        _par.value1 = (int)((nowCount / maxCount * 100d));
        for (int i = 0; i < _pages.Length; i++)
        {
            _pages[i].interactable = (i != nowPage);
        }
    }
    public void SetInfomation(string nm)
    {
        _title.text = nm;
    }
}
