/*
 * Cleans and logs one skill data set, with both classes tagged with the same key: the pre-process
 * class receives a CSV row as text, and the post-process class receives the decoded
 * ActiveSkillDataSet object. The pre step splits the row on commas, fills empty effect columns
 * with default values, writes debug logs, and joins the columns back into the string it returns.
 * The post step changes nothing and only logs the five effects of an object whose name is set.
 * Neither class keeps state between calls beyond the constant column map and the message format.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
    ///<summary>
    ///ActiveSkillData
    ///</summary>
    [CsvPreDecoderEvent("LDActiveSkillDataSet")]
    public class ActiveSkillDataSetPreProcess : CsvPrePostProcessBass
    {
        /// <summary>
        /// Column positions are zero-based indexes into the comma-split row. Column 0 is only
        /// checked for a '#' and is not mapped here. CATEGORY sits at 5 and CHARACTER at 4, so the
        /// order of declarations does not follow column order.
        /// </summary>
        private const int CONST_INDEX               = 1;
        private const int CONST_ID                  = 2;
        private const int CONST_NAME                = 3;
        private const int CONST_CATEGORY            = 5;
        private const int CONST_CHARACTER           = 4;   
        private const int CONST_TYPE                = 6;   
        private const int CONST_LIMIT               = 7;   
        private const int CONST_CLASSIFICATION      = 8;   
        private const int CONST_SPEED               = 9;   
        private const int CONST_POWER               = 10;   
        private const int CONST_MAGIC_COST          = 11; 
        private const int CONST_MAGIC_GROWTH        = 12; 
        private const int CONST_RECAST_COST         = 13; 
        private const int CONST_RECAST_GROWTH       = 14; 
        private const int CONST_CHARGE_COST         = 15; 
        private const int CONST_CHARGE_GROWTH       = 16; 
        private const int CONST_TARGET              = 17;  
        private const int CONST_RANGE               = 18;   
        private const int CONST_COUNT               = 19;   
        private const int CONST_DISPLAY             = 20;   
        private const int CONST_ATTRIBUTE           = 21;   
        private const int CONST_VIEW                = 22;
        private const int CONST_COMMENT             = 23;
 
        /// <summary>
        /// Each effect takes seven consecutive columns in this order, and block k starts at 30 +
        /// 7k, so effect 2 starts at 44 and effect 4 at 58. The loop in OnProcess computes every
        /// offset from the effect 0 constants, so the blocks must keep this spacing.
        /// </summary>
        private const int CONST_EFFECT_0_ID         = 30;
        private const int CONST_EFFECT_0_NAME       = 31;
        private const int CONST_EFFECT_0_POWER      = 32;
        private const int CONST_EFFECT_0_ACCURACY      = 33;
        private const int CONST_EFFECT_0_GROWTH_0   = 34;
        private const int CONST_EFFECT_0_GROWTH_1   = 35;
        private const int CONST_EFFECT_0_SCOPE      = 36;
 
        private const int CONST_EFFECT_1_ID         = 37;
        private const int CONST_EFFECT_1_NAME       = 38;
        private const int CONST_EFFECT_1_POWER      = 39;
        private const int CONST_EFFECT_1_ACCURACY      = 40;
        private const int CONST_EFFECT_1_GROWTH_0   = 41;
        private const int CONST_EFFECT_1_GROWTH_1   = 42;
        private const int CONST_EFFECT_1_SCOPE      = 43;
 
        private const int CONST_EFFECT_2_ID         = 44;
        private const int CONST_EFFECT_2_NAME       = 45;
        private const int CONST_EFFECT_2_POWER      = 46;
        private const int CONST_EFFECT_2_ACCURACY      = 47;
        private const int CONST_EFFECT_2_GROWTH_0   = 48;
        private const int CONST_EFFECT_2_GROWTH_1   = 49;
        private const int CONST_EFFECT_2_SCOPE      = 50;
 
        private const int CONST_EFFECT_3_ID         = 51;
        private const int CONST_EFFECT_3_NAME       = 52;
        private const int CONST_EFFECT_3_POWER      = 53;
        private const int CONST_EFFECT_3_ACCURACY      = 54;
        private const int CONST_EFFECT_3_GROWTH_0   = 55;
        private const int CONST_EFFECT_3_GROWTH_1   = 56;
        private const int CONST_EFFECT_3_SCOPE      = 57;
 
        private const int CONST_EFFECT_4_ID         = 58;
        private const int CONST_EFFECT_4_NAME       = 59;
        private const int CONST_EFFECT_4_POWER      = 60;
        private const int CONST_EFFECT_4_ACCURACY      = 61;
        private const int CONST_EFFECT_4_GROWTH_0   = 62;
        private const int CONST_EFFECT_4_GROWTH_1   = 63;
        private const int CONST_EFFECT_4_SCOPE      = 64;

        private const int CONST_ICON                = 65;   
        private const int CONST_CARD                = 66;   
        private const int CONST_OPEN                = 67;
        private const int CONST_OPENVALUE           = 68;

        private const int CONST_POINT               = 63;   

        private const int CONST_PREMISE_0_ID        = 64;
        private const int CONST_PREMISE_0_LV        = 65;

        private const int CONST_PREMISE_1_ID        = 66;
        private const int CONST_PREMISE_1_LV        = 67;

        private const int CONST_PREMISE_2_ID        = 68;
        private const int CONST_PREMISE_2_LV        = 69;

        private const int CONST_EXTENDPREMISE       = 70;  //追加条件
        private const int CONST_VOICE_0             = 71;   //ボイス
        private const int CONST_VOICE_1             = 72;   //ボイス
        private const int CONST_VOICE_2             = 73;   //ボイス
        private const int CONST_DISPLAYTARGET       = 74;   //特殊表示対象
        private const int CONST_DELAY               = 75;   //遅延時間
        private const int CONST_FX_1_0              = 76;   //エフェクト
        private const int CONST_FX_1_1              = 77;   //エフェクト
        private const int CONST_FX_2_0              = 78;   //エフェクト
        private const int CONST_FX_2_1              = 79;   //エフェクト
        private const int CONST_FX_3                = 80;   //エフェクト
        private const int CONST_SKILLCUTIN          = 81;   //スキルカットイン

        /// <summary>
        /// Format for the per-row message, where {0}, {1} and {2} receive the INDEX, ID and NAME
        /// columns. The color tag is Unity rich text, so the message shows in red in the console.
        /// </summary>
        string errStr = "<color=red>エラー　_index = {0}    _id = {1}    _name = {2}</color>";

		//===============================================================
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		//===============================================================
		public ActiveSkillDataSetPreProcess() { } //	public ActiveSkillDataSetPreProcess()

		//===============================================================
		/// <summary>
		/// CSV読み込み後の処理
		/// </summary>
		//===============================================================
        public override object OnProcess( object obj )
        {
            // A non-string argument makes csv null, which skips all work and returns null.
            string csv = obj as string;

            // listColumn holds the row's fields in column order and is edited in place before
            // being joined again. listErrStr collects the messages built from errStr.
            List<string>    listColumn  = new List<string>();
            List<string>    listErrStr  = new List<string>();

            // ret starts as the raw input, so every path that does not reach the join returns the
            // row exactly as it came in.
            string                 ret          = csv;;

            // A null or empty row skips all processing, so it never reaches the index lookups
            // below.
            if( string.IsNullOrEmpty( (string)csv ) == false )
            {
                // Splitting ignores quotes, so a comma inside a field shifts every later column
                // and the index constants no longer line up with the data.
                listColumn.AddRange( csv.Split( new char[]{ ',' } ) );

                // Only rows whose first column is empty or contains no '#' are processed. A row
                // with a '#' anywhere in column 0 skips the defaults and the logs.
                if( ( string.IsNullOrEmpty( listColumn[0] ) == true ) || ( listColumn[0].IndexOf( "#" ) == -1 ) )
                {
                    // One message is added for each processed row, before any value is checked.
                    // Reading columns 1 to 3 here, and up to column 64 in the loop below, throws
                    // ArgumentOutOfRangeException when the row has fewer columns.
                    listErrStr.Add( string.Format( errStr, listColumn[CONST_INDEX] , listColumn[CONST_ID] , listColumn[CONST_NAME] ) );

                    if( string.IsNullOrEmpty( listColumn[CONST_CATEGORY] ) == true )
                    {
                        // An empty category becomes the name of the enum member 物理, written as
                        // text so the column holds a value after the join.
                        listColumn[CONST_CATEGORY] = DataSetDef.ENUM_ACTIVESKILLDATASET_CATEGORY.物理.ToString();
                    }
                    if( string.IsNullOrEmpty( listColumn[CONST_CATEGORY] ) == true )
                    {
                        listColumn[CONST_CATEGORY] = DataSetDef.ENUM_ACTIVESKILLDATASET_CATEGORY.物理.ToString();
                    }
    
                    // ii selects effect block ii. For example, with ii = 3 the id is at 3 * 7 + 30
                    // = 51 and the scope at 3 * 7 + 36 = 57, matching CONST_EFFECT_3_ID and
                    // CONST_EFFECT_3_SCOPE.
                    for( int ii = 0 ; ii < 5 ; ii++ ){
                        if( string.IsNullOrEmpty( listColumn[( ( ii * 7 ) + CONST_EFFECT_0_ID )] )  == true )
                        {
                            // Values are only replaced and never removed, so the list keeps its
                            // length and the join at the end yields as many columns as the split
                            // produced.
                            listColumn[( ( ii * 7 ) + CONST_EFFECT_0_ID )] = string.Empty;
                        }   
                        if( string.IsNullOrEmpty( listColumn[( ( ii * 7 ) + CONST_EFFECT_0_NAME )] )  == true )
                        {
                            listColumn[( ( ii * 7 ) + CONST_EFFECT_0_NAME )] = string.Empty;
                        }   
                        // Power, accuracy and both growth fields default to the text "0", while
                        // id, name and scope are left as empty text.
                        if( string.IsNullOrEmpty( listColumn[( ( ii * 7 ) + CONST_EFFECT_0_POWER )] )  == true )
                        {
                            listColumn[( ( ii * 7 ) + CONST_EFFECT_0_POWER )] = "0";
                        }   
                        if( string.IsNullOrEmpty( listColumn[( ( ii * 7 ) + CONST_EFFECT_0_ACCURACY )] )  == true )
                        {
                            listColumn[( ( ii * 7 ) + CONST_EFFECT_0_ACCURACY )] = "0";
                        }   
                        if( string.IsNullOrEmpty( listColumn[( ( ii * 7 ) + CONST_EFFECT_0_GROWTH_0 )] ) == true )
                        {
                            listColumn[( ( ii * 7 ) + CONST_EFFECT_0_GROWTH_0 )] = "0";
                        }
                        if( string.IsNullOrEmpty( listColumn[( ( ii * 7 ) + CONST_EFFECT_0_GROWTH_1 )] ) == true )
                        {
                            listColumn[( ( ii * 7 ) + CONST_EFFECT_0_GROWTH_1 )] = "0";
                        }
                        if( string.IsNullOrEmpty( listColumn[( ( ii * 7 ) + CONST_EFFECT_0_SCOPE )] ) == true )
                        {
                            listColumn[( ( ii * 7 ) + CONST_EFFECT_0_SCOPE )] = string.Empty;
                        }
                    }

                    // debug start
                    UnityEngine.Debug.Log( "ActiveSkillDataSetPreProcess    OnProcess()" );

                    // These logs show each effect after the defaults were applied. They run once
                    // for every processed row, so a large table writes many console lines.
                    UnityEngine.Debug.Log( "********** effect 0 **********" );
                    UnityEngine.Debug.Log( "effect[0].id = " + listColumn[CONST_EFFECT_0_ID] );
                    UnityEngine.Debug.Log( "effect[0].name = " + listColumn[CONST_EFFECT_0_NAME] );
                    UnityEngine.Debug.Log( "effect[0].power = " + listColumn[CONST_EFFECT_0_POWER] );
                    UnityEngine.Debug.Log( "effect[0].accuracy = " + listColumn[CONST_EFFECT_0_ACCURACY] );
                    UnityEngine.Debug.Log( "effect[0].growth[0] = " + listColumn[CONST_EFFECT_0_GROWTH_0] );
                    UnityEngine.Debug.Log( "effect[0].growth[1] = " + listColumn[CONST_EFFECT_0_GROWTH_1] );
                    UnityEngine.Debug.Log( "effect[0].scope = " + listColumn[CONST_EFFECT_0_SCOPE] );

                    UnityEngine.Debug.Log( "********** effect 1 **********" );
                    UnityEngine.Debug.Log( "effect[1].id = " + listColumn[CONST_EFFECT_1_ID] );
                    UnityEngine.Debug.Log( "effect[1].name = " + listColumn[CONST_EFFECT_1_NAME] );
                    UnityEngine.Debug.Log( "effect[1].power = " + listColumn[CONST_EFFECT_1_POWER] );
                    UnityEngine.Debug.Log( "effect[1].accuracy = " + listColumn[CONST_EFFECT_1_ACCURACY] );
                    UnityEngine.Debug.Log( "effect[1].growth[0] = " + listColumn[CONST_EFFECT_1_GROWTH_0] );
                    UnityEngine.Debug.Log( "effect[1].growth[1] = " + listColumn[CONST_EFFECT_1_GROWTH_1] );
                    UnityEngine.Debug.Log( "effect[1].scope = " + listColumn[CONST_EFFECT_1_SCOPE] );

                    UnityEngine.Debug.Log( "********** effect 2 **********" );
                    UnityEngine.Debug.Log( "effect[2].id = " + listColumn[CONST_EFFECT_2_ID] );
                    UnityEngine.Debug.Log( "effect[2].name = " + listColumn[CONST_EFFECT_2_NAME] );
                    UnityEngine.Debug.Log( "effect[2].power = " + listColumn[CONST_EFFECT_2_POWER] );
                    UnityEngine.Debug.Log( "effect[2].accuracy = " + listColumn[CONST_EFFECT_2_ACCURACY] );
                    UnityEngine.Debug.Log( "effect[2].growth[0] = " + listColumn[CONST_EFFECT_2_GROWTH_0] );
                    UnityEngine.Debug.Log( "effect[2].growth[1] = " + listColumn[CONST_EFFECT_2_GROWTH_1] );
                    UnityEngine.Debug.Log( "effect[2].scope = " + listColumn[CONST_EFFECT_2_SCOPE] );

                    UnityEngine.Debug.Log( "********** effect 3 **********" );
                    UnityEngine.Debug.Log( "effect[3].id = " + listColumn[CONST_EFFECT_3_ID] );
                    UnityEngine.Debug.Log( "effect[3].name = " + listColumn[CONST_EFFECT_3_NAME] );
                    UnityEngine.Debug.Log( "effect[3].power = " + listColumn[CONST_EFFECT_3_POWER] );
                    UnityEngine.Debug.Log( "effect[3].accuracy = " + listColumn[CONST_EFFECT_3_ACCURACY] );
                    UnityEngine.Debug.Log( "effect[3].growth[0] = " + listColumn[CONST_EFFECT_3_GROWTH_0] );
                    UnityEngine.Debug.Log( "effect[3].growth[1] = " + listColumn[CONST_EFFECT_3_GROWTH_1] );
                    UnityEngine.Debug.Log( "effect[3].scope = " + listColumn[CONST_EFFECT_3_SCOPE] );

                    UnityEngine.Debug.Log( "********** effect 4 **********" );
                    UnityEngine.Debug.Log( "effect[4].id = " + listColumn[CONST_EFFECT_4_ID] );
                    UnityEngine.Debug.Log( "effect[4].name = " + listColumn[CONST_EFFECT_4_NAME] );
                    UnityEngine.Debug.Log( "effect[4].power = " + listColumn[CONST_EFFECT_4_POWER] );
                    UnityEngine.Debug.Log( "effect[4].accuracy = " + listColumn[CONST_EFFECT_4_ACCURACY] );
                    UnityEngine.Debug.Log( "effect[4].growth[0] = " + listColumn[CONST_EFFECT_4_GROWTH_0] );
                    UnityEngine.Debug.Log( "effect[4].growth[1] = " + listColumn[CONST_EFFECT_4_GROWTH_1] );
                    UnityEngine.Debug.Log( "effect[4].scope = " + listColumn[CONST_EFFECT_4_SCOPE] );
                    // debug end
                }
                // The collected messages are printed only when more than one is held. Otherwise
                // the edited columns are joined with commas and become the result.
                if( listErrStr.Count > 1 ){
                    foreach( string text in listErrStr )
                    {
                        UnityEngine.Debug.Log( text );
                    }
                }
                else
                {
                    ret = string.Join( "," , listColumn.ToArray() );
                }
            }

			// Returns either the joined row or the input as received: the input is returned when
			// it was null or empty, or when the messages were printed instead.
			return ret;

        }//	public override object OnProcess( object obj )

	}//	public class ActiveSkillDataSetPreProcess : CsvPrePostProcessBass


    ///<summary>
    ///ActiveSkillData
    ///</summary>
    [CsvPostDecoderEvent("LDActiveSkillDataSet")]
    public class ActiveSkillDataSetPostProcess : CsvPrePostProcessBass
    {
		//===============================================================
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		//===============================================================
		public ActiveSkillDataSetPostProcess() { } //	public ActiveSkillDataSetPostProcess()

		//===============================================================
		/// <summary>
		/// CSV読み込み後の処理
		/// </summary>
		//===============================================================
        public override object OnProcess( object obj )
        {
            // obj must be an ActiveSkillDataSet, because any other value leaves ret null and the
            // name check below then throws NullReferenceException.
            ActiveSkillDataSet  ret    = obj as ActiveSkillDataSet;

			// Objects with a null or empty name skip the logging but are still returned.
			if( string.IsNullOrEmpty( ret.name ) != true )
			{
                // debug start
                UnityEngine.Debug.Log( "ActiveSkillDataSetPostProcess    OnProcess()" );

                // Assumes effect holds at least five entries and each growth array holds at least
                // two, since indexing past either throws.
                for( int ii = 0 ; ii < 5 ; ii++ )
                {
                    UnityEngine.Debug.Log( "********** effect " + ii + " **********" );
                    UnityEngine.Debug.Log( "effect[" + ii + "].id = " + ret.effect[ii].id );
                    UnityEngine.Debug.Log( "effect[" + ii + "].name = " + ret.effect[ii].name );
                    UnityEngine.Debug.Log( "effect[" + ii + "].power = " + ret.effect[ii].power );
                    UnityEngine.Debug.Log( "effect[" + ii + "].accuracy = " + ret.effect[ii].accuracy );
                    UnityEngine.Debug.Log( "effect[" + ii + "].growth[0] = " + ret.effect[ii].growth[0] );
                    UnityEngine.Debug.Log( "effect[" + ii + "].growth[1] = " + ret.effect[ii].growth[1] );
                    UnityEngine.Debug.Log( "effect[" + ii + "].scope = " + ret.effect[ii].scope );
                }
                // debug end
            }
            // Returns the same object it received, with no field changed.
            return ret;

        }//	public override object OnProcess( object obj )

	}//	public class ActiveSkillDataSetPostProcess : CsvPrePostProcessBass

}//	namespace


//	---------------------------------------------------------------
//	EOF
//	---------------------------------------------------------------
