using System.Collections.Generic;

/// <summary>
/// OptionDecoder
/// タグ文字列 ("名前 key=value key=value ...") とオプション配列の相互変換の基底
/// </summary>
public class OptionDecoder
{
    /// <summary>
    /// オプション (先頭はタグ名)
    /// </summary>
    protected List<string> _options = new List<string>();

    /// <summary>
    /// オプション配列をスペース区切りのタグ文字列にする
    /// </summary>
    protected string Save(string[] options)
    {
        var list = new List<string>();
        foreach (var option in options)
        {
            if (!string.IsNullOrEmpty(option)) list.Add(option);
        }
        return string.Join(" ", list.ToArray());
    }

    /// <summary>
    /// 分割済みのタグ文字列配列をオプションとして読み込む
    /// </summary>
    protected void Load(string[] tag)
    {
        _options.Clear();
        if (tag == null) return;
        _options.AddRange(tag);
    }
}
