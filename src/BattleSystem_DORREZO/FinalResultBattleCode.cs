/*
 * Converts one battle's summary to and from "key=value" option strings handled by the
 * OptionDecoder base. Encode clears _options, adds the "finalBattle" tag and one entry per field,
 * then returns what Save makes of the array. Decode calls Load and parses each entry of _options
 * back into the fields. Each unit is flattened by Divisions.Join into slash-separated text, and
 * the units of one side are joined with "<>", so Decode splits on "<>" first and lets
 * Divisions.Split read each piece.
 */
namespace BattleSystem_DORREZO
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

public class FinalResultBattleCode : OptionDecoder
    {
    /// <summary>
    /// 戦闘番号
    /// </summary>
    public int index;
    /// <summary>
    /// 戦場名
    /// </summary>
    public string field;
    /// <summary>
    /// 侵攻者名
    /// </summary>
    public string invader;
    /// <summary>
    /// 侵攻者陣営(0:プレイヤー側, 1:ランダマイザー側)
    /// </summary>
    public int side;
    /// <summary>
    /// 勝敗(0:勝利, 1:敗北)
    /// </summary>
    public int result;
    /// <summary>
    /// プレイヤー(PCを含む)部隊情報
    /// </summary>
    public List<Divisions> players= new List<Divisions>();
    /// <summary>
    /// 侵攻側部隊情報
    /// </summary>
    public List<Divisions> enemys= new List<Divisions>();

    /// <summary>
    /// 兵隊情報
    /// </summary>
    public class Divisions
        {
        /// <summary>
        /// 部隊種類名(基本ステータス名)
        /// </summary>
        public string name;
        /// <summary>
        /// 攻撃力
        /// </summary>
        public int damage;
        /// <summary>
        /// % 脱出率
        /// </summary>
        public float percent;
        /// <summary>
        /// HP
        /// </summary>
        public int hp;
        /// <summary>
        /// バトルアイコン
        /// </summary>
        public List<string> icon = DataSetDef.SetInitialize<string>(6, string.Empty);

        /// <summary>
        /// Writes the five fields in the order Split reads them, with icons joined by ';'. With the
        /// six empty default icons, a unit Knight with damage 12, percent 0.5 and hp 30 becomes
        /// "Knight/12/0.5/30/;;;;;".
        /// </summary>
        public string Join()
            {
            return string.Format("{0}/{1}/{2}/{3}/{4}", name, damage, percent, hp, string.Join(";", icon.ToArray()));
            }

        /// <summary>
        /// 文字列を解析して兵隊情報を作る
        /// </summary>
        /// <param name="txt">元になる文字列</param>
        public void Split(string txt)
            {
            // Each slash-separated piece is assigned by its position. Missing trailing pieces
            // leave their fields unchanged, and pieces past the fifth are ignored.
            var r = txt.Split('/');
            for (int j = 0; j < r.Length; j++)
                {
                switch (j)
                    {
                    case 0:
                        name = r[j];
                        break;
                    case 1:
                        damage = int.Parse(r[j]);
                        break;
                    case 2:
                        // string.Format in Join and float.Parse here both use the current culture,
                        // so the decimal separator must be the same when encoding and decoding.
                        percent =  float.Parse(r[j]);
                        break;
                    case 3:
                        hp = int.Parse(r[j]);
                        break;
                    case 4:
                        icon = r[j].Split(';').ToList();
                        break;
                    default:
                        break;
                    }
                }
            }
        }

    /// <summary>
    /// エンコードする
    /// </summary>
    /// <returns>リザルト保存用の文字列</returns>
    public string Encode()
        {
        // Clearing first keeps entries from an earlier call out of the result. The first entry is
        // the record tag, which has no '='.
        _options.Clear();
        _options.Add("finalBattle");
        _options.Add("index=" + index);
        _options.Add("side=" + side);
        _options.Add("field=" + field);
        _options.Add("invader=" + invader);
        _options.Add("result=" + result);
        // Units are separated by "<>" and their fields by '/' and ';', so these separators must
        // not appear inside a name or an icon.
        _options.Add("players=" + string.Join("<>", players.ConvertAll<string>(a => a.Join()).ToArray()));
        _options.Add("enemys=" + string.Join("<>", enemys.ConvertAll<string>(a => a.Join()).ToArray()));
        return Save(_options.ToArray());
        }

    /// <summary>
    /// デコードする
    /// </summary>
    /// <returns>_tag リザルト保存用の文字列</returns>
    public void Decode(string[] _tag)
        {
        //エンコードタグデータを読み込み
        Load(_tag);
        // Keys are tested with Contains in the order below and the first match wins, so a new key
        // must not contain, or be contained in, a key tested before it.
        foreach (var item in _options)
            {
            if (item == null ) continue;
            // p[0] is the key and p[1] is the value; any text after a second '=' is not read.
            var p = item.Split('=');
            if (p[0].Contains("index"))
                {
                index = int.Parse(p[1]);
                }
            else if (p[0].Contains("field"))
                {
                field = p[1];
                }
            else if (p[0].Contains("invader"))
                {
                invader = p[1];
                }
            else if (p[0].Contains("side"))
                {
                side = int.Parse(p[1]);
                }
            else if (p[0].Contains("result"))
                {
                result = int.Parse(p[1]);
                }
            else if (p[0].Contains("players"))
                {
                // Units are appended to players and enemys without clearing them first, so
                // decoding into an object that already holds units adds to those units.
                var rs = p[1].Split(new string[] { "<>" }, StringSplitOptions.None);
                foreach (var i in rs)
                    {
                    var d = new Divisions();
                    d.Split(i);
                    players.Add(d);
                    }
                }
            else if (p[0].Contains("enemys"))
                {
                var rs = p[1].Split(new string[] { "<>" }, StringSplitOptions.None);
                foreach (var i in rs)
                    {
                    var d = new Divisions();
                    d.Split(i);
                    enemys.Add(d);
                    }
                }
            }
        }
    }
}
