/*
 * Converts the reward screen's content to and from "key=value" option strings through
 * OptionDecoder. ResultControl.View takes an instance of this class, and its windows read from it.
 * Encode adds the "result" tag and each field, joins lists with '/', and leaves out equips and
 * materials when they are empty. Decode calls Load and matches keys by substring in a fixed order.
 * It overwrites the scalar fields, appends to reward, equips and materials, and clears and refills
 * difference, HP and maxHP.
 */
namespace BattleSystem_DORREZO
{
using System;
using System.Collections.Generic;
using System.Linq;

public class ResultCode : OptionDecoder 
    {
    /// <summary>0:勝利側の報酬表示, 1:敗北側の報酬表示</summary>
    public int side;
    /// <summary>イメージ画像(0～13)</summary>
    public int image;
    /// <summary>主文</summary>
    public string text;
    /// <summary>討伐基地への侵攻の際の勝敗(0:侵攻成功, 1:侵攻失敗)</summary>
    public int result;
    /// <summary>現在の基地の損傷度(0～10)</summary>
    public int damage;
    /// <summary>経験値報酬(獲得値/敵討伐の貢献値)</summary>
    public int exp;
    /// <summary>資金報酬(獲得値/敵討伐の貢献値)</summary>
    public int gold;
    /// <summary>スコア報酬(獲得値/敵討伐の貢献値)</summary>
    public int score;
    /// <summary>{ 資金, 経験値, スコア, ステータス名, 回復, ストック, 合成 }</summary>
    public List<int> reward = new List<int>();
    /// <summary>武器報酬</summary>
    public List<string> equips = new List<string>();
    /// <summary>素材報酬, 指定無し(数値:100%-,確実-v保留)</summary>
    public List<string> materials = new List<string>();
    /// <summary>変動値, 指定無し(演出用/-や+表示)</summary>
    public List<int> difference = DataSetDef.SetInitialize<int>(6, 0);
    /// <summary>
    /// Holds six zeros by default, which encode as "0/0/0/0/0/0". Decode replaces them with however
    /// many values were stored.
    /// </summary>
    public List<int> HP = DataSetDef.SetInitialize<int>(6, 0);
    /// <summary>戦死者MAX値(100や-100)</summary>
    public List<int> maxHP = DataSetDef.SetInitialize<int>(6, 0);
    public string unit;
    public string unique;
    /// <summary>主文タイトル(空白可)</summary>
    public string title;
    /// <summary>主文コメント(空白可)</summary>
    public string comment;
    /// <summary>現在保有しているトレギオン</summary>
    public int trehun;

    /// <summary>
    /// エンコードする
    /// </summary>
    /// <returns>リザルト保存用の文字列</returns>
    public string Encode()
        {
        // Clearing first keeps a previous Encode's entries out of the output.
        _options.Clear();
        _options.Add("result");
        _options.Add("side=" + side);
        _options.Add("image=" + image);
        _options.Add("text=" + text);
        _options.Add("result=" + result);
        _options.Add("damage=" + damage);
        _options.Add("exp=" + exp);
        _options.Add("gold=" + gold);
        _options.Add("score=" + score);
        // reward starts empty, so its length depends on what the caller added; for example {100,
        // 20} gives "reward=100/20".
        _options.Add("reward=" + string.Join("/", reward.ConvertAll<string>(a => a.ToString()).ToArray()));
        // When equips or materials is empty it is not written, and Decode then leaves that list
        // untouched.
        if(equips.Count > 0)_options.Add("equips=" + string.Join("/", equips.ToArray()));
        if(materials.Count > 0) _options.Add("materials=" + string.Join("/", materials.ToArray()));
        _options.Add("difference=" + string.Join("/", difference.ConvertAll<string>(a => a.ToString()).ToArray()));
        _options.Add("HP=" + string.Join("/", HP.ConvertAll<string>(a => a.ToString()).ToArray()));
        _options.Add("maxHP=" + string.Join("/", maxHP.ConvertAll<string>(a => a.ToString()).ToArray()));
        // unit is stored inside a wrapper: "3" is written as "unitresource@bfs3:bf3". Decode puts
        // that whole string back into unit, so after a round trip unit holds the wrapped text.
        _options.Add("unit=" + string.Format("unitresource@bfs{0}:bf{0}", unit));
        _options.Add("unique=" + unique);
        _options.Add("title=" + title);
        _options.Add("comment=" + comment);
        _options.Add("trehun=" + trehun);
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
        foreach (var item in _options)
            {
            if (item == null ) continue;
            var p = item.Split('=');

            // Checks run in order and the first substring match wins, so a new key must not
            // contain, or be contained in, a key tested before it.
            if (p[0].Contains("side"))
                {
                side = int.Parse(p[1]);
                }
            else if (p[0].Contains("image"))
                {
                image = int.Parse(p[1]);
                }
            else if (p[0].Contains("text"))
                {
                text = p[1];
                }
            else if (p[0].Contains("trehun"))
                {
                trehun = int.Parse(p[1]);
                }
            else if (p[0].Contains("result"))
                {
                result = int.Parse(p[1]);
                }
            else if (p[0].Contains("damage"))
                {
                damage = int.Parse(p[1]);
                }
            else if (p[0].Contains("exp"))
                {
                exp = int.Parse(p[1]);
                }
            else if (p[0].Contains("gold"))
                {
                gold = int.Parse(p[1]);
                }
            else if (p[0].Contains("score"))
                {
                score = int.Parse(p[1]);
                }
            else if (p[0].Contains("reward"))
                {
                // reward, equips and materials are appended to without clearing, so decoding into
                // a used instance adds to their old contents.
                var rs = p[1].Split('/');
                foreach (var r in rs)
                    {
                    reward.Add(int.Parse(r));
                    }
                }
            else if (p[0].Contains("equips"))
                {
                var rs = p[1].Split('/');
                foreach (var r in rs)
                    {
                    equips.Add(r);
                    }
                }
            else if (p[0].Contains("materials"))
                {
                var rs = p[1].Split('/');
                foreach (var r in rs)
                    {
                    materials.Add(r);
                    }
                }
            else if (p[0].Contains("difference"))
                {
                var rs = p[1].Split('/');
                // Clearing drops the six default zeros so that the list holds exactly the decoded
                // values.
                difference.Clear();
                foreach (var r in rs)
                    {
                    difference.Add(int.Parse(r));
                    }
                }
            else if (p[0].StartsWith("HP"))
                {
                // This branch is chosen with StartsWith rather than Contains because "maxHP"
                // contains "HP". Since HP is tested first, Contains would send maxHP entries into
                // HP.
                var rs = p[1].Split('/');
                HP.Clear();
                foreach (var r in rs)
                    {
                    HP.Add(int.Parse(r));
                    }
                }
            else if (p[0].Contains("maxHP"))
                {
                var rs = p[1].Split('/');
                maxHP.Clear();
                foreach (var r in rs)
                    {
                    maxHP.Add(int.Parse(r));
                    }
                }
            else if (p[0].Contains("unit"))
                {
                unit = p[1];
                }
            else if (p[0].Contains("unique"))
                {
                unique = p[1];
                }
            else if (p[0].Contains("title"))
                {
                title = p[1];
                }
            else if (p[0].Contains("comment"))
                {
                comment = p[1];
                }
            }
        }
    }
}
