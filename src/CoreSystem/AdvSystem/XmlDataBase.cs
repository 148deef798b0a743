/*
 * Loads a CSV dataset into three lookup tables: characters, face placement and voice channels. It
 * then uses them to rewrite names, image paths, face transforms and audio channels for view data.
 * The constructor fills all three tables in one pass and seeds `patch` and `txtid` with one entry
 * per character key. Every lookup method first sends its key through `patch`, so calling
 * `SetPatch` redirects one character to another's data everywhere at once. Only `patch` and
 * `txtid` are data members; the three tables are ignored.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;

namespace CoreSystem.AdvSystem {
	/// Base Entries of XML
	[DataContractAttribute]
	public class XmlDataBase {
		/// <summary>
		/// Four patterns chosen by index in Conv4: {0} gets the character's column 0 and {1} the
		/// caller's string, and index 3 has no {1}. Example: column 0 "05", string "a", index 0
		/// gives "char05image@cn05_a:cn05_a".
		/// </summary>
		[IgnoreDataMemberAttribute]
		private string[] charpath = new string[4] {
			"char{0:00}image@cn{0}_{1}:cn{0}_{1}",
			"char{0:00}image@cn{0}_{1}:cn{0}_{1}_f",
			"char{0:00}image@fn{0}_{1}",
			"char{0:00}image",
		};
		[IgnoreDataMemberAttribute]
		public Dictionary<string, object[]> charDB;
		/// <summary>
		/// Image file name without extension to three floats: x position, y position and scale,
		/// read by CharFacePosSetting.
		/// </summary>
		[IgnoreDataMemberAttribute]
		public Dictionary<string, object[]> faceDB;
		/// <summary>
		/// Substring of an audio file name to the channel number that CharVoiceSetting assigns.
		/// </summary>
		[IgnoreDataMemberAttribute]
		public Dictionary<string, object[]> voicechannelDB;

		/// <summary>
		/// Maps a character key to the key whose data is actually used; after construction or
		/// ResetPatch it maps each character key to itself.
		/// </summary>
		[DataMemberAttribute]
		public Dictionary<string, string> patch;
		/// <summary>
		/// Per-character integer, reset to 0 for every character key; this class only stores and
		/// returns it.
		/// </summary>
		[DataMemberAttribute]
		public Dictionary<string, int> txtid;

		/// <summary>
		///	コンストラクタ
		/// </summary>
		public XmlDataBase ()	{

			charDB = new Dictionary<string, object[]>();
			faceDB = new Dictionary<string, object[]>();
			voicechannelDB = new Dictionary<string, object[]>();

			var head = string.Empty;
			// The callback gets one row at a time. A first cell that starts with "@" sets the
			// section for the rows after it, until the next such cell. Rows before any header or
			// under other headers are skipped. Add throws on a repeated key, and Parse throws on a
			// non-numeric cell.
			BinaryLoad.LoadCsv("advdb_dataset", d => {
				if (d[0].IndexOf("@") == 0) {
					head = d[0];
					return;
				}
				if (head == "@char") {
					charDB.Add(d[0], new object[4]{d[1], d[2], d[3], d[4] } );
				} else if (head == "@face") {
					faceDB.Add(d[0], new object[3]{float.Parse(d[1]), float.Parse(d[2]), float.Parse(d[3]) });
				} else if (head == "@voicechannel") {
					voicechannelDB.Add(d[0], new object[1]{int.Parse(d[1])});
				}
			});

			/// Reset Patch Of Script
			patch = new Dictionary<string, string>();
			// Identity entries, so a lookup through patch resolves each character to itself until
			// SetPatch changes it.
			foreach (string k in charDB.Keys) {
				if (!patch.ContainsKey(k)) patch[k] = k;
			}
			/// Reset Text ID Of Script
			txtid = new Dictionary<string, int>();
			foreach (string k in charDB.Keys) {
				if (!txtid.ContainsKey(k)) txtid[k] = 0;
			}
		}

		/// <summary>
		///	リセットキャラクターデータベース・パッチ
		/// </summary>
		public void ResetPatch() { foreach (string k in charDB.Keys) patch[k] = k; }
		public bool IsPatch(string s) { return patch.ContainsKey(s); }
		public void SetPatch(string s, string v) { patch[s] = v; }
		/// <summary>
		/// An unknown key gives an empty string, not null.
		/// </summary>
		public string GetPatch(string s) { return !patch.ContainsKey(s) ? string.Empty : patch[s]; }

		/// <summary>
		///	データベース・テキストID
		/// </summary>
		public void ResetTxtId() { foreach (string k in charDB.Keys) txtid[k] = 0; }
		public bool IsTxtId(string s) { return txtid.ContainsKey(s); }
		public void SetTxtId(string s, int v) { txtid[s] = v; }
		/// <summary>
		/// An unknown key returns 0, the same as a reset value; use IsTxtId to tell them apart.
		/// </summary>
		public int GetTxtId(string s) { return !txtid.ContainsKey(s) ? 0 : txtid[s]; }

		/// <summary>
		///	キャラクター別のデータベースからファイルを予め読んでいれば名前を勝手に設定します
		/// </summary>
		public string NameSetting(string key, string str) {
			var ret = str;
			// The name is filled in only when a key is given and str is empty, so explicit text
			// always wins. Example: key "a" with str "" returns column 1 of the patched "a" row,
			// or "" if there is no such row.
			if (!string.IsNullOrEmpty(key)) {
				if (string.IsNullOrEmpty(str)) {
					key = patch != null ? (patch.ContainsKey(key) ? patch[key] : key) : key;
					if (charDB.ContainsKey(key)) ret = (string)charDB[key][1];
				}
			}
			return ret;
		}

		/// <summary>
		///	キャラクター画像ファイルを置き換えてみます
		/// </summary>
		public string GetCharAssetFile(ViewImageData vm) {	return Conv4(vm.tag, vm.image, 3); }
		/// <summary>
		/// Index 0 gives the body pattern, 1 the face pattern with "_f", and 3 returns only the
		/// character prefix.
		/// </summary>
		public string GetCharFile(ViewImageData vm) {	return Conv4(vm.tag, vm.image, 0); }
		public string GetCharFaceFile(ViewImageData vm) { return Conv4(vm.tag, vm.image, 1); }
		/// <summary>
		///	キャラクター画像を置き換えてみます (char)
		/// </summary>
		public void CharSetting(List<ViewImageData> vm) {	for (int i=0; i<vm.Count; i++) CharFaceSetting(vm[i], false); }
		public void CharFaceSetting(ViewImageData vm, bool fc) {
			// fc picks between the body and face patterns. Both additional images always use
			// pattern 2, so addimage needs at least two entries.
			vm.image=Conv4(vm.tag, vm.image, (fc == true) ? 1 : 0);
			vm.addimage[0]=Conv4(vm.tag, vm.addimage[0], 2);
			vm.addimage[1]=Conv4(vm.tag, vm.addimage[1], 2);
		}
		/// <summary>
		/// 表情位置設定
		/// </summary>
		public void CharFacePosSetting(ViewImageData vm) {
			// Faces are keyed by bare file name, so different folders or extensions share one
			// entry.
			var s = Path.GetFileNameWithoutExtension(vm.image);
			if (faceDB.ContainsKey(s)) {
				var f = faceDB[s];
				vm.transform.position.Set((float)f[0], (float)f[1], 0);
				// The sign of the current z scale is kept as a mirror on x. Example: z = -1 and
				// scale 1.2 give (-1.2, 1.2, 1).
				var sn = vm.transform.scale.z < 0.0f ? -1 : 1;
				vm.transform.scale.Set((float)f[2]* sn, (float)f[2], 1.0f);
			}
		}
		/// <summary>
		/// ボイスチャンネル自動切替
		/// </summary>
		public void CharVoiceSetting(ViewAudioData.ValueData vm) {
			foreach (string k in voicechannelDB.Keys) {
				// The first key found in the file name, in dictionary enumeration order, wins.
				// With no match the channel stays unchanged.
				if (vm.file.Contains(k)) { vm.channel = (int)voicechannelDB[k][0]; break; }
			}
		}
		/// <summary>
		///	文字列過剰変換 (char or text)
		/// </summary>
		public string Conv(string str, string fom) {
			var ret = str;
			// "&" is tested before "!", so a string containing both takes this branch. Only the
			// first two split parts are used. Example: "k&{0}_x" with column 0 "05" gives "05_x".
			if (str.Contains("&")) {
				var x = str.Split('&');
				var key = x[0];
				key = patch != null ? (patch.ContainsKey(key) ? patch[key] : key) : key;
				if (charDB.ContainsKey(key)) ret = string.Format((string)(x[1]), charDB[key][0]);
			} else if (str.Contains("!")) {
				var x = str.Split('!');
				var key = x[0];
				key = patch != null ? (patch.ContainsKey(key) ? patch[key] : key) : key;
				// fom receives the character's column 0 as {0} and the text after "!" as {1}; an
				// unknown key returns str unchanged.
				if (charDB.ContainsKey(key)) ret = string.Format(fom, charDB[key][0], x[1]);
			}
			return ret;
		}
		/// <summary>
		///	文字列過剰変換 (image)
		/// </summary>
		public string Conv2(string str, int sf, bool fc = false) {
			var ret = str;
			if (str.Contains("&")) {
				var x = str.Split('&');
				var key = x[0];
				key = patch != null ? (patch.ContainsKey(key) ? patch[key] : key) : key;
				if (charDB.ContainsKey(key)) ret = string.Format((string)(x[1]), charDB[key][0]);
			} else if (str.Contains("!")) {
				var x = str.Split('!');
				var key = x[0];
				key = patch != null ? (patch.ContainsKey(key) ? patch[key] : key) : key;
				if (charDB.ContainsKey(key)) {
					// sf 0 or 1 selects pattern column 2 or 3, and fc appends "_f" after the
					// placeholders. Example: pattern "fn{0}", "!a" and fc true give "fna_f".
					var mod = fc == false ? string.Empty : "_f";
					var fm = (string)charDB[key][2+sf] + mod;
					ret = string.Format(fm, x[1]);
				}
			}
			return ret;
		}
		/// <summary>
		///	文字列フォーマット変換 (image)
		/// </summary>
		public string Conv3(string key, string str, int sf, bool fc = false) {
			var ret = str;
			// Same as the "!" branch of Conv2 but with key and value passed separately; a null or
			// empty argument returns str as is.
			if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(str)) {
				key = patch != null ? (patch.ContainsKey(key) ? patch[key] : key) : key;
				if (charDB.ContainsKey(key)) {
					var mod = fc == false ? string.Empty : "_f";
					var fm = (string)charDB[key][2+sf] + mod;
					ret = string.Format(fm, str);
				}
			}
			return ret;
		}
		/// <summary>
		///	文字列フォーマット変換 (image)
		/// </summary>
		public string Conv4(string key, string str, int sf) {
			var ret = str;
			if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(str)) {
				key = patch != null ? (patch.ContainsKey(key) ? patch[key] : key) : key;
				if (charDB.ContainsKey(key)) {
					// sf indexes charpath directly, so it must be 0–3.
					ret = string.Format(charpath[sf], (string)charDB[key][0], str);
				}
			}
			return ret;
		}
	}
}
