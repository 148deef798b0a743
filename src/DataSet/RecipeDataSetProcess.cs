/*
 * Checks LDRecipeDataSet CSV rows before decoding and passes decoded recipes through unchanged
 * afterwards. A row whose first column is empty or lacks '#' gets a header line and is then
 * checked for an index within MININDEX to MAXINDEX and for non-empty open and name columns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DataSet
{
	// CSVClass
	[CsvPreDecoderEvent("LDRecipeDataSet")]
	public class LDRecipeDataSetPreProcess : CsvPrePostProcessBass{
		// DATA PRE
		const int CONST_INDEX =	1;
		const int CONST_ID =	2;
		const int CONST_NAME =	4;
		const int CONST_OPENLEVEL =	5;
		const int CONST_OPENITEM =	3;
		const int CONST_OPENSCENARIO =	6;
		const int CONST_OPEN =	7;
		const int CONST_REQUIREITEM =	8;
		const int CONST_RESOURCE_0 =	9;
		const int CONST_RESOURCE_1 =	10;
		const int CONST_RESOURCE_2 =	11;
		const int CONST_RESOURCE_3 =	12;
		const int CONST_MATERIAL_0_ID =	13;
		const int CONST_MATERIAL_0_COST =	14;
		const int CONST_MATERIAL_1_ID =	15;
		const int CONST_MATERIAL_1_COST =	16;
		const int CONST_MATERIAL_2_ID =	17;
		const int CONST_MATERIAL_2_COST =	18;
		const int CONST_MATERIAL_3_ID =	19;
		const int CONST_MATERIAL_3_COST =	20;

		string errStr = "<color=red>エラー　_index = {0}    _name = {1}</color>";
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
					logList.Add(String.Format( errStr, resultData[CONST_INDEX], resultData[CONST_NAME] ));
					// INDEX
					if(         String.IsNullOrEmpty( resultData[CONST_INDEX] ) 
						|| int.Parse(resultData[CONST_INDEX]) < DataSetDef.MININDEX 
						|| int.Parse(resultData[CONST_INDEX]) > DataSetDef.MAXINDEX 
					){
						logList.Add( "　　　　<color=yellow>_index = " + resultData[CONST_INDEX] + "　は空白もしくは不正な値です</color>" );
					}
					// OPEN
					if( String.IsNullOrEmpty( resultData[CONST_OPEN] ) ){
						logList.Add( "　　　　<color=yellow>_openが空白です</color>" );
					}
					// NAME
					if( String.IsNullOrEmpty( resultData[CONST_NAME] ) ){
						logList.Add( "　　　　<color=yellow>_nameが空白です</color>" );
					}
				}
				// The header is always the first entry, so a count above 1 means a column check
				// failed; the lines are then printed and the original unsplit row returned,
				// otherwise the rejoined row. For example a valid index with an empty name gives
				// two lines.
				if( logList.Count > 1 ){
					foreach( var log in logList )	Debug.Log( log );
				}else{
					result = String.Join(",",resultData.ToArray());
				}
			}
			return result;
		}
	}
	// CSVClass
	[CsvPostDecoderEvent("LDRecipeDataSet")]
	public class RecipeDataSetPostProcess : CsvPrePostProcessBass{

		public override object OnProcess( object obj )
		{
			RecipeDataSet target = obj as RecipeDataSet;
			if( target.index > -1 ){
			}
		return target;
		}
	}
}
