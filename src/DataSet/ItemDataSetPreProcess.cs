/*
 * Screens each raw LDItemDataSet CSV line before it is decoded. The line is split on commas. If
 * column 0 is empty or has no "#", one error message is built from the index, id and name columns,
 * and a second is added when the id column is empty. The messages are logged only when more than
 * one has been collected. Otherwise the split fields are joined back with commas and returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DataSet
{
	//ＩＤなんかをチェックする用
	[CsvPreDecoderEvent("LDItemDataSet")]
	public class ItemDataSetPreProcess : CsvPrePostProcessBass
	{
		private string errStr = "<color=red>エラー　_index = {0}    _id = {1}    _name = {2}</color>";

		/// <summary>
		/// Column positions within a split line. Column 0 is the marker column tested for "#", so
		/// fields start at 1.
		/// </summary>
		private const int CONST_INDEX = 1;
		private const int CONST_ID = 2;
		private const int CONST_NAME = 3;
		private const int CONST_FLAGS = 4;
		private const int CONST_RARE = 5;
		private const int CONST_GRADE = 6;
		private const int CONST_CATEGORY = 7;
		private const int CONST_TYPE = 8;
		private const int CONST_PERMISSION = 9;
		private const int CONST_ATTRIBUTE = 10;
		private const int CONST_PRICE = 11;
		private const int CONST_SALE = 12;
		private const int CONST_LIMIT = 13;
		private const int CONST_COMMENT = 14;
		private const int CONST_OPEN = 15;
		private const int CONST_OPENITEM = 16;
		private const int CONST_RECIPE = 17;
		private const int CONST_IMAGE = 18;

		public ItemDataSetPreProcess()
		{

		}
		public override System.Object OnProcess(System.Object obj)
		{
			string decstr = obj as string;
			List<string> lststr = new List<string>();
			List<string> errlst = new List<string>();

			string retstr = decstr;
			if (!String.IsNullOrEmpty(decstr))
			{
				lststr.AddRange(decstr.Split(','));
				// The error branch reads columns 1 to 3, so any line that reaches it needs at
				// least four fields.
				if (String.IsNullOrEmpty(lststr[0]) || lststr[0].IndexOf("#") == -1)
				{
					errlst.Add(String.Format(errStr, lststr[CONST_INDEX], lststr[CONST_ID], lststr[CONST_NAME]));
					if (String.IsNullOrEmpty(lststr[CONST_ID]))
					{
						errlst.Add("　　　　<color=yellow>_idが空白です</color>");
					}
				}

				// Both messages are present only when the marker test fails and the id is also
				// empty. With one message, the line is passed on as usual.
				if (errlst.Count > 1)
				{
					foreach (string er in errlst)
					{
						Debug.Log(er);
					}
				}
				else
				{
					// Joining the unmodified split fields with the same separator gives back the
					// original text.
					retstr = String.Join(",", lststr.ToArray());
				}
			}

			return retstr;
		}
	}
}
