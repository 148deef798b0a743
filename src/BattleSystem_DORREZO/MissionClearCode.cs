/*
 * Converts a mission clear result to and from "key=value" option strings through OptionDecoder.
 * Encode adds the "createMissionClear" tag and one entry per field, joins the four rewards with
 * '/', and adds items only when it is not empty; it then returns Save's output. Decode calls Load
 * and walks _options, matching each key by substring and parsing the integer fields with
 * int.Parse. Fields whose key is absent keep their previous values.
 */
namespace BattleSystem_DORREZO
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// リザルトコード
/// </summary>
public class MissionClearCode : OptionDecoder
    {
    /// <summary>こくめい</summary>
    public string name;
    /// <summary>ちいき</summary>
    public string scenery;
    /// <summary>難易度</summary>
    public string difficulty;
    /// <summary>ばんだ</summary>
    public int berserk;
    /// <summary>ターン</summary>
    public int turn;
    /// <summary>強襲回数</summary>
    public int clash;
    /// <summary>ほうきょう</summary>
    public int occupation;
    /// <summary>きてんさく</summary>
    public int maxBase;
    /// <summary>れんしょうすう</summary>
    public int wins;
    /// <summary>まけた</summary>
    public int Lose;
    /// <summary>ポイント</summary>
    public int score;
    
    /// <summary>ひょうか</summary>
    public string rate;
    
    /// <summary>ひょうか評価</summary>
    public string evaluation;
    
    /// <summary>／（べつトレギオン／げんし経験値／キャラクター経験値／しょじきん／か）</summary>
    public List<int> rewards = DataSetDef.SetInitialize<int>(4, 0);

    /// <summary>そうぞう</summary>
    public string items;


    /// <summary>
    /// エンコードする
    /// </summary>
    /// <returns></returns>
    public string Encode()
        {
        // Clearing first stops entries from a previous Encode from reaching Save.
        _options.Clear();
        _options.Add("createMissionClear");
        _options.Add("name=" + name);
        _options.Add("scenery=" + scenery);
        _options.Add("difficulty=" + difficulty);
        _options.Add("berserk=" + berserk);
        _options.Add("turn=" + turn);
        _options.Add("clash=" + clash);
        _options.Add("occupation=" + occupation);
        _options.Add("maxBase=" + maxBase);
        _options.Add("wins=" + wins);
        _options.Add("Lose=" + Lose);
        _options.Add("score=" + score);
        _options.Add("rate=" + rate);
        _options.Add("evaluation=" + evaluation);

        // With the default list this writes "rewards=0/0/0/0".
        _options.Add("rewards=" + string.Join("/", rewards.ConvertAll<string>(a => a.ToString()).ToArray()));
        // When the entry is left out, Decode does not touch items, so it keeps whatever it held
        // before; that is null on a new object.
        if (!items.IsEmpty())
            _options.Add("items=" + items);

        return Save(_options.ToArray());
        }

    /// <summary>
    /// デコードする
    /// </summary>
    /// <param name="_tag"></param>
    public void Decode(string[] _tag)
        {
        //エンコードタグデータを読み込み
        Load(_tag);
        // int.Parse throws on an empty or non-numeric value, which ends Decode and leaves the
        // remaining entries unread.
        foreach (var item in _options)
            {
            if (item == null ) continue;
            var p = item.Split('=');

            // Tests run in this order and the first substring match wins. No key here contains
            // another, and a new key must keep it that way. "Lose" is matched case-sensitively,
            // exactly as Encode writes it.
            if (p[0].Contains("name"))
                {
                name = p[1];
                }
            else if (p[0].Contains("scenery"))
                {
                scenery = p[1];
                }
            else if (p[0].Contains("difficulty"))
                {
                difficulty = p[1];
                }
            else if (p[0].Contains("berserk"))
                {
                berserk = int.Parse(p[1]);
                }
            else if (p[0].Contains("turn"))
                {
                turn = int.Parse(p[1]);
                }
            else if (p[0].Contains("clash"))
                {
                clash = int.Parse(p[1]);
                }
            else if (p[0].Contains("occupation"))
                {
                occupation = int.Parse(p[1]);
                }
            else if (p[0].Contains("maxBase"))
                {
                maxBase = int.Parse(p[1]);
                }
            else if (p[0].Contains("wins"))
                {
                wins = int.Parse(p[1]);
                }
            else if (p[0].Contains("Lose"))
                {
                Lose = int.Parse(p[1]);
                }
            else if (p[0].Contains("score"))
                {
                score = int.Parse(p[1]);
                }
            else if (p[0].Contains("rate"))
                {
                rate = p[1];
                }
            else if (p[0].Contains("evaluation"))
                {
                evaluation = p[1];
                }
            else if (p[0].Contains("rewards"))
                {
                // Pieces are written by index into the four slots, so at most four values may be
                // stored. Fewer values leave the later slots unchanged.
                var rs = p[1].Split('/');
                for (int i = 0; i < rs.Length; i++)
                    {
                    rewards[i] = int.Parse(rs[i]);
                    }
                }
            else if (p[0].Contains("items"))
                {
                items = p[1];
                }
            }
        
        }




    }
}
