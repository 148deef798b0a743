using System.Collections.Generic;
using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// 多言語テキスト表 (Resources/TextResource/[file].txt : 名前 TAB 日本語 TAB 英語)
	/// </summary>
	public static class TextResource
	{
		/// <summary>
		/// 言語モード ("jp" / "us")
		/// </summary>
		public static string mode = "jp";

		static readonly Dictionary<string, Dictionary<string, string[]>> _files = new Dictionary<string, Dictionary<string, string[]>>();

		public static void Initialize(string m)
		{
			// A null or empty mode falls back to "jp". Clearing the cache makes the next Get
			// reload each table from Resources.
			mode = string.IsNullOrEmpty(m) ? "jp" : m;
			_files.Clear();
		}

		static Dictionary<string, string[]> Load(string file)
		{
			Dictionary<string, string[]> table;
			if (_files.TryGetValue(file, out table))
			{
				return table;
			}
			table = new Dictionary<string, string[]>();
			TextAsset asset = Resources.Load<TextAsset>("TextResource/" + file);
			if (asset != null)
			{
				foreach (string line in asset.text.Split('\n'))
				{
					string[] cols = line.TrimEnd('\r').Split('\t');
					// Lines without a tab and lines starting with "#" are skipped. A name that
					// appears twice keeps its last line.
					if (cols.Length > 1 && !line.StartsWith("#"))
					{
						table[cols[0]] = cols;
					}
				}
			}
			else
			{
				Debug.LogWarning("TextResource: no table " + file);
			}
			// A missing asset is still cached as an empty table, so the warning appears once per
			// file until Initialize.
			_files[file] = table;
			return table;
		}

		/// <summary>
		/// テキストの取得 (無い場合は空文字を返す)
		/// </summary>
		/// <param name="split">true: "\n" を改行にする</param>
		public static string Get(string file, string name, bool split = true)
		{
			string[] cols;
			if (name == null || !Load(file).TryGetValue(name, out cols))
			{
				return string.Empty;
			}
			// Uses the English column only when it exists and is non-empty. "title\tタイトル" in "us"
			// mode returns column 1.
			int ix = (mode == "us" && cols.Length > 2 && cols[2].Length > 0) ? 2 : 1;
			string s = cols[ix];
			// Turns the two-character sequence backslash-n into a real line break.
			return split ? s.Replace("\\n", "\n") : s;
		}

		/// <summary>
		/// カンマ区切りのテキストをリストで取得
		/// </summary>
		public static List<string> GetList(string file, string name, bool split)
		{
			return new List<string>(Get(file, name, split).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
		}
	}
}
