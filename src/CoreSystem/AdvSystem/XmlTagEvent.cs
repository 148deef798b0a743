/*
 * Applies per-cut tag options after a scene is decoded. args[0] is a comma-separated option string
 * and args[1] is the scene's ViewControlDataLoad. It first ties the speaker's tag to the window,
 * the voice and the sprites. An option of "disabled" then stops it with false, after that tagging
 * is already done. Otherwise the "!voicechannel", "!window" and "!face" options each skip one
 * stage: the voice-channel lookup in _xdb.voicechannelDB, the window image, and the face shown
 * beside the text, whose placement comes from _xdb.faceDB.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using System.IO;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// タグのオプションを制御する
    /// </summary>
    [XmlPostDecoderEventAttribute]
    public class XmlTagEvent : XmlPrePostProcessBass
    {
        //テキストと時間を保存しておく
        private string backupName = string.Empty;

        /// <summary>
        /// オプションがあるか確認する
        /// </summary>
        /// <param name="name"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        private bool CheckOption(string name, string op)
        {
            // Options must match exactly with no trimming, so "a,disabled" contains "disabled" but
            // "a, disabled" doesn't.
            string[] value = op.Split(',');
            foreach (string str in value)
            {
                if (str == name)
                {
                    return true;
                }
            }
            return false;
        }

        public override bool OnProcess(params object[] args)
        {
            //処理全体
            var option = (string)args[0];

            //シーンデータ
            var _cuts = (ViewControlDataLoad)args[1];


            //顔のフラグ
            for (int i = 0; i < _cuts.mainimage.Count; i++)
            {
                // For each visible sprite (id below 10), this clears the tag of the first sprite
                // with id 10 or above that shares it, so the speaker lookup below can't pick that
                // copy instead.
                var mainChar = _cuts.mainimage[i];
                if (mainChar != null && mainChar.id < 10)
                {
                    for (int j = 0; j < _cuts.mainimage.Count; j++)
                    {
                        var friendsChar = _cuts.mainimage[j];
                        if (friendsChar != null && friendsChar.id >= 10)
                        {
                            if (mainChar.tag == friendsChar.tag)
                            {
                                friendsChar.tag = string.Empty;
                                break;
                            }
                        }
                    }
                }
            }

            //特殊変数
            string getTag = string.Empty;

            //発言者の取得
            //名前が入っているのにタグが入ってないところに
            //DB内のキャラの名前が入ってるならタグで取得
            //名前又はタグを取得する必要が……
            if (!string.IsNullOrEmpty(_cuts.window.name) && string.IsNullOrEmpty(_cuts.window.tag))
            {
                // A speaker named in the window but left untagged is tagged with that name, but
                // only if the name is a charDB key.
                if (_xdb.charDB.ContainsKey(_cuts.window.name))
                {
                    _cuts.window.tag = _cuts.window.name;
                }
            }

            //ウィンドウのタグを取得する
            getTag = _cuts.window.tag;

            //発言者のタグと連動させる
            if (!string.IsNullOrEmpty(_cuts.audio.voice.file))
            {
                // Only a cut that has a voice file gets the speaker tag on its voice.
                _cuts.audio.voice.tag = getTag;
            }

            //Disable指定してあったら実行しない
            if (CheckOption("disabled", option))
            {
                // Returns after the tagging above, so a disabled cut still has those changes.
                return false;
            }

            //ループボイス対策
            if (!CheckOption("!voicechannel", option))
            {
                foreach (var item in _xdb.voicechannelDB.Keys)
                {
                    // Every key found in the voice file name sets the channel from its first
                    // entry, and a later match overwrites an earlier one.
                    if (_cuts.audio.voice.file.Contains(item))
                    {
                        object[] myChar = _xdb.voicechannelDB[item];

                        _cuts.audio.voice.channel = (int)myChar[0];
                    }
                }
            }

            //Win + Face
            //ウィンドウの色を変更する
            if (!CheckOption("!window", option))
            {
                if (_cuts.window_enable)
                {
                    if (!string.IsNullOrEmpty(getTag))
                    {
                        _cuts.window.windowimage = 0;
                    }
                    else
                    {
                        _cuts.window.windowimage = 0;
                    }
                }
            }

            //豪華水増し対策
            //タグから取得したものを水増しに追加する
            //IDに極端にちかいからかぶって読み込むときもある
            if (!CheckOption("!face", option))
            {
                //顔を取得する
                bool flg = false;
                ViewImageData getFace = null;

                //ウィンドウが非表示の場合は顔は取る必要がない
                if (_cuts.window_enable)
                {
                    // Takes the first sprite whose non-empty tag equals the speaker tag. flg is
                    // true when that sprite's x scale is positive.
                    for (int i = 0; i < _cuts.mainimage.Count; i++)
                    {
                        var item = _cuts.mainimage[i];
                        if (item.tag != string.Empty)
                        {
                            if (item.tag == getTag)
                            {
                                getFace = _cuts.mainimage[i];
                                flg = _cuts.mainimage[i].transform.scale.x > 0;
                                break;
                            }
                        }
                    }

                    //顔入力が存在していた場合
                    //ウィンドウパーツの制御を追加
                    if (_cuts.window.faceimage_enable)
                    {
                        _cuts.window.face.tag = getTag;

                        //stringのパース失敗
                        //.はとる必要はない(読み込みでから拡張子は除外)
                        string loadStr = Path.GetFileNameWithoutExtension(_cuts.window.face.image);
                        // faceDB entries hold x, y and scale as boxed floats at indexes 0 to 2,
                        // keyed by file name without the extension.
                        if (_xdb.faceDB.ContainsKey(loadStr))
                        {
                            object[] myChar = _xdb.faceDB[loadStr];
                            _cuts.window.face.transform.position.Set((float)myChar[0], (float)myChar[1], 0);

                            // When no speaker sprite is found, the face keeps the sign of its
                            // current x scale.
                            float flp = _cuts.window.face.transform.scale.x;

                            //顔が左右どちらかにあったらその反対方向を向く
                            if (getFace != null)
                            {
                                flp = !flg ? -1 : 1;
                            }

                            // Example: an entry with scale 0.8 and a speaker sprite with negative
                            // x scale gives flp -1, so the face scale becomes (-0.8, 0.8, -1).
                            _cuts.window.face.transform.scale.Set((float)myChar[2] * flp, (float)myChar[2], flp);
                        }
                    }
                    else
                    {
                        //リセットしておく
                        _cuts.window.face.image = string.Empty;
                        // Clears both add-image slots, so addimage must have at least two entries.
                        _cuts.window.face.addimage[0] = string.Empty;
                        _cuts.window.face.addimage[1] = string.Empty;

                        //顔がなくても起動して続ける
                        if (getFace != null)
                        {

                            // With no face set but a speaker sprite on screen, the face is taken
                            // from that sprite's images and then shown.
                            string loadStr = Path.GetFileNameWithoutExtension(getFace.image);
                            if (_xdb.faceDB.ContainsKey(loadStr))
                            {
                                object[] myChar = _xdb.faceDB[loadStr];
                                _cuts.window.face.transform.position.Set((float)myChar[0], (float)myChar[1], 0);

                                float flp = !flg ? -1 : 1;
                                _cuts.window.face.transform.scale.Set((float)myChar[2] * flp, (float)myChar[2], flp);
                            }


                            _cuts.window.face.image = getFace.image;
                            _cuts.window.face.addimage[0] = getFace.addimage[0];
                            _cuts.window.face.addimage[1] = getFace.addimage[1];

                            _cuts.window.face.tag = getTag;

                            //顔をアクティブにする
                            _cuts.window.faceimage_enable = true;
                        }


                    }
                }

            }

            // Returns true whenever "disabled" isn't among the options, even if no stage changed
            // anything.
            return true;
        }
    }

}
