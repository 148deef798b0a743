/*
 * Reads and writes a semicolon-separated option format whose entries look like "name;",
 * "name=value;" or "name=value:par;". OptionEncode produces these entries, and OptionParse or
 * OptionParse2 split them back into lists of strings. The Split helpers only break text on a
 * separator. The versions ending in 2 first strip all spaces and line breaks. SetGroupOption
 * writes a parsed value into one of six header group slots.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DataSet
{
	public static class MapDataUtility
	{
		/// <summary>
		/// Removes every space and line break, including those inside names and values, not only
		/// those at the edges.
		/// </summary>
		public static string OptionParseNormalize(string txt)
		{
			return txt.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\r", string.Empty);
		}

		public static List<string> OptionParseSplit(string txt, char sp = ';')
		{
			var rdata = new List<string>();
			if (!string.IsNullOrEmpty(txt))
			{
				// Trailing ';' characters are dropped before the split, even when sp is a
				// different character. So "a;b;" gives ["a","b"], and null or empty text gives an
				// empty list.
				string[] p = txt.Trim().TrimEnd(';').Split(sp);
				for (var i = 0; i < p.Length; ++i)
				{
					rdata.Add(p[i].Trim());
				}
			}
			return rdata;
		}
		public static List<string> OptionParseSplit2(string txt, char sp = ';')
		{
			var rdata = new List<string>();
			if (!string.IsNullOrEmpty(txt))
			{
				// Nothing is trimmed before the split, so "a;b;" gives ["a","b",""].
				string[] p = OptionParseNormalize(txt).Split(sp);
				for (var i = 0; i < p.Length; ++i)
				{
					rdata.Add(p[i].Trim().TrimEnd(';'));
				}
			}
			return rdata;
		}

		public class ParseData : List<List<string>>
		{

		}

		public static ParseData OptionParse(string txt)
		{
			var rdata = new ParseData();
			if (!string.IsNullOrEmpty(txt))
			{
				// Each entry becomes 1, 2 or 3 strings: "hp=10:5;x" gives [["hp","10","5"],["x"]].
				// Only the first two pieces around '=' and around ':' are kept.
				string[] p = txt.Trim().TrimEnd(';').Split(';');
				for (var i = 0; i < p.Length; ++i)
				{
					var rdlist = new List<string>() {p[i].Trim()};
					if (p[i].IndexOf("=") != -1)
					{
						string[] vp = p[i].Split('=');
						if (vp[1].IndexOf(":") != -1)
						{
							string[] pp = vp[1].Split(':');
							rdlist = new List<string>() { vp[0].Trim(), pp[0].Trim(),  pp[1].Trim()};
						}
						else
						{
							rdlist = new List<string>() {vp[0].Trim(), vp[1].Trim()};
						}
					}
					rdata.Add(rdlist);
				}
			}
			for (var i = 0; i < rdata.Count; ++i)
			{
				if(rdata[i].Count == 1)
					Debug.LogFormat("ParseData = {0}", rdata[i][0]);
				else if (rdata[i].Count == 2)
					Debug.LogFormat("ParseData = {0}:{1}", rdata[i][0], rdata[i][1]);
				else if (rdata[i].Count == 3)
					Debug.LogFormat("ParseData = {0}:{1}:{2}", rdata[i][0], rdata[i][1], rdata[i][2]);
			}
			return rdata;
		}

		public static ParseData OptionParse2(string txt)
		{
			var rdata = new ParseData();
			if (!string.IsNullOrEmpty(txt))
			{
				// All ':' parts are kept, so "a=1:2:3" gives ["a","1","2","3"]. A trailing ';'
				// leaves a final entry holding one empty string.
				string[] p = OptionParseNormalize(txt).Split(';');
				for (var i = 0; i < p.Length; ++i)
				{
					p[i] = p[i].Trim().TrimEnd(';');
					var rdlist = new List<string>() { p[i].Trim() };
					if (p[i].IndexOf("=") != -1)
					{
						rdlist.Clear();
						string[] vp = p[i].Split('=');
						rdlist.Add(vp[0].Trim());
						string[] sp = vp[1].Split(':');
						for (var j = 0; j < sp.Length; ++j)
						{
							rdlist.Add(sp[j].Trim());
						}
					}
					rdata.Add(rdlist);
				}
			}
			for (var i = 0; i < rdata.Count; ++i)
			{
				string ss = "ParseData = ";
				for (var j = 0; j < rdata[i].Count; ++j)
				{
					ss += rdata[i][j] + ":";
				}
				Debug.Log(ss.TrimEnd(':'));
			}
			return rdata;
		}



		/// <summary>
		/// A null or empty name encodes to an empty string. Otherwise each form ends in ';', so
		/// "hp","10","5" becomes "hp=10:5;", which OptionParse reads back as ["hp","10","5"].
		/// </summary>
		public static string OptionEncode(string name)
		{
			return string.IsNullOrEmpty(name) ? string.Empty : string.Format("{0};", name);
		}

		public static string OptionEncode(string name, string value)
		{
			return string.IsNullOrEmpty(name) ? string.Empty : string.Format("{0}={1};", name, value);
		}

		public static string OptionEncode(string name, string value, string par)
		{
			return string.IsNullOrEmpty(name) ? string.Empty : string.Format("{0}={1}:{2};", name, value, par);
		}

		public static void SetGroupOption(MapHeadData hd, string name, string value)
		{
			// The name must be exactly one of "A" to "F", which maps to group slots 0 to 5. Other
			// names are ignored. The value goes through int.Parse, and GetGroupEnable treats a
			// slot holding 1 as active.
			var al = new List<string>() { "A","B", "C", "D", "E", "F" };
			int i = al.FindIndex(a => a == name);

			if (i != -1)
			{
				hd.groups[i] = int.Parse(value);
				Debug.LogFormat("SetGroupOption({0})= {1}:{2}", hd.groups[i], name, value);
			}
		}
	}
}
