/*
 * Hooks into CSV decoding of LDPassiveDataSet rows. Before decoding, a row is split on commas, and
 * when its first column is empty or has no '#', an error line naming its index, ID and name
 * columns is queued. After decoding, the row object is returned as it came in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DataSet
{
	// CSVClass
	[CsvPreDecoderEvent("LDPassiveDataSet")]
	public class PassiveDataSetPreProcess : CsvPrePostProcessBass{
		// DATA PRE
		const int CONST_INDEX =	1;
		const int CONST_ID =	2;
		const int CONST_NAME =	3;
		const int CONST_TYPE =	4;
		const int CONST_COMMENT =	5;
		string errStr = "<color=red>エラー　_index = {0}    _id = {1}    _name = {2}</color>";
		public override object OnProcess( object obj )
		{
			string strData = obj as String;
			List<string> logList = new List<string>();
			List<string> resultData = new List<string>();
			string result = strData;
			if( !String.IsNullOrEmpty( strData ) ){
				resultData.AddRange(strData.Split(','));
				// check "_id" not comment
				if( String.IsNullOrEmpty( resultData[0] ) || resultData[0].IndexOf("#") == -1 ){
					logList.Add(String.Format( errStr, resultData[CONST_INDEX], resultData[CONST_ID], resultData[CONST_NAME] ));
				}
				// Only one error line can be queued here, so the count stays at most 1 and the
				// rejoined row is always passed on.
				if( logList.Count > 1 ){
					foreach( var log in logList )	Debug.Log( log );
				}else{
					result = String.Join( ",", resultData.ToArray() );
				}
			}
		 return result;
		}
	}
	// CSVClass
	[CsvPostDecoderEvent("LDPassiveDataSet")]
	public class PassiveDataSetPostProcess : CsvPrePostProcessBass{
		public override object OnProcess( object obj )
		{
			PassiveDataSet target = obj as PassiveDataSet;
			if( !String.IsNullOrEmpty( target.name ) ){
			}
		return target;
		}
	}
}
