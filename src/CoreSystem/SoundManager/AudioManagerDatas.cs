/*
 * Wraps one AudioSource as a named playback channel routed to a mixer group. The two shorter
 * file-name Play overloads stop the channel, then load the clip by name through AssetLoad. They
 * funnel into one routine that sets looping, the start position and the fade-in. Stop clears the
 * channel and can remember how far each file got in _stopTime, which the resume mode of Play reads
 * back. PlayStor and PlayRestor save and bring back a looping track, while Volume and Mute read
 * and write the source directly.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

using Controllers;
using DG.Tweening;
using CoreSystem.Framework.Loaders;

namespace CoreSystem.SoundManager
{
    //　AudioSource管理
    public class AudioManagerDatas
    {
        public string name = string.Empty;
        public string file = string.Empty;
        public AudioSource Source;
        public bool next;
        public float masterVolume = 1f;
        public bool loop;

        string m_fileBackup = string.Empty;
        float m_VolumeBackup = 1f;
        bool m_nextBackup;
        bool m_nextLoop;
        bool m_loopBackup;
        SoundManager5  parent;
        /// <summary>
        /// Playback positions in seconds, keyed by file name. Stop(true) writes them and Play with
        /// mode 2 reads them.
        /// </summary>
        private Dictionary<string, float> _stopTime ;

        //コンストラク
        public AudioManagerDatas(GameObject ob, string nm, float ms, AudioSource aus, AudioMixerGroup agrp, SoundManager5 pa)
        {
            _stopTime = new Dictionary<string, float>();
            this.parent = pa;
            this.name = nm;
            // An existing source is reused as given; otherwise a new AudioSource component is
            // added to ob, so ob is only needed when aus is null.
            if (aus != null)
            {
                this.Source = aus;
            }else
            {
                this.Source = ob.AddComponent<AudioSource>();
            }
            this.Source.outputAudioMixerGroup = agrp;
            // Turned off so the source stays silent until one of the Play methods starts it.
            this.Source.playOnAwake = false;
            this.next = false;

            setVolume(ms);
        }

        //////////////////////////////////////////////////////////////////////////////////
        public float Volume
        {
            get { return this.Source.volume; }
            set { this.Source.volume = value;}
        }

        //////////////////////////////////////////////////////////////////////////////////
        public bool Mute
        {
            get { return this.Source.mute; }
            set { this.Source.mute = value; }
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// クリップの開放
        public void DestroyClip()
        {

        }
        
        //////////////////////////////////////////////////////////////////////////////////
        /// 初期化
        public void setVolume(float ms)
        {
            // masterVolume only records ms, while the source itself is set to full volume.
            this.masterVolume = ms;
            this.Volume = 1.0f;
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// クリップのプレイ処理
        public void Play(string fn, float dl, bool lp ,bool nx)
        {
            this.Stop();
            this.Play(fn, dl, lp, nx, 0f, 0);
        }
        //////////////////////////////////////////////////////////////////////////////////
        /// クリップのプレイ処理
        public void Play(string fn, float dl, bool lp, bool nx, float tm)
        {
            this.Stop();
            this.Play(fn, dl, lp, nx, tm, 1);
        }
        //////////////////////////////////////////////////////////////////////////////////
        /// クリップのプレイ処理
        public void Play(string fn, float dl, bool lp ,bool nx, float tm, int tmm)
        {
            // An empty name or "stop" plays nothing. Unlike the shorter overloads, this one does
            // not call Stop first.
            if (!string.IsNullOrEmpty(fn) && fn!=  "stop")
                this.Play(PlayLoader(fn), fn, dl, lp, nx, tm, tmm);
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// クリップのプレイ処理
        public void Play(AudioClip ac, string fn, float dl, bool lp ,bool nx, float tm, int tmm)
        {
            if (!string.IsNullOrEmpty(fn) && fn != "stop")
            {
                this.Source.clip = ac;
                // A null clip, as PlayLoader returns on a channel named "stop", leaves the source
                // without a clip and changes nothing else.
                if (this.Source.clip != null)
                {
                    this.file = fn;
                    this.loop = lp;
                    this.next = nx;
                    // Volume goes to 0 before the start position is chosen, so a resumed clip can
                    // fade in.
                    this.Volume = 0f;

                    this.Source.loop = this.loop;

                    // tmm picks the start point. Mode 1 seeks to tm as a fraction of the length,
                    // so tm 0.25 on a 120 second clip starts at 30 seconds. Mode 2 resumes from
                    // the time Stop(true) saved for this file, or from 0 if none was saved. Any
                    // other value starts at 0.
                    switch (tmm)
                    {
                        case 1:
                            this.Source.time = (this.Source.clip.length * tm);
                            break;

                        case 2:
                            if(_stopTime.ContainsKey(this.file))
                            {
                                this.Source.time = _stopTime[this.file];
                            }else
                            {
                                this.Source.time = 0f;
                            }
                            break;

                        default:
                            this.Source.time = 0f;
                            break;
                    }

                    // A start past zero fades in over 0.2 seconds with DOTween's OutCubic ease; a
                    // start at zero jumps straight to full volume.
                    if (this.Source.time != 0f) 
                    {
                        this.Source.DOFade(1f, 0.2f).SetEase(Ease.OutCubic);
                    } else 
                    {
                        this.Volume = 1f;
                    }
                    // dl is the delay in seconds before playback begins.
                    this.Source.PlayDelayed(dl);

                    Debug.Log("Play(" + tmm + ":" + this.name + "/" + this.Source.outputAudioMixerGroup + ")= " + fn);
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// クリップのポーズ処理
        public void PlayPause(float tm)
        {
            // Seeks to the fraction tm of the clip and plays. A clip must already be assigned,
            // since its length is read.
            this.Source.time = (this.Source.clip.length * tm);
            this.Source.Play();
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// クリップのプレイ処理
        public void Play(AudioClip ac, float dl, bool lp ,bool nx)
        {
            this.Stop();
            this.Source.clip = ac;
            if (this.Source.clip != null)
            {
                // The clip's own name becomes the file, which PlayCheck compares against. This
                // path sets full volume at once, with no fade.
                this.file = ac.name;
                this.loop = lp;
                this.Volume = 1f;
                this.next = nx;
                this.Source.loop = this.loop;
                this.Source.PlayDelayed(dl);
            }
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// クリップのプレイ処理
        public void Play()
        {
            Debug.Log("Play(" + this.name + ")");
            this.Source.Play();
        }

        //////////////////////////////////////////////////////////////////////////////////
        public void PlayCheck(string fn, float dl, bool lp,bool nx)
        {
            // Plays only when a different file is current. Because Stop clears file, a stopped
            // channel will play the same name again.
            if (this.file != fn)
                this.Play(fn, dl, lp, nx);
        }

        //////////////////////////////////////////////////////////////////////////////////
        public void PlayCheck(AudioClip fn, float dl, bool lp,bool nx)
        {
            // fn must be non-null because its name is read for the comparison.
            if (this.file != fn.name) 
                this.Play(fn, dl, lp, nx);
        }

        //////////////////////////////////////////////////////////////////////////////////
        //　Play情報保存
        public void PlayStor()
        {
            // Saves the current track's file, flags and volume for PlayRestor.
            this.m_fileBackup = this.file;
            this.m_nextBackup = this.next;
            this.m_loopBackup = this.loop;
            this.m_VolumeBackup = this.Source.volume;
        }

        //////////////////////////////////////////////////////////////////////////////////
        //　Play情報復帰
        public void PlayRestor()
        {
            // Restores only a saved looping track that has a file name; anything else is ignored.
            // The clip is loaded again by name and played with the saved loop, volume and next
            // values.
            if (!string.IsNullOrEmpty(this.m_fileBackup) && this.m_loopBackup)
            {
                this.Stop();
                this.file = this.m_fileBackup;
                this.Source.clip = PlayLoader(this.m_fileBackup);
                this.Source.loop = this.m_loopBackup;
                this.Source.volume = this.m_VolumeBackup;
                this.Source.Play();
                this.next = m_nextBackup;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// 再生位置の割合を返す。
        public float PlayPar()
        {
            float tag = 0f;
            if (this.Source.clip != null)
            {
                // Position as a fraction of the clip: 30 seconds into a 120 second clip gives
                // 0.25, which Play's mode 1 or PlayPause can use to seek back. Returns 0 when no
                // clip is set.
                tag = (this.Source.time / this.Source.clip.length);
            }
            return tag;
        }

        //////////////////////////////////////////////////////////////////////////////////
        ///クリップストップ処理 
        public void Stop()
        {
            // Stops without recording the position, so the Play overloads that call Stop() save
            // nothing for mode 2.
            this.Stop(false);
        }

        //////////////////////////////////////////////////////////////////////////////////
        ///クリップストップ処理 
        public void Stop(bool bk)
        {
            // Volume drops to 0 even when no clip is set, and file and next are cleared at the end
            // in every case.
            this.Volume = 0f;
            if (this.Source.clip != null)
            {
                if(bk)
                {
                    // Saved before file is cleared below, keyed by the current file, so mode 2 of
                    // Play can resume from here.
                    _stopTime[this.file]= this.Source.time;
                }

                if (this.Source.isPlaying)
                {
                    this.Source.Stop();
                }
                this.Source.clip = null;            // クリップの開放
            }
            this.file = string.Empty;
            this.next = false;
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// クリップ一時停止処理        
        public void Pause()
        {
            if (this.Source.isPlaying)
            {
                this.Source.Pause();
            }
        }

        //////////////////////////////////////////////////////////////////////////////////
        /// 初期化
        public void Reset()
        {
            // Clears the bookkeeping fields and sets full volume; the source's clip and playback
            // state are left as they are.
            this.name = string.Empty;
            this.file = string.Empty;
            this.Volume = 1f;
            this.next = false;
        }


        //////////////////////////////////////////////////////////////////////////////////
        ///ローダー
        AudioClip PlayLoader(string fn)
        {
            AudioClip ac = null;
            // A channel named "stop" never loads and returns null, so Play leaves its source
            // without a clip.
            if (this.name != "stop")
            {
                ac = AssetLoad.Load<AudioClip>(fn);
            }
            return ac;
        }

    }
}
