/*
 * Normalizes and checks one raw CSV row of an enemy party before it is decoded, and logs the
 * decoded record afterwards. The pre-processor splits the row on commas and rewrites the five
 * member mark cells to the plain words true or false. It rejoins the cells only when no error was
 * found; on error it logs its messages and passes the original text on. The post-processor changes
 * nothing and only prints every field of the EnemyPartyDataSet it receives.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

namespace DataSet
{
	public class EnemyPartyDataSetPreProcessProc : CsvPrePostProcessBass
	{
		/// <summary>
		/// Zero-based cell positions after splitting on commas. Cell 0 is the marker column checked
		/// for "#", and each of the five party members takes five consecutive cells starting at 13,
		/// ending with its mark cell.
		/// </summary>
		private const int CONST_INDEX               = 1;
		private const int CONST_ID                  = 2;
		private const int CONST_NAME                = 3;
		private const int CONST_UNIQUE              = 4;
		private const int CONST_MUSIC               = 5;
		private const int CONST_STAGE               = 6;
		private const int CONST_FIELD               = 7;
		private const int CONST_GAUGE               = 8;
		private const int CONST_LIMIT               = 9;
		private const int CONST_CONDITIONS          = 10;
		private const int CONST_ATTRIBUTE           = 11;
		private const int CONST_SCRIPT              = 12;
		private const int CONST_MEMBER_0_ID         = 13;
		private const int CONST_MEMBER_0_LEVEL      = 14;
		private const int CONST_MEMBER_0_WEAPON     = 15;
		private const int CONST_MEMBER_0_AI         = 16;
		private const int CONST_MEMBER_0_MARK       = 17;
		private const int CONST_MEMBER_1_ID         = 18;
		private const int CONST_MEMBER_1_LEVEL      = 19;
		private const int CONST_MEMBER_1_WEAPON     = 20;
		private const int CONST_MEMBER_1_AI         = 21;
		private const int CONST_MEMBER_1_MARK       = 22;
		private const int CONST_MEMBER_2_ID         = 23;
		private const int CONST_MEMBER_2_LEVEL      = 24;
		private const int CONST_MEMBER_2_WEAPON     = 25;
		private const int CONST_MEMBER_2_AI         = 26;
		private const int CONST_MEMBER_2_MARK       = 27;
		private const int CONST_MEMBER_3_ID         = 28;
		private const int CONST_MEMBER_3_LEVEL      = 29;
		private const int CONST_MEMBER_3_WEAPON     = 30;
		private const int CONST_MEMBER_3_AI         = 31;
		private const int CONST_MEMBER_3_MARK       = 32;
		private const int CONST_MEMBER_4_ID         = 33;
		private const int CONST_MEMBER_4_LEVEL      = 34;
		private const int CONST_MEMBER_4_WEAPON     = 35;
		private const int CONST_MEMBER_4_AI         = 36;
		private const int CONST_MEMBER_4_MARK       = 37;
		
		/// <summary>
		/// Header line for a row's error output, coloured red in the Unity console through
		/// rich-text tags, with the row's index, id and name filled in.
		/// </summary>
		string errStr = "<color=red>エラー　_index = {0}    _id = {1}    _name = {2}</color>";

		public EnemyPartyDataSetPreProcessProc () : base ()
		{
		}
		
		public override object OnProcess (object obj)
		{
			// A non-string obj makes str null, which fails the empty check below, so null is
			// returned.
			string str = obj as string;
			
			List<string> datlist = new List<string>();
			List<string> errlist = new List<string>();
			
			string retObj = str;
			
			if (!string.IsNullOrEmpty(str)) {
				// Rows with fewer than 38 cells make the later reads throw
				// ArgumentOutOfRangeException, because every row reaches the mark cell at 37.
				datlist.AddRange (str.Split (','));
				
				// #があったら行の関係であつかわない
				if (string.IsNullOrEmpty(datlist [0]) || datlist[0].IndexOf("#") == -1) {
					// The header is added for every row whose first cell is empty or lacks "#".
					// For such rows errlist therefore already holds one entry before any real
					// problem is found.
					errlist.Add(string.Format (errStr, datlist[CONST_INDEX], datlist[CONST_ID], datlist[CONST_NAME]));
				}
				
				// An empty mark defaults to true. Otherwise the cell is searched rather than
				// compared whole, with width ignored but case kept. So "ｔｒｕｅ" or "xtrue" become
				// "true", while "TRUE" matches neither word and is reported. "true" is tested
				// first, so a cell holding both words becomes "true". The four blocks below repeat
				// this for members 1 to 4.
				if (string.IsNullOrEmpty(datlist[CONST_MEMBER_0_MARK])) {
					datlist[CONST_MEMBER_0_MARK] = "true";
				} else {
					CompareInfo temp_CompareInfo = CultureInfo.CurrentCulture.CompareInfo;
					if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_0_MARK], "true", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_0_MARK] = "true";
					} else if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_0_MARK], "false", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_0_MARK] = "false";
					} else {
						errlist.Add("　　　　<color=yellow>_member[0]にtrue／false以外の文字が入っている</color>");
					}
				}
				
				if (string.IsNullOrEmpty(datlist[CONST_MEMBER_1_MARK])) {
					datlist[CONST_MEMBER_1_MARK] = "true";
				} else {
					CompareInfo temp_CompareInfo = CultureInfo.CurrentCulture.CompareInfo;
					if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_1_MARK], "true", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_1_MARK] = "true";
					} else if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_1_MARK], "false", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_1_MARK] = "false";
					} else {
						errlist.Add("　　　　<color=yellow>_member[1]にtrue／false以外の文字が入っている</color>");
					}
				}
				
				if (string.IsNullOrEmpty(datlist[CONST_MEMBER_2_MARK])) {
					datlist[CONST_MEMBER_2_MARK] = "true";
				} else {
					CompareInfo temp_CompareInfo = CultureInfo.CurrentCulture.CompareInfo;
					if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_2_MARK], "true", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_2_MARK] = "true";
					} else if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_2_MARK], "false", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_2_MARK] = "false";
					} else {
						errlist.Add("　　　　<color=yellow>_member[2]にtrue／false以外の文字が入っている</color>");
					}
				}
				
				if (string.IsNullOrEmpty(datlist[CONST_MEMBER_3_MARK])) {
					datlist[CONST_MEMBER_3_MARK] = "true";
				} else {
					CompareInfo temp_CompareInfo = CultureInfo.CurrentCulture.CompareInfo;
					if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_3_MARK], "true", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_3_MARK] = "true";
					} else if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_3_MARK], "false", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_3_MARK] = "false";
					} else {
						errlist.Add("　　　　<color=yellow>_member[3]にtrue／false以外の文字が入っている</color>");
					}
				}
				
				if (string.IsNullOrEmpty(datlist[CONST_MEMBER_4_MARK])) {
					datlist[CONST_MEMBER_4_MARK] = "true";
				} else {
					CompareInfo temp_CompareInfo = CultureInfo.CurrentCulture.CompareInfo;
					if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_4_MARK], "true", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_4_MARK] = "true";
					} else if (temp_CompareInfo.IndexOf (datlist[CONST_MEMBER_4_MARK], "false", CompareOptions.IgnoreWidth) > -1) {
						datlist[CONST_MEMBER_4_MARK] = "false";
					} else {
						errlist.Add("　　　　<color=yellow>_member[4]にtrue／false以外の文字が入っている</color>");
					}
				}
				
				// More than one entry means at least one mark error beyond the header; the
				// messages are then logged and retObj stays the unmodified input row. A row whose
				// first cell holds "#" gets no header, so a single mark error leaves the count at
				// 1 and that row is still rejoined with the cell untouched.
				if (errlist.Count > 1) {
					foreach (string err in errlist) {
						Debug.Log (err);
					}
				} else {
					// Split and Join on the same comma keep the cell count, so the returned row
					// differs from the input only in the normalized mark cells.
					retObj = string.Join (",", datlist.ToArray());
				}
			}
			
			return retObj;
		}
		
	}
	
	public class EnemyPartyDataSetPostProcessProc : CsvPrePostProcessBass
	{
		public EnemyPartyDataSetPostProcessProc () : base ()
		{
		}
		
		/// <summary>
		/// obj must be an EnemyPartyDataSet, since a failed cast leaves dat null and reading
		/// dat.name then throws. Details are printed only when name is non-empty, and the object is
		/// returned unchanged.
		/// </summary>
		public override object OnProcess (object obj)
		{
			EnemyPartyDataSet dat = obj as EnemyPartyDataSet;
			
			Debug.Log ("EnemyPartyDataSetPostProcessProc");
			
			if (!string.IsNullOrEmpty (dat.name)) {
				Debug.Log ("  index = " + dat.index);
				Debug.Log ("  id = " + dat.id);
				Debug.Log ("  name = " + dat.name);
				Debug.Log ("  unique = " + dat.unique);
				Debug.Log ("  music = " + dat.music);
				Debug.Log ("  stage = " + dat.stage);
				Debug.Log ("  field = " + dat.field);
				Debug.Log ("  gauge = " + dat.gauge);
				Debug.Log ("  limit = " + dat.limit);
				Debug.Log ("  conditions = " + dat.conditions);
				Debug.Log ("  attribute = " + dat.attribute);
				Debug.Log ("  script = " + dat.script);
			
				// Walks exactly five slots, so member must hold at least five entries or the
				// indexer throws. A null slot prints a red line instead of its fields.
				for (int i = 0; i < 5; i ++) {
					if (dat.member[i] != null) {
						Debug.Log ("  member[" + i + "]");
						Debug.Log ("    id = " + dat.member[i].id);
						Debug.Log ("    level = " + dat.member[i].level);
						Debug.Log ("    weapon = " + dat.member[i].weapon); 
						Debug.Log ("    ai = " + dat.member[i].ai);
						Debug.Log ("    mark = " + dat.member[i].mark);
					} else {
						Debug.Log ("<color=red>d.member[i] = null</color>");
					}
				}
			}
			
			return dat;
		}
	}
}
