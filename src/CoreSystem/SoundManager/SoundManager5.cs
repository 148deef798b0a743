/*
 * Provides a single persistent audio hub that plays background music, voices, ambient loops,
 * effect and system sounds, and video through one AudioMixer. Awake keeps the first instance and
 * destroys later ones. Start loads the saved volume set, resolves the mixer groups, builds one
 * AudioManagerDatas wrapper per channel plus two pools of reusable slots, and then pushes the
 * saved volumes into the mixer. Music changes go through DOTween fades on the BGM AudioSource,
 * with BgmState tracking the play, stopping and stopped phases. Voice playback sets the shared
 * mixer parameter "v01Volume" from the saved per-category voice volumes before each clip starts.
 * Video audio is routed into the BGM source, so starting a video first stops music at once.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Video;

/// <summary>
/// サウンド管理スクリプト.
/// サウンドマネージャーから、バックグラウンドＢＧＭ,
/// フォーグラウンドＢＧＭ、効果音の再生を行います。
/// 再生も停止も、フェードでの動作が設定可能です。
/// ＢＧＭは、１つのみ再生可能です。
/// フォーグラウンドは４つまで、BGMなしで同時再生が設定可能です。
/// 最初の上限は５に設置して、状況に応じて上限を増やします。
/// 予め用意するサウンドは、SoundResorcesが用意されており
/// 画面遷移や、データ保持のDontDestroyOnLoadが実行されています。
/// </summary>
namespace CoreSystem.SoundManager
{
    /// <summary>
    /// Relies on Unity's Awake-then-Start order: the mixer must be assigned before Start runs,
    /// because Start queries groups from it without a null check.
    /// </summary>
    public class SoundManager5 : MonoBehaviour
    {
        /// <summary>
        /// Must contain groups matching "Master", "Bgm", "System", "Fx", at least three matching
        /// "Voice" and at least two matching "test"; Start indexes these results directly.
        /// </summary>
        public AudioMixer audioMixer;
        public VideoPlayer videoPlayer;
        public float fadeTime = 1.0f;

        /// 音初を制御する列挙子
        public enum BGMState
        {
            play,
            stop,
            /// <summary>
            /// Set while a fade-out is running. PlayBgm and StopBgm treat it as a request to cut to
            /// the end of the fade at once.
            /// </summary>
            stoping
        }

        /// 音声管理の配列リスト
        public List<AudioManagerDatas> audios;
        /// <summary>
        /// The list at 38 holds the system-sound slots and this one holds the effect slots. Start
        /// clears and refills both, so entries assigned in the Inspector are replaced.
        /// </summary>
        public List<AudioManagerDatas> audiox;

        /// 音声管理の個別設定
        public AudioManagerDatas voice;
        /// <summary>
        /// Two independent voice channels addressed by index 0 or 1 through PlayVoice2 and
        /// StopVoice2.
        /// </summary>
        public AudioManagerDatas[] voices;
        public AudioManagerDatas voiceback;
        public AudioManagerDatas atoms;
        public AudioManagerDatas bgm;
        public AudioManagerDatas test;

        /// <summary>
        /// The play and stop loops index the slot lists up to these counts, so each count must
        /// match the number of slots Start created. Raising a count after Start would index past
        /// the end of the list.
        /// </summary>
        public int FxCountMax = 5;
        public int SystemCountMax = 3;

        /// 音声再生の設定プロパティ
        private AudioMixerGroup MasterMixer;
        private AudioMixerGroup BgmMixer;
        private AudioMixerGroup SystemMixer;
        /// <summary>
        /// Start reads index 1 for the voice channels and index 2 for the background voice; index 0
        /// is not used here.
        /// </summary>
        private AudioMixerGroup[] VoiceMixer;
        private AudioMixerGroup FxMixer;
        private AudioMixerGroup TestMixer;
        private AudioMixerGroup TestChildMixer;
        /// <summary>
        /// Updated only by the BGM methods. StopAll stops the source without changing this value.
        /// </summary>
        public BGMState BgmState = BGMState.stop;

        public AudioSource bgmAudio;

        private Coroutine _task;

        /// 音量設定の保存データ
        public static AudioDataSet Save;

        ///　シングルトン
        public static SoundManager5 Instance
        {
            get { return _instance; }
        }
        public static SoundManager5 _instance = null;

        void Awake()
        {
            // A duplicate manager that arrives with a newly loaded scene destroys itself, leaving
            // the original in charge.
            if (_instance != null) { Destroy(gameObject); return; }
            _instance = this;
            DontDestroyOnLoad(gameObject);
            Debug.Log("SoundManager5.Standby".Green());
        }

        // Start is called before the first frame update
        void Start()
        {
            // This must run before SetOptionValue at the end of Start, which reads Save without a
            // null check.
            LoadSetting();

            audios = new List<AudioManagerDatas>();
            audiox = new List<AudioManagerDatas>();

            MasterMixer = audioMixer.FindMatchingGroups("Master")[0];
            BgmMixer = audioMixer.FindMatchingGroups("Bgm")[0];
            SystemMixer = audioMixer.FindMatchingGroups("System")[0];
            FxMixer = audioMixer.FindMatchingGroups("Fx")[0];
            VoiceMixer = audioMixer.FindMatchingGroups("Voice");
            TestMixer = audioMixer.FindMatchingGroups("test")[0];
            TestChildMixer = audioMixer.FindMatchingGroups("test")[1];

            // Each channel is created only when none was assigned in the Inspector, so a
            // preassigned wrapper keeps its own source and group.
            if (this.bgm == null)
            {
                this.bgm = new AudioManagerDatas(this.gameObject, "bgm", 1.0f, bgmAudio, BgmMixer, this);
            }

            if (this.voice == null)
            {
                this.voice = new AudioManagerDatas(this.gameObject, "voice", 1.0f, null, VoiceMixer[1], this);
            }

            if (this.voices == null)
            {
                this.voices = new AudioManagerDatas[2];
                if (this.voices[0] == null)
                {
                    this.voices[0] = new AudioManagerDatas(this.gameObject, "voice1", 1.0f, null, VoiceMixer[1], this);
                }
                if (this.voices[1] == null)
                {
                    this.voices[1] = new AudioManagerDatas(this.gameObject, "voice2", 1.0f, null, VoiceMixer[1], this);
                }
            }
            if (this.voiceback == null)
            {
                this.voiceback = new AudioManagerDatas(this.gameObject, "backvoice", 1.0f, null, VoiceMixer[2], this);
            }

            if (this.atoms == null)
            {
                this.atoms = new AudioManagerDatas(this.gameObject, "atoms", 1.0f, null, FxMixer, this);
            }

            if (this.test == null)
            {
                this.test = new AudioManagerDatas(this.gameObject, "test", 1.0f, null, TestMixer, this);
            }

            // Builds the system pool of SystemCountMax slots and the effect pool of FxCountMax
            // slots, named "audios0".."audios2" and "audiox0".."audiox4" with the defaults.
            var sys = audios;
            sys.Clear();
            for (int i = 0; i < SystemCountMax; ++i)
            {
                sys.Add(new AudioManagerDatas(this.gameObject, "audios" + i, 1.0f, null, SystemMixer, this));
            }

            var fx = this.audiox;
            fx.Clear();
            for (int i = 0; i < FxCountMax; ++i)
            {
                fx.Add(new AudioManagerDatas(this.gameObject, "audiox" + i, 1.0f, null, FxMixer, this));
            }

            SetOptionValue();

        }

        // サウンドマネージャーがゲームオブジェクトに含まれていない場合、AddSoundManagerを使用して、追加する。
        public static void AddSoundManager()
        {
            if (_instance == null)
            {
                // AddComponent runs Awake immediately, which registers the instance. Start runs
                // later, after the mixer loaded here from Resources has been assigned.
                GameObject v = new GameObject("SoundManager");
                var s = v.AddComponent<SoundManager5>();
                s.audioMixer = Resources.Load<AudioMixer>("coreAudioMixer");
                s.videoPlayer = v.AddComponent<VideoPlayer>();
                s.videoPlayer.playOnAwake = false;
                s.videoPlayer.renderMode = VideoRenderMode.CameraFarPlane;
                s.videoPlayer.targetCamera = Camera.current;
            }
        }

        /// <summary>
        /// サウンド保存クラス　SaveDataを呼び出す
        /// </summary>
        public static void SaveSetting()
        {
            // A null Save is replaced with defaults but not written; only an existing set is
            // stored under "GameSystemAudioDataSet".
            if (Save != null)
            {
                BinaryLoad.SetPlayerPrefs("GameSystemAudioDataSet", Save);
            }
            else
            {
                Save = new AudioDataSet();
            }
            Debug.Log("AudioDataSet.Save");
        }
        /// <summary>
        /// サウンド保存クラス　SaveDataを呼び出す
        /// </summary>
        public static void LoadSetting()
        {
            // Passes a fresh AudioDataSet as the fallback value for the same key that SaveSetting
            // writes.
            Save = BinaryLoad.GetPlayerPrefs("GameSystemAudioDataSet", new AudioDataSet());
            Debug.Log("AudioDataSet.Load");
        }
        /// <summary>
        /// 音量変換　パラメーターからdbへ
        /// </summary>
        public float par2db(float a)
        {
            // Maps a 0..1 slider to decibels as 40·log10(a). For example, 0.5 gives 40 × (−0.301)
            // ≈ −12.0 dB and 1 gives 0 dB. Exactly 0 is pinned to −80 dB because log10(0) is
            // negative infinity.
            return (a == 0) ? -80f : 40f * Mathf.Log10(a);
        }
        /// <summary>
        /// 音量変換　dbからパラメーターへ
        /// </summary>
        public float db2par(float y)
        {
            // Computes 10^(y/10). For example, 0 gives 1 and −10 gives 0.1.
            return (Mathf.Pow(10, (y / 10f)));
        }
        /// <summary>
        /// 音量をAudioMixerに反映する 初期設定時
        /// </summary>
        public void SetOptionValue()
        {
            audioMixer.SetFloat("MasterVolume", par2db(Save.MasterVolume));
            audioMixer.SetFloat("BgmVolume", par2db(Save.BgmVolume));
            audioMixer.SetFloat("SystemVolume", par2db(Save.SystemVolume));
            audioMixer.SetFloat("FxVolume", par2db(Save.FxVolume));
            audioMixer.SetFloat("VoiceVolume", par2db(Save.VoiceVolume));
            // The first voice layer starts at −80 dB. playVoiceExec and playVoiceExec2 raise it
            // for each clip they start.
            audioMixer.SetFloat("v01Volume", par2db(0f));
            audioMixer.SetFloat("v02Volume", par2db(Save.VoiceBackVolume));
        }
        /// <summary>
        /// 音量をAudioMixerに反映する フィード用
        /// </summary>
        public void SetOptionValue(AudioDataSet o)
        {
            // Same mapping as the overload above, but it reads from the given set instead of Save.
            // This lets a caller preview volumes without changing the stored settings.
            audioMixer.SetFloat("MasterVolume", par2db(o.MasterVolume));
            audioMixer.SetFloat("BgmVolume", par2db(o.BgmVolume));
            audioMixer.SetFloat("SystemVolume", par2db(o.SystemVolume));
            audioMixer.SetFloat("FxVolume", par2db(o.FxVolume));
            audioMixer.SetFloat("VoiceVolume", par2db(o.VoiceVolume));
            audioMixer.SetFloat("v01Volume", par2db(0f));
            audioMixer.SetFloat("v02Volume", par2db(o.VoiceBackVolume));
        }

        public void SetTestMute()
        {
            // Silences the voice, background-voice and ambient channels while leaving BGM and the
            // test channel audible, so a test clip can be heard against music alone.
            voice.Mute = true;
            voiceback.Mute = true;
            voices[0].Mute = true;
            voices[1].Mute = true;
            atoms.Mute = true;
            bgm.Mute = false;
            test.Mute = false;
        }


        /// <summary>
        /// 指定した値を、設定する。
        /// </summary>
        public void SetMixerVolume(string s, float y)
        {
            // The name must match a parameter exposed on the mixer; y is a 0..1 level converted
            // through par2db.
            audioMixer.SetFloat(s, par2db(y));
        }
        /// <summary>
        /// MasterVolumeがミュートかチェック。FxVolumeを加えて算出する。
        /// </summary>
        public bool isMasterMute()
        {
            float audio;
            float audioFX;
            audioMixer.GetFloat("MasterVolume", out audio);
            audioMixer.GetFloat("FxVolume", out audioFX);

            // Adds the two attenuations in dB. For example, Master −12 plus Fx −40 gives −52,
            // which is below −50 and counts as muted.
            var v = audioFX + audio;

            Debug.Log("isMasterMute= " + v);
            return v < -50f;
        }
        /// <summary>
        /// MasterVolume、BgmVolume がミュートかチェック。
        /// </summary>
        public bool isMovieMute()
        {
            float audio;
            float audioBGM;
            audioMixer.GetFloat("MasterVolume", out audio);
            audioMixer.GetFloat("BgmVolume", out audioBGM);

            // Uses the same −50 dB threshold as isMasterMute, but with the BGM level, which is the
            // channel video audio plays through.
            var v = audioBGM + audio;

            Debug.Log("isMasterMute= " + v);
            return v < -50f;
        }

        public void PlayTest(AudioClip fn, bool agrp)
        {
            if (agrp)
            {
                // Chooses between the two groups found by the "test" query, so the same clip can
                // be auditioned through either branch of the mixer.
                test.Source.outputAudioMixerGroup = TestChildMixer;
            }
            else
            {
                test.Source.outputAudioMixerGroup = TestMixer;
            }
            test.Play(fn, 0f, false, false);
        }
        public void StopTest()
        {
            test.Stop();
        }

        /// <summary>
        /// Leaves the BGM and the effect slots playing and stops voices, the ambient loop and the
        /// system slots.
        /// </summary>
        public void StopAllwoBgm()
        {
            voice.Stop();
            voiceback.Stop();

            voices[0].Stop();
            voices[1].Stop();
            atoms.Stop();
            foreach (var t in this.audios)
            {
                t.Stop();
            }
        }
        public void StopAll()
        {
            bgm.Stop();
            voice.Stop();
            voiceback.Stop();

            voices[0].Stop();
            voices[1].Stop();
            atoms.Stop();
            foreach (var t in this.audios)
            {
                t.Stop();
            }
            foreach (var t in this.audiox)
            {
                t.Stop();
            }
        }
        /// <summary>
        /// Stops everything StopAll does except the BGM.
        /// </summary>
        public void StopSoundAll()
        {
            voice.Stop();
            voiceback.Stop();

            voices[0].Stop();
            voices[1].Stop();
            atoms.Stop();
            foreach (var t in this.audios)
            {
                t.Stop();
            }
            foreach (var t in this.audiox)
            {
                t.Stop();
            }
        }

        // BGM系の処理
        /// <summary>
        /// BGMを再生する、再再生も可能
        /// ファイルパスで指定、再生中に、再度同じＢＧＭでも、最初から再生します。
        /// </summary>
        [Obsolete]
        public void PlayBgm(string fn, int rs, float sk)
        {
            // A fade in progress is cut short and the new track starts at once. A request for the
            // file already set does nothing when no fade is running. A different file fades the
            // current one out over sk seconds only when music is playing and sk is positive;
            // otherwise it switches without a fade.
            if (BgmState == BGMState.stoping)
            {
                FadeBgmPlay(fn, rs, 0f);
            }
            else if (bgm.file != fn)
            {
                if (BgmState == BGMState.play && sk > 0)
                {
                    FadeBgmPlay(fn, rs, sk);
                }
                else
                {
                    Debug.Log("PlayBgm(" + bgm.file + ")= " + fn);
                    FadeBgmPlay(fn, rs, 0f);
                }
            }
        }
        /// <summary>
        /// BGMを再生する、再再生も可能
        /// AudioClipで指定
        /// </summary>
        public void PlayBgm(AudioClip ac, string fn, int rs, float sk)
        {
            // Same decision rules as the string overload, with the clip passed along so the
            // wrapper does not have to load it by path.
            if (BgmState == BGMState.stoping)
            {
                FadeBgmPlay(ac, fn, rs, 0f);
            }
            else if (bgm.file != fn)
            {
                if (BgmState == BGMState.play && sk > 0)
                {
                    FadeBgmPlay(ac, fn, rs, sk);
                }
                else
                {
                    Debug.Log("PlayBgm(" + ac + ")= " + bgm.file + " -> " + fn);
                    FadeBgmPlay(ac, fn, rs, 0f);
                }
            }
        }
        /// <summary>
        /// フェードイン開始
        /// </summary>
        [Obsolete]
        void FadeBgmPlay(string fn, int rs, float n)
        {
            // DOKill cancels a previous fade without completing it, so that fade's OnComplete
            // restart never fires and cannot overlap with this one.
            bgm.Source.DOKill();
            BgmState = BGMState.stoping;
            bgm.Volume = 1f;
            // The fade runs on the AudioSource volume. Stopping and restarting happen in the
            // completion callback, so the new track starts only after n seconds; with n of 0 there
            // is no audible fade.
            bgm.Source.DOFade(0f, n).SetEase(Ease.InCubic).OnComplete(() =>
            {
                BgmState = BGMState.stop;
                bgm.Stop(true);
                // The state passes through stop and then play, so the state reads play by the time
                // Play starts the new track.
                BgmState = BGMState.play;
                bgm.Play(fn, 0f, true, false, 0f, rs);
            });
        }
        /// <summary>
        /// フェードイン開始
        /// </summary>
        void FadeBgmPlay(AudioClip ac, string fn, int rs, float n)
        {
            bgm.Source.DOKill();
            BgmState = BGMState.stoping;
            bgm.Volume = 1f;
            bgm.Source.DOFade(0f, n).SetEase(Ease.InCubic).OnComplete(() =>
            {
                BgmState = BGMState.stop;
                bgm.Stop(true);
                BgmState = BGMState.play;
                bgm.Play(ac, fn, 0f, true, false, 0f, rs);
            });
        }

        /// <summary>
        /// フェードを利用する場合、コルーチンを利用して、待機後に再生する
        /// </summary>
        IEnumerator FadeBgmPlayFunction(AudioClip ac, string fn, int rs, float n)
        {
            // A coroutine version of the clip overload, to be started with StartCoroutine. With n
            // of 0 or less it skips the tween and switches immediately instead of waiting for a
            // callback.
            bgm.Source.DOKill();
            BgmState = BGMState.stoping;
            bgm.Volume = 1f;
            if (n > 0)
            {
                yield return bgm.Source.DOFade(0f, n).SetEase(Ease.InCubic).WaitForCompletion();
            }
            BgmState = BGMState.stop;
            bgm.Stop(true);
            BgmState = BGMState.play;
            bgm.Play(ac, fn, 0f, true, false, 0f, rs);
        }

        /// <summary>
        /// BGMを停止する。
        /// </summary>
        public void StopBgm()
        {
            StopBgm(0f);
        }
        /// <summary>
        /// BGMを停止する。
        /// フェードアウトして、停止する。
        /// </summary>
        public void StopBgm(float sk)
        {
            // Already stopped means nothing to do. If a fade-out is already running, a new fade of
            // 0 seconds replaces it and ends the music at once instead of restarting the fade.
            if (BgmState != BGMState.stop)
            {
                FadeBgm(BgmState != BGMState.stoping ? sk : 0f);
            }
        }
        public void StopBgmKill()
        {
            // Stops immediately with no callback and resets the volume, so a later play does not
            // start from a faded-down level.
            bgm.Source.DOKill();
            bgm.Stop(true);
            BgmState = BGMState.stop;
            bgm.Volume = 1;
        }


        /// <summary>
        /// フェードアウトして、停止する。
        /// </summary>
        void FadeBgm(float n)
        {
            bgm.Source.DOKill();
            BgmState = BGMState.stoping;
            bgm.Volume = 1f;
            // Unlike FadeBgmPlay, nothing is started when the fade completes; the state simply
            // settles at stop.
            bgm.Source.DOFade(0f, n).SetEase(Ease.InCubic).OnComplete(() =>
            {
                BgmState = BGMState.stop;
                bgm.Stop(true);
            });
        }

        /// <summary>
        /// BGMを再生する
        /// </summary>
        public void PlayBgm(string fn)
        {
            // These overloads skip the same-file and state checks, so they always restart, even
            // with the track already playing.
            FadeBgmPlay(fn, 0, 0f);
        }

        /// <summary>
        /// フェードインでBGMを再生する
        /// </summary>
        public void PlayBgm(string fn, float tm)
        {
            FadeBgmPlay(fn, 0, tm);
        }

        public void PlayBgmTime(AudioClip ac, string fn, float tm)
        {
            FadeBgmPlay(ac, fn, 0, tm);
        }

        /// <summary>
        /// BGMをコードループ再生する
        /// </summary>
        public void PlayPauseBgm(float tm)
        {
            // Stops the current BGM immediately and hands tm to the wrapper's PlayPause, marking
            // the state as play.
            bgm.Source.DOKill();
            BgmState = BGMState.stop;
            bgm.Stop(true);
            BgmState = BGMState.play;
            bgm.PlayPause(tm);
        }

        /// <summary>
        /// BGMを再生する、再再生も可能
        /// AudioClipで指定
        /// </summary>
        public void PlayBgm(AudioClip ac, bool rs = false)
        {
            bgm.Source.DOKill();
            BgmState = BGMState.stop;
            bgm.Stop(true);
            BgmState = BGMState.play;
            // The clip name is used as the file key. rs true is passed to Play as 2 and false as
            // 0.
            bgm.Play(ac, ac.name, 0, true, false, 0, rs ? 2 : 0);
        }

        /// <summary>
        /// BGMを一時停止する。
        /// </summary>
        public void PauseBgm()
        {
            bgm.Pause();
        }

        public void PlayVideo(VideoClip movie)
        {
            if (movie != null)
            {

                // Video audio is sent to the BGM source below, so music is stopped first. This
                // happens even if no camera is found and the video then does not play.
                StopBgmKill();
                // The video renders only when a GameObject named "Main Camera" exists; otherwise
                // the call ends without playing.
                var v = GameObject.Find("Main Camera");

                if (v != null)
                {
                    videoPlayer.targetCamera = v.GetComponent<Camera>();
                    videoPlayer.source = VideoSource.VideoClip;
                    videoPlayer.clip = movie;
                    videoPlayer.EnableAudioTrack(0, true);
                    videoPlayer.SetTargetAudioSource(0, bgm.Source);
                    videoPlayer.Play();
                }
            }
        }
        public void PlayVideo(VideoClip movie, VideoPlayer.EventHandler ev)
        {
            if (movie != null)
            {

                StopBgmKill();
                var v = GameObject.Find("Main Camera");

                if (v != null)
                {
                    videoPlayer.targetCamera = v.GetComponent<Camera>();
                    // Loops the clip and reports each loop end to ev. Call StopVideo(ev) with the
                    // same handler to unsubscribe, or repeated calls will pile up handlers.
                    videoPlayer.isLooping = true;
                    videoPlayer.loopPointReached += ev;

                    videoPlayer.source = VideoSource.VideoClip;
                    videoPlayer.clip = movie;
                    videoPlayer.EnableAudioTrack(0, true);
                    videoPlayer.SetTargetAudioSource(0, bgm.Source);
                    videoPlayer.Play();
                }
            }
        }

        public void PlayVideo(string uri)
        {
            StopBgmKill();
            var v = GameObject.Find("Main Camera");
            if (v != null)
            {
                // Does not set a target camera, so the one already on the player (set in
                // AddSoundManager or by an earlier call) is used.
                videoPlayer.source = VideoSource.Url;
                videoPlayer.url = uri;
                videoPlayer.EnableAudioTrack(0, true);
                videoPlayer.SetTargetAudioSource(0, bgm.Source);
                // A URL source must be prepared before it can play. Playback therefore starts from
                // the prepareCompleted callback rather than here.
                videoPlayer.prepareCompleted += PrepareCompleted;
                videoPlayer.Prepare();
            }
        }

        private void PrepareCompleted(VideoPlayer vp)
        {
            // Unsubscribes before playing, so the handler fires once per Prepare and later
            // preparations do not trigger stale plays.
            vp.prepareCompleted -= PrepareCompleted;
            vp.Play();
        }
        public void PauseVideo()
        {
            videoPlayer.Pause();
        }
        public void StopVideo()
        {
            videoPlayer.Stop();
            // Clearing the clip releases the reference so a later PlayVideo starts from a fresh
            // assignment.
            videoPlayer.clip = null;
        }
        public void StopVideo(VideoPlayer.EventHandler ev)
        {
            videoPlayer.Stop();
            videoPlayer.isLooping = false;
            videoPlayer.loopPointReached -= ev;
            videoPlayer.clip = null;
        }
        public void UpdateVideo(Action ac)
        {
            // Meant to be polled each frame. It fires on the last frame only; for example, with
            // frameCount 300 it fires while frame is 299 and the video is playing.
            var v = videoPlayer.isPlaying && videoPlayer.frame == (long)videoPlayer.frameCount - 1;
            if (v) { ac.Invoke(); }
        }

        // Voice系の処理
        /// <summary>
        /// ボイス再生
        /// </summary>
        public void PlayVoice(string fn, bool ck = false, int nt = 0)
        {
            if (!string.IsNullOrEmpty(fn))
            {
                // With ck true, a request for the file already set is skipped. With ck false the
                // voice always restarts.
                if (voice.file != fn || !ck)
                {
                    // nt picks the per-category volume for the first voice layer; −1 means full
                    // volume.
                    playVoiceExec(fn, null, ck, nt, Save);
                }
            }
        }
        /// <summary>
        /// ボイス再生
        /// </summary>
        public void PlayVoice(AudioClip ac, string fn, bool ck = false, int nt = 0)
        {
            if (!string.IsNullOrEmpty(fn) && ac != null)
            {
                if (voice.file != fn || !ck)
                {
                    playVoiceExec(null, ac, ck, nt, Save);
                }
            }
        }

        private void playVoiceExec(string fn, AudioClip ac, bool ck, int nt, AudioDataSet aud)
        {
            // Stops the previous line first, because the mixer level set below also applies to the
            // voice still playing.
            voice.Stop();

            if (nt == -1)
            {
                audioMixer.SetFloat("v01Volume", par2db(1f));
            }
            else
            {
                // For example, a subVoiceVolume[nt] of 0.5 sets "v01Volume" to about −12.0 dB; nt
                // of −1 sets it to 0 dB.
                audioMixer.SetFloat("v01Volume", par2db(aud.subVoiceVolume[nt]));
            }

            if (ac != null)
            {

                voice.Play(ac, 0f, false, false);
            }
            else
            {
                voice.Play(fn, 0f, false, false);
            }
        }

        /// <summary>
        /// ボイス停止
        /// </summary>
        public void StopVoice()
        {
            if (voice != null)
            {
                voice.Stop();
            }
        }

        // Voice系の処理
        /// <summary>
        /// ボイス再生
        /// </summary>
        public void PlayVoice2(string fn, int nk)
        {
            if (!string.IsNullOrEmpty(fn))
            {
                playVoiceExec2(fn, nk, Save);
            }
        }

        private void playVoiceExec2(string fn, int nk, AudioDataSet aud)
        {
            // nk must be 0 or 1. The two channels share "v01Volume", so starting one changes the
            // level of the other.
            voices[nk].Stop();

            //資料の分類
            var x = fn.Split('/');
            // The volume category comes from the path. A three-segment path uses its middle
            // segment and any other path uses its first segment.
            var b = x.Length == 3 ? 1 : 0;

            // The segment minus "voiceaudio" should be a number. For example,
            // "chara/voiceaudio3/line01" gives "3" and selects subVoiceVolume[3], while a bare
            // "voiceaudio" leaves an empty string and full volume. Any other text makes int.Parse
            // throw.
            string v = x[b].Replace("voiceaudio", string.Empty);
            if (string.IsNullOrEmpty(v))
            {
                audioMixer.SetFloat("v01Volume", par2db(1f));
            }
            else
            {
                var n = int.Parse(v);
                audioMixer.SetFloat("v01Volume", par2db(aud.subVoiceVolume[n]));
            }
            voices[nk].Play(fn, 0f, false, false);
        }
        /// <summary>
        /// ボイス停止
        /// </summary>
        public void StopVoice2(int nk)
        {
            if (voices[nk] != null)
            {
                voices[nk].Stop();
            }
        }


        /// <summary>
        /// 対象のボイス設定が、ゼロか確認する。
        /// ボイス管理側で、対象外設定、呼び出し時に管理
        /// </summary>
        public bool GetVolPlayVoice(int nt)
        {
            bool v;
            if (nt != -1)
            {
                // Checks the per-category level for nt ≥ 0 and the overall voice level for −1,
                // letting callers skip voices whose volume is zero.
                v = Save.subVoiceVolume[nt] != 0f;
            }
            else
            {
                v = Save.VoiceVolume != 0f;
            }

            return v;
        }

        public void StorVoice()
        {
            // StorVoice and RestorVoice delegate to the wrapper's PlayStor and PlayRestor on the
            // main voice channel.
            voice.PlayStor();
        }

        public void RestorVoice()
        {
            voice.PlayRestor();
        }

        public float GetVoiceTime()
        {
            return voice.Source.time;
        }

        public bool IsVoicePlay()
        {
            // Counts only one-shot playback, so a looping source on this channel reports false
            // even while it sounds.
            return voice.Source.isPlaying && !voice.Source.loop;
        }

        // Atoms系の処理
        /// <summary>
        /// 原子時計再生
        /// </summary>
        public void PlayAtoms(string fn)
        {
            // A request for the same file or clip name does nothing, so calling this each frame or
            // on each scene entry does not restart the loop.
            if (atoms.file != fn)
            {
                atoms.Play(fn, 0f, true, true);
            }
        }
        public void PlayAtoms(AudioClip ac)
        {
            if (ac != null && atoms.file != ac.name)
            {
                atoms.Play(ac, 0f, true, true);
            }
        }
        public void StopAtoms()
        {
            atoms.Stop();
        }
        public void MuteAtoms(bool b)
        {
            atoms.Mute = b;
        }

        // Voiceback系の処理
        /// <summary>
        /// 環境音再生
        /// </summary>
        public void PlayVoiceBack(string fn)
        {
            // Same name guard as the ambient channel: only a different file or clip restarts the
            // background voice.
            if (voiceback.file != fn)
            {
                voiceback.Play(fn, 0f, true, true);
            }
        }
        public void PlayVoiceBack(AudioClip ac)
        {
            if (ac != null && voiceback.file != ac.name)
            {
                voiceback.Play(ac, 0f, true, true);
            }
        }
        public void StopVoiceBack()
        {
            voiceback.Stop();
        }
        public void MuteVoiceBack(bool b)
        {
            voiceback.Mute = b;
        }

        // FXサウンドの個別処理
        /// <summary>
        /// フォーグラウンドＢＧＭの再生
        /// 再生管理番号を指定、上限管理を行います。
        /// ファイルパスを指定
        /// </summary>
        public void PlaySound(string n, string fn, float dl = 0f)
        {
            AudioManagerDatas p = null;
            // Uses the first idle effect slot. When all FxCountMax slots are busy, slot 0 is taken
            // over and its sound is cut off.
            for (int i = 0; i < FxCountMax; ++i)
            {
                if (!audiox[i].Source.isPlaying)
                {
                    p = audiox[i];
                    break;
                }
            }
            if (p == null)
            {
                p = audiox[0];
            }
            // The tag n is stored on the slot so StopSound(n) can find every slot playing under
            // it.
            p.name = n;
            p.Play(fn, dl, false, false);
        }
        /// <summary>
        /// フォーグラウンドＢＧＭの再生
        /// 再生管理番号を指定、上限管理を行います。
        /// Audioを指定
        /// </summary>
        public void PlaySound(string n, AudioClip ac, float dl = 0f)
        {
            AudioManagerDatas p = null;
            for (int i = 0; i < FxCountMax; ++i)
            {
                if (!audiox[i].Source.isPlaying)
                {
                    p = audiox[i];
                    break;
                }
            }
            if (p == null)
            {
                p = audiox[0];
            }
            p.name = n;
            p.Play(ac, dl, false, false);
        }
        /// <summary>
        /// フォーグラウンドＢＧＭの停止
        /// </summary>
        public void StopSound()
        {
            for (int i = 0; i < FxCountMax; ++i)
            {
                audiox[i].Stop();
            }
        }
        /// <summary>
        /// Stops every slot whose current tag equals n, which may be more than one slot.
        /// </summary>
        public void StopSound(string n)
        {
            for (int i = 0; i < FxCountMax; ++i)
            {
                if (audiox[i].name == n)
                {
                    audiox[i].Stop();
                }
            }
        }

        // システムサウンドの個別処理
        /// <summary>
        /// システム音再生
        /// </summary>
        public void PlaySystem(string n, string fn, float dl = 0f)
        {
            // Same slot policy as PlaySound, applied to the SystemCountMax system slots: first
            // idle slot, otherwise slot 0.
            AudioManagerDatas p = null;
            for (int i = 0; i < SystemCountMax; ++i)
            {
                if (!audios[i].Source.isPlaying)
                {
                    p = audios[i];
                    break;
                }
            }
            if (p == null)
            {
                p = audios[0];
            }
            p.name = n;
            p.Play(fn, dl, false, false);
        }
        /// <summary>
        /// システム音再生
        /// </summary>
        public void PlaySystem(string n, AudioClip cp, float dl)
        {
            // Starting from slot 0 gives the same fallback as the null check in the overload
            // above.
            AudioManagerDatas p = audios[0];
            for (int i = 0; i < SystemCountMax; ++i)
            {
                if (!audios[i].Source.isPlaying)
                {
                    p = audios[i];
                    break;
                }
            }
            p.name = n;
            p.Play(cp, dl, false, false);
        }
        /// <summary>
        /// システム音再生
        /// </summary>
        public void PlaySystem(string fn)
        {
            // Untagged system sounds share the tag "sys", so StopSystem("sys") stops all of them
            // at once.
            PlaySystem("sys", fn, 0f);
        }
        /// <summary>
        /// システム音再生
        /// </summary>
        public void PlaySystem(AudioClip cp)
        {
            PlaySystem("sys", cp, 0f);
        }
        /// <summary>
        /// システム音停止
        /// </summary>
        public void StopSystem()
        {
            for (int i = 0; i < SystemCountMax; ++i)
            {
                audios[i].Stop();
            }
        }
        /// <summary>
        /// システム音停止
        /// </summary>
        public void StopSystem(string n)
        {
            // Matching is by tag only; a slot keeps its last tag after its sound ends.
            for (int i = 0; i < SystemCountMax; ++i)
            {
                if (audios[i].name == n)
                {
                    audios[i].Stop();
                }
            }
        }
    }
}
