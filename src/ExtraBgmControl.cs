/*
 * Drives a BGM listening screen. OnShow loads entry list 3 from ExtraSceneDatas, sets up the track
 * buttons, stops playback and selects track 0. A track can be selected or played only if its ident
 * is in the save's BGM log, or for any track when debugSwitch[0] is set. played holds the state (0
 * stopped, 1 playing, 2 paused), tracks the selected index and playTracks the index being played.
 * BgmPlay, BgmStop and BgmPause keep these in step with the button highlights, and Update moves
 * the slider with playback.
 */
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using CoreSystem.SoundManager;

public class ExtraBgmControl : CoreMonoBehaviour
{
    public int sceneMode = 0;
    [SerializeField]
    [SetComponent("panel")]
    private GameObject _panel;

    /// <summary>
    /// Entries from ExtraSceneDatas.GetData(3); index i matches _Tracks[i] and that button's
    /// buttonIndex.
    /// </summary>
    private List<DataSet.ExtraDataSet> _datas;

    //--------------------------------------------------------------------
    [SerializeField]
    [SetComponent("Panel/BgmMode/TrackText")]
    private TextMeshProUGUI _TrackText;
    [SerializeField]
    [SetComponent("Panel/BgmMode/PlayTrackText")]
    private TextMeshProUGUI _PlayTrackText;
    [SerializeField]
    [SetComponent("Panel/BgmMode/TrackSlider")]
    private Slider _TrackSlider;
    [SerializeField]
    [SetComponent("Panel/BgmMode/Track")]
    private GameObject _Track;
    [SerializeField]
    [SetComponent("Panel/BgmMode/Images/Image")]
    private Image _Images;
    [SerializeField]
    [SetComponent("Panel/BgmMode/Track/Button_{0}", 68)]
    private GameObject[] _Tracks;
    [SerializeField]
    [SetComponent("Panel/BgmMode/Pages/PlayButton")]
    private ButtonExpander _PlayButton;
    [SerializeField]
    [SetComponent("Panel/BgmMode/Pages/StopButton")]
    private ButtonExpander _StopButton;
    //--------------------------------------------------------------------
    public int played;
    /// <summary>
    /// -1 when the selected track is locked; BgmPlay returns early in that case.
    /// </summary>
    public int tracks = -1;
    /// <summary>
    /// -1 while stopped.
    /// </summary>
    public int playTracks = -1;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(IsShow)
        {
            // The slider follows PlayPar only while playing; a value of exactly 1 counts as
            // finished and resets playback through BgmStop.
            if(played == 1)
            {
                _TrackSlider.value = SoundManager5.Instance.bgm.PlayPar();
                if(_TrackSlider.value == 1f)
                {
                    BgmStop();
                }
            }
        }
    }

    public void OnSetUp()
    {
        var es = new ExtraSceneDatas();
        _datas = es.GetData(3);
        //----------------------------------------
        for (var i = 0;i < _Tracks.Length;i++)
        {
            var item = _Tracks[i];
            item.name = "track" + i;
            var comp = item.GetComponent<ButtonExpander>();
            comp.buttonIndex = i;
            // Buttons past the data count get no label and are hidden below; listed buttons show
            // their one-based number, so index 0 shows "1".
            if (i < _datas.Count)
            {
                comp.MLabelTarget.text = (i + 1).ToString();
                //----------------------------------------
                var m = SystemDataSet.Save.advDataControl.CheckBgmLog(_datas[i].ident) || GameDatas.debugSwitch[0];
                // Locked tracks get their button events disabled.
                comp.enabledEvent = m;
                comp.SetLabel(m);
            }
            item.SetActive(i < _datas.Count);
        }
        // Reset to stopped, then clear every track highlight.
        played = 0;
        _PlayButton.SetActiveCheck((played == 1));
        _StopButton.SetActiveCheck(!(played == 1));
        for (var i = 0; i < _Tracks.Length; i++)
        {
            _Tracks[i].GetComponent<ButtonExpander>().SetActiveCheck(false);
        }
    }

    //==============================================================================================
    // 
    //==============================================================================================
    public void OnShow()
    {
        IsShow = true;
        OnSetUp();
        // Any BGM is stopped before track 0 is selected, so opening never carries over playback;
        // SelectTrack(0) needs at least one entry in _datas.
        BgmStop();
        SelectTrack(0);
        _panel.SetActive(true);
    }
    //==============================================================================================
    // 
    //==============================================================================================
    public void OnHide()
    {
        IsShow = false;
        BgmStop();
        _panel.SetActive(false);
    }

    //==============================================================================================
    // 
    //==============================================================================================
    public void SelectTrack(ButtonEventData e)
    {
        SelectTrack(e.buttonIndex);
    }

    public void SelectTrack(int n)
    {
        // A locked track clears the title and thumbnail and sets tracks to -1. An unlocked track
        // loads its thumbnail from extraimage/ followed by its thum value.
        if (SystemDataSet.Save.advDataControl.CheckBgmLog(_datas[n].ident) || GameDatas.debugSwitch[0])
        {
            tracks = n;
            _TrackText.text = _datas[tracks].name;
            var path = string.Format("extraimage/{0}", _datas[tracks].thum);
            _Images.sprite = AssetLoad.Load<Sprite>(path);
            _Images.enabled = true;
        }
        else
        {
            _TrackText.text = string.Empty;
            _Images.enabled = false;
            tracks = -1;
        }
    }

    //==============================================================================================
    // 
    //==============================================================================================

    public void BgmPlay()
    {
        if (tracks == -1) return;

        // Resuming the same paused track continues from the slider position. Any other case starts
        // the file under bgm/, first stopping a paused track, which resets the slider to 0. For
        // example, paused on track 3 with tracks 3 resumes; with tracks 5 it restarts on track 5.
        if(played == 2 && playTracks == tracks)
        {
            SoundManager5.Instance.PlayPauseBgm(_TrackSlider.value);
            played = 1;
        } else
        {
            if (played == 2) BgmStop();
            SoundManager5.Instance.PlayBgm("bgm/" + _datas[tracks].file, _TrackSlider.value);
            played = 1;
        }
        _PlayTrackText.text = _datas[tracks].name;
        _PlayButton.SetActiveCheck((played == 1));
        _StopButton.SetActiveCheck(!(played == 1));
        playTracks = tracks;
        // Only the playing track's button is highlighted.
        for (var i = 0; i < _Tracks.Length; i++)
        {
            _Tracks[i].GetComponent<ButtonExpander>().SetActiveCheck((playTracks == i));
        }
    }
    //==============================================================================================
    // 
    //==============================================================================================
    public void BgmStop()
    {
        SoundManager5.Instance.StopBgm();
        // The slider returns to 0, so the next start begins from the top.
        _TrackSlider.value = 0f;
        played = 0;
        playTracks = -1;
        _PlayTrackText.text = string.Empty;
        _PlayButton.SetActiveCheck((played == 1));
        _StopButton.SetActiveCheck(!(played == 1));

    }
    //==============================================================================================
    // 
    //==============================================================================================
    public void BgmPause()
    {
        SoundManager5.Instance.bgm.Pause();
        // State 2 lets BgmPlay resume instead of restart, and stops Update from moving the slider.
        played = 2;
    }

    //==============================================================================================
    // 
    //==============================================================================================
    public void BgmPlayStop(ButtonEventData e)
    {
        // Selects the clicked track first. If stopped, it plays that track; if another track is
        // playing or paused, it stops and plays the new one; if it is the same track, it stops. A
        // locked track leaves tracks at -1, so BgmPlay returns without playing.
        SelectTrack(e.buttonIndex);
        if (played == 0)
        {
            this.BgmPlay();
        }
        else if (playTracks != tracks)
        {
            this.BgmStop();
            this.BgmPlay();
        }
        else
        {
            this.BgmStop();
        }
    }

    public void OnSlider(float f)
    {
    }

    /// <summary>
    /// Wraps the selection at both ends, so going back from 0 lands on the last entry; only tracks
    /// changes, and SelectTrack is not called.
    /// </summary>
    public void BgmTrack(bool nx)
    {
        if (nx)
        {
            tracks++;
        }
        else
        {
            tracks--;
        }
        if (tracks < 0)
        {
            tracks = _datas.Count - 1;
        }
        if (tracks >= _datas.Count)
        {
            tracks = 0;
        }

    }

    private IEnumerator StartProcess()
    {
        // The extra asset bundle is mounted before this object is made the active modal.
        yield return AssetLoad.AssetBundleMount("extra");
        CoreModalControl.Instance.ActiveModal(this.gameObject);
    }
}
