/*
 * Converts one treasure entry (id, name, count) to and from "key=value" option strings through
 * OptionDecoder. Encode adds the "finalTreasure" tag and the three entries for Save. Decode calls
 * Load and copies the matching values back.
 */
namespace BattleSystem_DORREZO
{
using System;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// リザルトトレジャーコード
/// </summary>
public class FinalResultTreasureCode : OptionDecoder 
    {
    /// <summary>
    /// トレジャーID
    /// </summary>
    public string id;
    /// <summary>
    /// トレジャーアイテム名
    /// </summary>
    public string name;
    /// <summary>
    /// アイテムの数
    /// </summary>
    public int count;

    /// <summary>
    /// エンコードする
    /// </summary>
    /// <returns></returns>
    public string Encode()
        {
        _options.Clear();
        _options.Add("finalTreasure");
        _options.Add("id=" + id);
        _options.Add("name=" + name);
        _options.Add("count=" + count);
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
        foreach (var item in _options)
            {
            if (item == null ) continue;
            var p = item.Split('=');

            // Keys are matched by substring in this order, and "id" is tested first. Neither
            // "name", "count" nor the tag contains it, so each entry reaches its own branch.
            if (p[0].Contains("id"))
                {
                id = p[1];
                }
            else if (p[0].Contains("name"))
                {
                name = p[1];
                }
            else if (p[0].Contains("count"))
                {
                count = int.Parse(p[1]);
                }
            }
        }
    }
}
