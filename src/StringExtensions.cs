/*
 * String helpers for log text and parsing: optional-argument formatting, "name = value" fields,
 * Unity rich-text color tags, and a CSV splitter that walks the characters once and toggles a
 * quote flag.
 */
using System.Collections.Generic;

/// <summary>
/// ログ用の文字列拡張
/// </summary>
public static class StringExtensions
{
	public static string Params(this string format, params object[] args)
	{
		// With no arguments the format is returned untouched, so a message that contains a literal
		// brace and takes no arguments does not throw.
		return (args == null || args.Length == 0) ? format : string.Format(format, args);
	}

	public static bool IsEmpty(this string s)
	{
		return string.IsNullOrEmpty(s);
	}

	/// <summary>
	/// "名前 = 値" の形
	/// </summary>
	public static string Field(this string name, object value)
	{
		return string.Format("{0} = {1}", name, value);
	}

	public static string Monitor(this string format, params object[] args)
	{
		return Params(format, args);
	}

	public static string Tests(this string format, params object[] args)
	{
		return Params(format, args);
	}

	/// <summary>
	/// 引用符の中の区切り文字では分けない分割 (CSV)
	/// </summary>
	/// <param name="trim">true: 引用符を取り除く</param>
	public static string[] Split3(this string s, char separator, char quote, bool trim = false)
	{
		var list = new List<string>();
		var sb = new System.Text.StringBuilder();
		bool inQuote = false;
		foreach (char c in s)
		{
			if (c == quote)
			{
				// Each quote flips the state, so separators between a pair of quotes stay inside
				// the field. Without trim the quote characters are kept in the text.
				inQuote = !inQuote;
				if (trim)
				{
					continue;
				}
			}
			if (c == separator && !inQuote)
			{
				list.Add(sb.ToString());
				sb.Length = 0;
				continue;
			}
			sb.Append(c);
		}
		// The last field is added after the loop. For example, a,"b,c" splits into a and "b,c" (or
		// b,c with trim), and an empty string gives one empty field.
		list.Add(sb.ToString());
		return list.ToArray();
	}

	public static string Color(this string s, string color)
	{
		return string.Format("<color={0}>{1}</color>", color, s);
	}

	public static string Red(this string s) { return Color(s, "red"); }
	public static string Green(this string s) { return Color(s, "green"); }
	public static string Yellow(this string s) { return Color(s, "yellow"); }
	public static string Cyan(this string s) { return Color(s, "cyan"); }
	public static string Magenta(this string s) { return Color(s, "magenta"); }
}
