/*
 * Converts the battle count, the assault count and six payment values to and from "key=value"
 * option strings through OptionDecoder. Encode adds the "finalPayment" tag and the entries and
 * passes them to Save. Decode calls Load and parses each entry of _options.
 */
namespace BattleSystem_DORREZO
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

public class FinalResultPaymentCode : OptionDecoder 
    {
    /// <summary>
    /// 戦闘回数
    /// </summary>
    public int battles;
    /// <summary>
    /// 侵攻(強襲成功状態)の回数
    /// </summary>
    public int clash;
    /// <summary>
    /// 報酬の支払情報(資金/経験値/ゲーム値/トレギオン/積み残し経験値/積み残し資金)
    /// </summary>
    public List<int> payment = DataSetDef.SetInitialize<int>(6, 0);

    /// <summary>
    /// エンコードする
    /// </summary>
    /// <returns>リザルト保存用の文字列</returns>
    public string Encode()
        {
        _options.Clear();
        _options.Add("finalPayment");
        _options.Add("battles=" + battles);
        _options.Add("clash=" + clash);
        // The six values are joined with '/', for example "payment=100/20/0/0/5/0".
        _options.Add("payment=" + string.Join("/", payment.ConvertAll<string>(a => a.ToString()).ToArray()));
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

            if (p[0].Contains("battles"))
                {
                battles = int.Parse(p[1]);
                }
            else if (p[0].Contains("clash"))
                {
                clash = int.Parse(p[1]);
                }
            else if (p[0].Contains("payment"))
                {
                // Pieces are written by index into the existing six slots, so the stored string
                // may hold at most six values. Fewer values leave the later slots unchanged.
                var rs = p[1].Split('/');
                for (int i = 0; i < rs.Length; i++)
                    {
                    payment[i] = int.Parse(rs[i]);
                    }
                }
            }
        }
    }
}
