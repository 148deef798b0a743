/*
 * Drives the save/load screen. It shows and hides the panel with scale-and-fade tweens, keeps a
 * running play-time readout while the panel is active, and fills eleven slot buttons and an info
 * pane from GameDatas.Instance.savedataList. The caller sets the mode with SetInit, then runs
 * OnShowMotion, which sets the title for that mode, can take a screenshot first, and redraws the
 * slots. OnPageMove and DrawUpdate share OptionSaveSet.Save.currentUserPage to decide which ten
 * saved slots follow the fixed slot 0. The captured texture is exposed through shot.
 */
using System;
using System.Collections;
using CoreSystem;
using CoreSystem.Expander;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SaveLoadView : ViewBase
{

    [SerializeField, SetComponent("this")]
    private SaveLoadControl _saveLoadControl;

    [SerializeField, SetComponent("Panel/InfoBack/Info")]
    private SaveloadInfoHandler _saveloadInfoHandler;

    /// <summary>
    /// When true, ShowMotion takes a screenshot before the panel becomes visible, so the capture
    /// shows the screen underneath rather than this panel.
    /// </summary>
    private bool _snapEnable;

    /// <summary>
    /// Read on every access rather than cached, so slot drawing always reflects the current save
    /// list. Indices reach 110 (page 10, button 10), so the list needs at least 111 entries.
    /// </summary>
    private GameDatas.SaveLoadAttach[] dataList
    {
        get { return GameDatas.Instance.savedataList; }
    }

    [SerializeField, SetComponent("Panel/ListPanel/saveload_{0}", 11)]
    private GameObject[] _pageButtons;

    public GameObject[] pageButtons
    {
        get { return _pageButtons; }
    }

    [SerializeField, SetComponent("Panel")]
    private GameObject Panel;

    [SerializeField, SetComponent("Panel/InfoBack/NowPlayTimes")]
    private TextMeshProUGUI _playTimeText;

    [SerializeField, SetComponent("Panel/InfoBack/TitleText")]
    private TextMeshProUGUI _titleText;

    /// <summary>
    /// Filled by snapScreen; stays null until the first capture.
    /// </summary>
    private Texture2D m_shot;

    /// <summary>
    /// スクリーンショット画像
    /// </summary>
    public Texture2D shot
    {
        get { return m_shot; }
    }

    public override void ResetControlComponents()
    {
        SetControlComponents();
    }

    public override void SetControlComponents()
    {
    }

    private void Awake()
    {
        // Start hidden; the panel only becomes active through ShowMotion or SetPanelActive.
        IsShow = false;
        Panel.SetActive(false);
    }


    private void Start()
    {
    }


    [SerializeField, SetComponent("Panel/ListPanel/Tab/ButtonP{0}", 11)]
    private ButtonExpander[] ButtonP;


    /// <summary>
    /// Set by SetInit; it picks the title text in OnShowMotion and is passed to every slot button
    /// in DrawUpdate.
    /// </summary>
    private SaveLoadControl.ModeType m_mode;

    /// <summary>
    /// 表示時に毎回呼ぶイニシャライズ
    /// </summary>
    /// <param name="t"></param>
    public void SetInit(SaveLoadControl.ModeType t)
    {
        m_mode = t;
    }

    // Update is called once per frame
    private void Update()
    {
        // Skip the per-frame text update while the panel is hidden.
        if (!Panel.gameObject.activeSelf)
            return;
        // Total play time in ticks is the time elapsed since GameDatas.startPlayTimes plus the
        // ticks already stored in GameDatas.gamePlayTimes.
        long nowgameplaytick =
            (DateTime.Now.Ticks - GameDatas.startPlayTimes.Ticks) + GameDatas.gamePlayTimes;
        var playTimeSpan = new TimeSpan(nowgameplaytick);
        // Whole days are folded into hours, so 1 day 2 h 5 min 7 s shows as 26:05:07 rather than
        // wrapping at 24.
        _playTimeText.text = string.Format(
            "プレイ時間 {0}:{1:00}:{2:00}",
            playTimeSpan.Days * 24 + playTimeSpan.Hours,
            playTimeSpan.Minutes,
            playTimeSpan.Seconds
        );
    }


    public void SetExecButtom(int i, int n)
    {
        bool Enable = false;
        bool DeleteEnable = false;

        if (i == 0)
        {
            //Exec
            if (m_mode == SaveLoadControl.ModeType.Load && dataList[n] != null)
            {
                Enable = true;
            }
        }
        else
        {
            //Delete
            if (m_mode == SaveLoadControl.ModeType.Load && dataList[n] != null)
            {
                Enable = true;
            }
            else if (m_mode == SaveLoadControl.ModeType.Save)
            {
                Enable = true;
            }
        }

        if (dataList[n] != null)
        {
            DeleteEnable = true;
        }
    }

    public void SetInfoPanel(int n)
    {
        // -1 means no slot is selected: the info pane is cleared and shows number 0 with no data.
        if (n == -1)
            _saveloadInfoHandler.SetData(0, null, false);
        else
            _saveloadInfoHandler.SetData(n, dataList[n], false);
    }

    /// <summary>
    /// パネルの表示非表示
    /// </summary>
    /// <param name="b"></param>
    public void SetPanelActive(bool b)
    {
        Panel.SetActive(b);
    }

    /// <summary>
    /// スナップの有完を設定
    /// </summary>
    /// <param name="b"></param>　trueで有効
    public void SetSnapEnable(bool b)
    {
        _snapEnable = b;
    }

    /// <summary>
    /// スナップショット
    /// </summary>
    public void SnapScreenCall()
    {
        // Runs as a coroutine because the capture has to wait for the end of the frame.
        StartCoroutine(snapScreen());
    }


    public IEnumerator OnShowMotion()
    {
        DrawUpdate();
        // Clear the info pane so a slot selected during an earlier showing does not stay on
        // screen.
        _saveloadInfoHandler.SetData(0, null, false);
        switch (m_mode)
        {
            case SaveLoadControl.ModeType.Save:
                _titleText.text = "セーブ";
                break;
            case SaveLoadControl.ModeType.HandSave:
                _titleText.text = "引継ぎ用セーブ";
                break;
            case SaveLoadControl.ModeType.Load:
                _titleText.text = "ロード";
                break;
        }

        yield return ShowMotion();
    }


    private IEnumerator ShowMotion()
    {
        IsShow = true;

        // The capture happens before Panel.SetActive(true), so the screenshot does not include
        // this panel.
        if (_snapEnable)
            yield return snapScreen();

        Panel.SetActive(true);
        var mRT = Panel.GetComponent<RectTransform>();
        mRT.anchoredPosition = Vector2.zero;
        // The panel starts 5% oversized and transparent, then settles to scale 1 over 0.4 s while
        // fading in over 0.2 s. The 0.4 s wait lets both tweens finish before the page tabs are
        // enabled.
        mRT.localScale = new Vector2(1.05f, 1.05f);
        canvasGroup.alpha = 0;
        mRT.DOScale(1, 0.4f).SetEase(Ease.OutCubic);
        canvasGroup.DOFade(1, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSecondsRealtime(0.4f);
        // The tab for the current page is made non-interactive and the other ten are enabled,
        // covering pages 0 to 10.
        for (var i = 0; i < 11; i++)
        {
            ButtonP[i].interactable = !(OptionSaveSet.Save.currentUserPage == i);
        }

        DrawUpdate();
    }

    public IEnumerator OnHideMotion()
    {
        yield return HideMotion();
    }

    private IEnumerator HideMotion()
    {
        IsShow = false;
        var mRT = Panel.GetComponent<RectTransform>();
        mRT.anchoredPosition = new Vector2(0, 0);
        mRT.localScale = Vector3.one;
        mRT.DOScale(new Vector2(1.05f, 1.05f), 0.2f).SetEase(Ease.InCubic);
        canvasGroup.DOFade(0, 0.2f).SetEase(Ease.Linear);
        // The 0.3 s wait outlasts the 0.2 s shrink and fade. Only then is the panel moved off to x
        // -1280 and deactivated.
        yield return new WaitForSecondsRealtime(0.3f);
        mRT.anchoredPosition = new Vector2(-1280, 0);
        Panel.SetActive(false);
        yield break;
    }


    private IEnumerator SaveSystemDatas()
    {
        GameDatas.Instance.SaveSystemDatas();
        yield break;
    }


    public void OnPageMove(int n)
    {
        // Stored in OptionSaveSet so DrawUpdate and the next ShowMotion use the same page.
        OptionSaveSet.Save.currentUserPage = n;
        for (var i = 0; i < 11; i++)
        {
            ButtonP[i].interactable = !(n == i);
        }

        DrawUpdate();
    }

    /// <summary>
    /// スナップショットを取る前提のコルーチン
    /// </summary>
    /// <returns></returns>
    public IEnumerator snapScreen()
    {
        // ReadPixels reads the rendered frame, so it must run after rendering has finished;
        // waiting for the end of the frame ensures that.
        yield return new WaitForEndOfFrame();
        Debug.Log($"Screen= {Screen.width}x{Screen.height}");
        // A new full-screen texture is created on every call, replacing the previous shot. It is
        // then passed to TextureScale.Bilinear with a 320x180 target.
        m_shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        m_shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        TextureScale.Bilinear(m_shot, 320, 180);
        Debug.Log($"m_shot= {m_shot.width}x{m_shot.height}");
        Debug.Log("set snapImage=" + m_shot);
        yield break;
    }

    //SetInitial は複数開始で一度だけ呼ばれる
    public override void SetInitialize(object obj)
    {
    }

    public override void DrawUpdate()
    {
        // Button 0 always shows slot 0 whatever the page, and never gets the new marker.
        var q = _pageButtons[0].GetComponent<SaveloadButtonHandler>();
        if (dataList[0] != null)
        {
            q.SetData(0, dataList[0], false, m_mode);
        }
        else
        {
            q.SetData(0, null, false, m_mode);
        }


        for (var i = 1; i < 11; i++)
        {
            // Buttons 1 to 10 show ten consecutive slots per page: on page 2, button 3 shows slot
            // 2*10+3 = 23. Only the slot equal to OptionSaveSet.Save.newUserNo is flagged as new.
            var n = (OptionSaveSet.Save.currentUserPage * 10) + i;
            q = _pageButtons[i].GetComponent<SaveloadButtonHandler>();
            if (dataList[n] != null)
            {
                q.SetData(n, dataList[n], OptionSaveSet.Save.newUserNo == n, m_mode);
            }
            else
            {
                q.SetData(n, null, false, m_mode);
            }
        }
    }



}
