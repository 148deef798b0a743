using System.Collections.Generic;

/// <summary>
/// OptionDecoder
/// タグ文字列 ("名前 key=value key=value ...") とオプション配列の相互変換の基底
/// </summary>
public class OptionDecoder
{
    /// <summary>
    /// オプション (Encode では先頭にタグ名を入れる)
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
            // Null and empty options are dropped so the join has no doubled spaces: {"a", "",
            // "b=1"} gives "a b=1".
            if (!string.IsNullOrEmpty(option)) list.Add(option);
        }
        return string.Join(" ", list.ToArray());
    }

    /// <summary>
    /// 分割済みのタグ文字列配列 (先頭はタグ名) のオプション部分を読み込む
    /// </summary>
    protected void Load(string[] tag)
    {
        // Always cleared first, so a null tag leaves no options. Index 0 is the tag name and is
        // skipped.
        _options.Clear();
        if (tag == null) return;
        for (int i = 1; i < tag.Length; i++) _options.Add(tag[i]);
    }
}
