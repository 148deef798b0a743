/*
 * Runs the BGM listening panel. It lists entries of type 3 as up to 70 track buttons, shows the
 * selected track's name and thumbnail, and plays the track's audio through SoundManager5. Playback
 * starts in a coroutine that mounts an asset bundle, loads the clip and hands it over; the field
 * tracks holds the playing index, with -1 meaning nothing plays. Update moves the progress slider
 * while the coroutine handle is set, and BgmStop resets tracks, the coroutine, the slider and the
 * button check marks together.
 */
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.SoundManager;
using System.Collections;
using UnityEngine;

namespace ExtraScene
{
    public class ExtraBgmHandler : CoreMonoBehaviour
    {
        [SerializeField]
        [SetComponent("panel")]
        GameObject _panel;
        [SerializeField]
        [SetComponent("panel/BgmMode/TrackText")]
        TMPro.TextMeshProUGUI _TrackText;
        [SerializeField]
        [SetComponent("panel/BgmMode/Pages/PlayTrackText")]
        TMPro.TextMeshProUGUI _PlayTrackText;
        [SerializeField]
        [SetComponent("panel/BgmMode/Pages/TrackSlider")]
        UnityEngine.UI.Slider _TrackSlider;
        [SerializeField]
        [SetComponent("panel/BgmMode/Track")]
        GameObject _Track;
        [SerializeField]
        [SetComponent("panel/BgmMode/Images/Image")]
        UnityEngine.UI.Image _Images;
        [SerializeField]
        [SetComponent("panel/BgmMode/Track/Button_{0}",70)]
        ButtonExpander[] _Tracks;
        [SerializeField]
        [SetComponent("panel/BgmMode/Pages/PlayButton")]
        ButtonExpander _PlayButton;
        [SerializeField]
        [SetComponent("panel/BgmMode/Pages/StopButton")]
        ButtonExpander _StopButton;

        /// <summary>
        /// Index into _datas of the playing track, or -1 when stopped.
        /// </summary>
        public int tracks = -1;
        System.Collections.Generic.List<DataSet.ExtraDataSet> _datas;

        /// <summary>
        /// Handle of the loading coroutine. Update only tracks progress while it is non-null, and
        /// BgmStop clears it.
        /// </summary>
        public Coroutine playing;

        void Awake()
        {
        }

        void Start()
        {
        }

        void Update()
        {
            if (IsShow)
            {
                if (playing != null)
                {
                    _TrackSlider.value = SoundManager5.Instance.bgm.PlayPar();
                    // Reaching the full value ends playback through BgmStop, which also resets the
                    // slider to 0.
                    if (_TrackSlider.value == 1)
                    {
                        BgmStop();
                    }
                }
            }
        }

        public void OnSetUp()
        {
            // _datas is rebuilt on every show, and ExtraSceneDatas.Instance must already exist
            // when this runs.
            _datas = ExtraSceneDatas.Instance.GetData(3);

            for (int i = 0; i < _Tracks.Length; i++)
            {
                var track = _Tracks[i];
                track.name = "track" + i;
                track.buttonIndex = i;
                if (i < _datas.Count)
                {
                    track.MLabelTarget.text = (i + 1).ToString();


                    bool b = true;
                    track.SetInteractableText(b);
                    track.SetActiveCheck(false);
                    // A track's label is interactable only if its ident is in the BGM log or debug
                    // switch 0 is on; this call overrides the earlier true.
                    track.SetInteractableText(SystemDataSet.Save.advDataControl.CheckBgmLog(_datas[i].ident) || GameDatas.debugSwitch[0]);
                    track.gameObject.SetActive(true);
                }
                else
                {
                    track.gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < _Tracks.Length; i++)
            {
                _Tracks[i].GetComponent<ButtonExpander>().SetActiveCheck(false);
            }
        }
        public void OnShowHide(bool b)
        {
            if (b)
            {
                OnShow();
            }
            else
            {
                OnHide();
            }
        }
        public void OnShow()
        {
            IsShow = true;
            // OnSetUp must run before SelectTrack(0) so that _datas is filled. BgmStop clears any
            // previous selection, so the panel opens with nothing playing.
            OnSetUp();
            BgmStop();
            SelectTrack(0);

            _panel.SetActive(true);
        }
        public void OnHide()
        {
            IsShow = false;
            BgmStop();
            _panel.SetActive(false);
        }
        public void SelectTrack(ButtonEventData e)
        {
            // Pressing the playing track again stops it; any other button starts that track and
            // shows its details.
            if (this.tracks == e.buttonIndex)
            {
                BgmStop();
            }
            else
            {
                this.tracks = e.buttonIndex;
                BgmPlay();
                SelectTrack(e.buttonIndex);
            }
        }

        public void SelectTrack(int n)
        {
            // && binds tighter than ||, so debug switch 0 alone makes this true. Otherwise the
            // index must be in range and its ident logged.
            if ((n) < _datas.Count && SystemDataSet.Save.advDataControl.CheckBgmLog(_datas[n].ident) || GameDatas.debugSwitch[0])
            {
                _TrackText.text = _datas[n].name;
                // Thumbnails come from the extraimage bundle, which ExtraControl mounts on first
                // open.
                string mf = string.Format("extraimage@{0}", _datas[n].thum);
                _Images.sprite = AssetLoad.Load<Sprite>(mf);
                _Images.enabled = true;
            }
            else
            {
                _TrackText.text = string.Empty;
                _Images.enabled = false;
            }
        }
        public void ViewTrack(ButtonEventData e)
        {
            SelectTrack(e.buttonIndex);
        }
        public void BgmPlay(ButtonEventData e)
        {
            BgmPlay();
        }

        public void BgmPlay()
        {
            if (tracks != -1)
            {
                // Stopping a previous load keeps an earlier track from starting after this one.
                if (playing != null)
                {
                    StopCoroutine(playing);
                }

                playing = StartCoroutine(BgmPlayStart());

                _PlayTrackText.text = _datas[tracks].name;
                for (int i = 0; i < _Tracks.Length; i++)
                {
                    // Only the playing track's button shows its check mark.
                    _Tracks[i].GetComponent<ButtonExpander>().SetActiveCheck(tracks == i);
                }
            }

        }
        public IEnumerator BgmPlayStart()
        {
            // The bundle is mounted before loading and unmounted right after the clip is loaded,
            // before PlayBgm is called.
            string fn = "musicaudio/" + _datas[tracks].file;
            yield return AssetLoad.AssetBundleMount(fn);
            var ac = AssetLoad.Load<AudioClip>(fn);
            AssetLoad.AssetBundleUnMount(fn, false);
            SoundManager5.Instance.PlayBgm(ac, false);
        }
        public void BgmStop(ButtonEventData e)
        {
            BgmStop();
        }
        public void BgmStop()
        {
            SoundManager5.Instance.StopBgm();
            _TrackSlider.value = 0;
            tracks = -1;
            if (playing != null)
            {
                StopCoroutine(playing);
            }
            playing = null;
            _PlayTrackText.text = string.Empty;
            for (int i = 0; i < _Tracks.Length; i++)
            {
                _Tracks[i].GetComponent<ButtonExpander>().SetActiveCheck(false);
            }
        }
        /// <summary>
        /// Steps tracks forward or back with wrap-around: with 5 tracks, next from 4 gives 0 and
        /// back from 0 gives 4. It only changes the index and does not start playback.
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

        IEnumerator StartProcess()
        {
            // Activates this object's modal only after the extra bundle has been mounted.
            yield return AssetLoad.AssetBundleMount("extra");
            CoreModalControl.Instance.ActiveModal(gameObject);
        }
    }
}
