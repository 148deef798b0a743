/*
 * Checks raw drop-table CSV rows before decoding and passes decoded DropDataSet objects through
 * afterwards. The pre-processor changes no cell values. For rows whose first cell is empty or
 * lacks "#", it adds a header line and flags an empty id. It then either logs the messages and
 * returns the original text, or rejoins the split cells.
 */
namespace DataSet {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	[CsvPreDecoderEvent("LDDropDataSet")]
	public class DropDataSetPreProcess : CsvPrePostProcessBass
	{
		/// <summary>
		/// Zero-based cell positions after splitting on commas; each of the five drops takes four
		/// consecutive cells starting at 7.
		/// </summary>
		private const int CONST_INDEX = 1;
		private const int CONST_ID = 2;
		private const int CONST_EXP = 3;
		private const int CONST_GOLD = 4;
		private const int CONST_RESOURCE_0 = 5;
		private const int CONST_RESOURCE_1 = 6;
		private const int CONST_DROPS_0_ID = 7;
		private const int CONST_DROPS_0_NAME = 8;
		private const int CONST_DROPS_0_RATE = 9;
		private const int CONST_DROPS_0_NUMBER = 10;
		private const int CONST_DROPS_1_ID = 11;
		private const int CONST_DROPS_1_NAME = 12;
		private const int CONST_DROPS_1_RATE = 13;
		private const int CONST_DROPS_1_NUMBER = 14;
		private const int CONST_DROPS_2_ID = 15;
		private const int CONST_DROPS_2_NAME = 16;
		private const int CONST_DROPS_2_RATE = 17;
		private const int CONST_DROPS_2_NUMBER = 18;
		private const int CONST_DROPS_3_ID = 19;
		private const int CONST_DROPS_3_NAME = 20;
		private const int CONST_DROPS_3_RATE = 21;
		private const int CONST_DROPS_3_NUMBER = 22;
		private const int CONST_DROPS_4_ID = 23;
		private const int CONST_DROPS_4_NAME = 24;
		private const int CONST_DROPS_4_RATE = 25;
		private const int CONST_DROPS_4_NUMBER = 26;

		string errStr = "<color=red>エラー　_index = {0}    _id = {1}</color>";

		public DropDataSetPreProcess() : base ()
		{
		}
		
		public override object OnProcess (object obj)
		{
			string str = obj as string;
			
			List<string> datlist = new List<string>();
			List<string> errlist = new List<string>();
			
			string retObj = str;
			
			if (!string.IsNullOrEmpty(str)) {
				datlist.AddRange (str.Split (','));
				
				// #があったら行の関係であつかわない
				if (string.IsNullOrEmpty(datlist [0]) || datlist[0].IndexOf("#") == -1) {
					// Reading cells 1 and 2 here needs at least three cells in the row, or the
					// list indexer throws.
					errlist.Add(string.Format (errStr, datlist[CONST_INDEX], datlist[CONST_ID]));
					
					if (string.IsNullOrEmpty(datlist[CONST_ID])) {
						errlist.Add("　　　　<color=yellow>_idが空白です</color>");
					}
				}
				
				// The header alone makes one entry, so only the added empty-id message pushes the
				// count above 1. Rows marked with "#" add nothing and are always rejoined.
				if (errlist.Count > 1) {
					foreach (string err in errlist) {
						Debug.Log (err);
					}
				} else {
					retObj = string.Join (",", datlist.ToArray());
				}
			}
			
			return retObj;
		}
		
	}
	
	[CsvPostDecoderEvent("LDDropDataSet")]
	public class DropDataSetPostProcess : CsvPrePostProcessBass
	{
		public DropDataSetPostProcess() : base ()
		{
		}
		
		public override object OnProcess (object obj)
		{
			// obj must be a DropDataSet, since a failed cast leaves dat null before dat.index is
			// read. The object is returned unchanged.
			DropDataSet dat = obj as DropDataSet;
			
			if (dat.index > -1) {
			}
			
			return dat;
		}
	}
}
