/*
 * Post-processes a decoded scene's audio tags so that every bare file name gets its default
 * folder: voice and voiceback go under voiceaudio/, sound effects, atoms and system sound go under
 * effectaudio/, and BGM goes under musicaudio/. args[0] must be the scene's ViewControlDataLoad,
 * and the method always returns true.
 */
using System.Xml.Serialization;
using UnityEngine;
using CoreSystem.AdvSystem;
using CoreSystem.SoundManager;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// Xml後処理のユーザークラス
    /// audioタグのファイルパスの最後を配列にパスを付ける
    /// </summary>
    [XmlPostDecoderEventPriorityAttribute]
    public class XmlPostProcessUser : XmlPrePostProcessBass
    {
        /// <summary>
        /// XmlのAudioタグの後処理
        /// </summary>
        /// <param name="args">シーンデータ</param>
        /// <returns></returns>
        public override bool OnProcess(params object[] args)
        {
            // An args[0] that isn't a ViewControlDataLoad throws InvalidCastException.
            var _cuts = (ViewControlDataLoad)args[0];

            //各処理に合わせて入れるか確認
            //配列に直してから再度足す

            //voice
            _cuts.audio.voice.file = addPath(_cuts.audio.voice.file, "voiceaudio/");
            _cuts.audio.voiceback.file = addPath(_cuts.audio.voiceback.file, "voiceaudio/");

            //sound
            for (var i = 0; i < _cuts.audio.sound.Count; i++)
            {
                // Each sound entry in the list is prefixed separately.
                _cuts.audio.sound[i].file = addPath(_cuts.audio.sound[i].file, "effectaudio/");
            }

            //atoms
            _cuts.audio.atoms.file = addPath(_cuts.audio.atoms.file, "effectaudio/");

            //systemsound
            _cuts.audio.systemsound.file = addPath(_cuts.audio.systemsound.file, "effectaudio/");

            //bgm
            _cuts.audio.bgm.file = addPath(_cuts.audio.bgm.file, "musicaudio/");

            // Returns true on every path, including when no path was added.
            return true;
        }

        //音関連のパスを追加
        private string addPath(string dat, string pt)
        {
            // A null or empty name comes back as an empty string, so null file fields end up as
            // "".
            string result = string.Empty;
            if (!string.IsNullOrEmpty(dat))
            {

                //ファイルパスついていなかったら自動で付ける
                result = dat;

                // Any "/" counts as an existing folder, so "bgm01" becomes "musicaudio/bgm01"
                // while "sub/bgm01" is left as it is.
                if (!result.Contains("/"))
                {
                    result = pt + result;
                }
            }


            return result;
        }
    }
}
