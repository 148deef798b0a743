/*
 * Registers terrain values as parallel lists, where name[i] goes with value[i], and converts them
 * to and from a makeGeographic tag with a single cell entry. Each pair is written as name;value
 * and the pairs are joined with '/'. Decode clears both lists before Load, so the result reflects
 * the tag alone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem_DORREZO
{
    /// <summary>
    /// 地形値登録
    /// </summary>
    public class GeographicCode : OptionDecoder
    {
        public List<string>
            name;
        public List<int>
            value;

        public GeographicCode() { name = new List<string> { }; value = new List<int> { }; }

        //簡易表示
        public void View()
        {
            Debug.Log("### Geographic Class ###");
            string str = "[Geographic]";
            for (int i = 0; i < name.Count; ++i)
            {
                // The custom format shows the sign on both sections, so 10 prints as +10 and -5 as
                // -5.
                str += string.Format("【{0}:{1}】", name[i], value[i].ToString("+##;-##"));
            }
            Debug.Log(str);
        }

        //地形エンコード
        public string Encode()
        {
            _options.Clear();
            _options.Add(string.Format("makeGeographic"));
            List<string>
                _list = new List<string>();
            // The loop runs over name.Count and indexes value, so value must hold at least as many
            // entries as name.
            for (int i = 0; i < name.Count; ++i)
            {
                // For example, names a and b with values 10 and -5 give cell=a;10/b;-5.
                _list.Add(string.Format("{0};{1}", name[i], value[i]));
            }
            _options.Add(string.Format("cell={0}", string.Join("/", _list.ToArray())));

            return Save(_options.ToArray());
        }

        //タグ配列をデコードして自身を上書きする
        public void Decode(string[] _tag)
        {
            name.Clear();
            value.Clear();

            Load(_tag);

            foreach (var _op in _options)
            {
                if (_op == null) continue;

                var splitted = _op.Split('=');

                if (splitted[0].Contains("cell"))
                {
                    // RemoveEmptyEntries makes an empty cell= produce no pairs, and a trailing '/'
                    // adds none.
                    var cell_s = splitted[1].Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);

                    foreach (var cell in cell_s)
                    {
                        // A pair without ';' throws IndexOutOfRangeException, and a value that is
                        // not a number throws FormatException.
                        var _def = cell.Split(';');

                        name.Add(_def[0]);
                        value.Add(int.Parse(_def[1]));
                    }
                }
            }
        }
    }

}
