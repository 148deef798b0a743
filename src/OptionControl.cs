/*
 * Runs the option screen as a modal scene. Static OnShow loads OptionScene only while isLoad is
 * false and then sets it; OnHide unloads the scene, and OnDestroy clears the flag so the screen
 * can be shown again. Opening shows page 0, which is this controller, and fills its selectors from
 * OptionSaveSet keys named after each selector's game object. Closing locks input, closes the
 * current page and then writes the settings.
 */
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// オプション画面　操作
/// 自身は OptionDataSet の項目 (部品名 = 項目名) を扱い、子の IOptionHandler (音量など) をページとして開閉する。
/// 閉じる時に OptionSaveSet と SoundManager5 の設定を保存する。
/// </summary>
public class OptionControl : ControlBase, IOptionHandler
{
    public const string SceneName = "OptionScene";

    /// <summary>
    /// Static so it persists between scene loads. It is set before LoadScene, so repeated OnShow
    /// calls do nothing until the scene is destroyed.
    /// </summary>
    public static bool isLoad = false;

    [SerializeField]
    private AudioClip _execAudio;

    private List<IOptionHandler> _handlers;
    /// <summary>
    /// -1 means no page is open.
    /// </summary>
    private int _page = -1;

    /// <summary>
    /// ページ ([0] は自身)
    /// </summary>
    public List<IOptionHandler> handlers
    {
        get
        {
            // Built on first use and then cached, so pages added to the children later are not
            // seen. Inactive children are included through the true argument, and ReferenceEquals
            // keeps this controller from being listed twice.
            if (_handlers == null)
            {
                _handlers = new List<IOptionHandler>();
                _handlers.Add(this);
                foreach (var h in GetComponentsInChildren<IOptionHandler>(true))
                {
                    if (!ReferenceEquals(h, this))
                    {
                        _handlers.Add(h);
                    }
                }
            }
            return _handlers;
        }
    }

    public int page { get { return _page; } }

    void Awake()
    {
        // Starts hidden so that the first OnOpen takes the full open path.
        IsShow = false;
    }

    private void OnDestroy()
    {
        isLoad = false;
    }

    /// <summary>
    /// 外部からの始動
    /// </summary>
    public static void OnShow()
    {
        OnShow(false);
    }

    /// <summary>
    /// 外部からの始動
    /// </summary>
    /// <param name="b">タイトルメニュの受け渡し</param>
    public static void OnShow(bool b)
    {
        if (!isLoad)
        {
            isLoad = true;
            Debug.Log("OptionControl.OnShow = " + b);
            CoreModalControl.Instance.LoadScene(SceneName);
        }
    }

    public static void OnHide(GameObject o)
    {
        if (isLoad)
        {
            CoreModalControl.Instance.RestorModalUnloadScene(o, SceneName);
        }
    }

    public override IEnumerator OnOpen()
    {
        // A second OnOpen while already shown only unlocks input and leaves the current page as it
        // is.
        if (IsShow)
        {
            OnUnlockInput();
            yield break;
        }
        IsShow = true;
        // Page 0 is this controller, so its OnOpenClose(true) refreshes the selectors from saved
        // values.
        SetPage(0);
        OnUnlockInputFirst();
    }

    public override IEnumerator OnClose()
    {
        OnlockInput();
        IsShow = false;
        // With a page open, this closes it and leaves _page at -1; with none open, it does
        // nothing.
        SetPage(-1);
        SetOptionValueSet();
        yield break;
    }

    public override void OnKeyUpdate()
    {
    }

    //--------------------------------------------
    // ボタン
    //--------------------------------------------
    public void OnCloseWindow(ButtonEventData e)
    {
        PlaySound(soundResources.Close);
        OnHide(gameObject);
    }

    public void OnPage(ButtonEventData e)
    {
        PlaySound(soundResources.Tick);
        // buttonIndex is used as the page number, and SetPage ignores an index at or beyond the
        // handler count.
        SetPage(e.buttonIndex);
    }

    /// <summary>
    /// 全ページを初期値に戻す (確認あり)
    /// </summary>
    public void OnDefault(ButtonEventData e)
    {
        // The callback receives the dialog's answer, and only a yes plays the sound and resets.
        DialogControl.QueueDialog(string.Empty, TextResource.Get("system_option", "dialog_default"),
            delegate (bool b)
            {
                if (b)
                {
                    PlaySound(_execAudio);
                    ResetAll();
                }
            },
            DialogControl.Mode.YesNo);
    }

    /// <summary>
    /// Every page is reset, this one included, and this page's reset also refreshes its selectors.
    /// </summary>
    public void ResetAll()
    {
        foreach (var h in handlers)
        {
            h.ResetOptionValue();
        }
    }

    /// <summary>
    /// ページ切り替え (-1 で全て閉じる)
    /// </summary>
    public void SetPage(int n)
    {
        // Reopening the current page or asking for one past the list does nothing. Any negative n
        // closes the open page without opening another.
        if (n == _page || n >= handlers.Count)
        {
            return;
        }
        if (_page >= 0)
        {
            handlers[_page].OnOpenClose(false);
        }
        _page = n;
        if (_page >= 0)
        {
            handlers[_page].OnOpenClose(true);
        }
    }

    //--------------------------------------------
    // IOptionHandler (OptionDataSet の項目)
    //--------------------------------------------
    public void ResetOptionValue()
    {
        OptionSaveSet.ResetValue();
        SetOptionViewValue();
    }

    public void OnSetParam(string s, float value)
    {
        // SetParam always runs. FullScreenSet.Check runs only when SetParam returns true for the
        // fullScreen key.
        if (OptionSaveSet.SetParam(s, value) && s == "fullScreen")
        {
            FullScreenSet.Check();
        }
    }

    public void SetOptionViewValue()
    {
        float v;
        // Selectors look up their value by game object name. Toggle groups use one name_n key per
        // option: a ToggleSelector named mode with three options reads mode_0 to mode_2, and each
        // option is on when its value is non-zero.
        foreach (var s in GetComponentsInChildren<SliderSelector>(true))
        {
            if (OptionSaveSet.TryGetParam(s.gameObject.name, out v)) s.SetSelect(v);
        }
        foreach (var s in GetComponentsInChildren<SidesSelector>(true))
        {
            // Side selectors take an integer, so the stored float is rounded, e.g. 1.6 becomes 2.
            if (OptionSaveSet.TryGetParam(s.gameObject.name, out v)) s.SetSelect(Mathf.RoundToInt(v));
        }
        foreach (var s in GetComponentsInChildren<TextToggleSelector>(true))
        {
            for (int n = 0; s.select != null && n < s.select.Length; n++)
            {
                if (OptionSaveSet.TryGetParam(s.gameObject.name + "_" + n, out v)) s.SetSelect(n, v != 0f);
            }
        }
        foreach (var s in GetComponentsInChildren<ToggleSelector>(true))
        {
            for (int n = 0; s.select != null && n < s.select.Length; n++)
            {
                if (OptionSaveSet.TryGetParam(s.gameObject.name + "_" + n, out v)) s.SetSelect(n, v != 0f);
            }
        }
    }

    /// <summary>
    /// 設定を保存する (オプションと音量)
    /// </summary>
    public void SetOptionValueSet()
    {
        OptionSaveSet.Write();
        SoundManager5.SaveSetting();
    }

    public void OnOpenClose(bool b)
    {
        // Only opening refreshes the view; closing this page does nothing.
        if (b)
        {
            SetOptionViewValue();
        }
    }
}
