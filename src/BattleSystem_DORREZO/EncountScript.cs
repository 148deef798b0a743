/*
 * Holds an id and the names of scripts to play on an encounter, and converts them to and from an
 * encountScript option tag in which the names are joined with '/'. Decode calls Load and then
 * reads num and script from _options, appending names to the existing list. Set rebuilds the list
 * through ListCopy.
 */
using System.Collections.Generic;

namespace BattleSystem_DORREZO
{
    /// <summary>
    /// 遭遇時に再生するスクリプト
    /// </summary>
    public class EncountScript : OptionDecoder
    {
        public int
            num;
        public List<string>
            script;

        public EncountScript()
        {
            script = new List<string>();            //遭遇時スクリプト
        }
        //コピーコンストラクタ
        public EncountScript(EncountScript dat)
        {
            Set(dat);
        }

        //上書き
        public void Set(EncountScript dat)
        {
            num = dat.num;
            script = DataSetDef.ListCopy(dat.script);
        }

        //シグナルタグエンコード
        public string Encode()
        {
            _options.Clear();
            _options.Add(string.Format("encountScript"));

            // num is written on every call, and script only when the list holds names.
            _options.Add(string.Format("num={0}", num));

            // スクリプトタグ
            if (script != null && script.Count > 0)
                _options.Add(string.Format("script={0}", string.Join("/", script.ToArray())));

            return Save(_options.ToArray());
        }

        //タグ配列をデコードして自身を上書きする
        public void Decode(string[] _tag)
        {
            Load(_tag);

            foreach (var _op in _options)
            {
                if (_op == null) continue;

                var splitted = _op.Split('=');

                if (splitted[0].Contains("num"))
                {
                    num = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("script"))
                {
                    var script_s = splitted[1].Split('/');

                    foreach (var script in script_s)
                    {
                        // this is needed because the loop variable script hides the field; names
                        // are added after any already in the list.
                        this.script.Add(script);
                    }
                    continue;
                }
            }
        }
    }
}
