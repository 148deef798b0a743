/*
 * Holds the sound option settings: a volume level and a mute flag for master, BGM, system,
 * effects, voice and background voice, plus 30 sub-voice channels indexed 0 to 29. ResetValue sets
 * the defaults and runs from the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using Controllers;

using System.Xml.Serialization;
using System.Runtime.Serialization;

using CoreSystem.Framework.Loaders;

namespace CoreSystem.SoundManager
{
    // サウンド管理
    [DataContract]
    public class AudioDataSet : IOptionDataSetBase
    {

        [DataMember]
        public float MasterVolume;

        [DataMember]
        public float BgmVolume;

        [DataMember]
        public float SystemVolume;

        [DataMember]
        public float FxVolume;

        [DataMember]
        public float VoiceVolume;

        [DataMember]
        public float VoiceBackVolume;

        [DataMember]
        public bool MasterVolumeMute;

        [DataMember]
        public bool BgmVolumeMute;

        [DataMember]
        public bool SystemVolumeMute;

        [DataMember]
        public bool FxVolumeMute;

        [DataMember]
        public bool VoiceVolumeMute;

        [DataMember]
        public bool VoiceBackVolumeMute;

        [DataMember]
        public float[] subVoiceVolume = new float[30];  // サブボイスは30チャンネル　0～29

        [DataMember]
        public bool[] subVoiceVolumeMute = new bool[30];  // サブボイスは30チャンネル　0～29

        // コンストラクタ
        public AudioDataSet()
        {
            ResetValue();
        }

        ////////////////////////////////////////////////////////////////////////////

        // リセット
        public void ResetValue()
        {
            // Default levels are 0.7 for master, BGM and background voice and 1 for voice, system
            // and effects, with all mutes off.
            this.MasterVolume = 0.7f;
            this.MasterVolumeMute = false;
            this.BgmVolume = 0.7f;
            this.BgmVolumeMute = false;

            this.VoiceVolume = 1f;
            this.VoiceVolumeMute = false;
            this.VoiceBackVolume = 0.7f;
            this.VoiceBackVolumeMute = false;

            this.SystemVolume = 1f;
            this.SystemVolumeMute = false;
            this.FxVolume = 1f;
            this.FxVolumeMute = false;

            // Array initializers run before the constructor body, so both arrays exist when
            // ResetValue is called from the constructor. The loop is bounded by subVoiceVolume and
            // uses the same index for subVoiceVolumeMute, which must therefore be at least as
            // long.
            for(int i=0;i<subVoiceVolume.Length;i++)
            {
                this.subVoiceVolume[i] = 1f;
                this.subVoiceVolumeMute[i] = false;
            }
        }

    }
}
