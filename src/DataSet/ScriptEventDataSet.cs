/*
 * Defines one script event row (index, ID, type, display side, name, image file, voice file and
 * text), plus CSV hooks that check raw rows and pass decoded rows through. Every property getter
 * normalizes its field and writes it back, so values read out are clamped even when the CSV held
 * something else. Set copies through those getters. The pre-process logs a row only when its index
 * column fails the check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
// csv.c#とメンバー順の整合性が必要
namespace DataSet
{
	/// <summary>
	/// Its class name is the key used by the CSV decoder events below; its row type is
	/// ScriptEventDataSet.
	/// </summary>
	public class LDScriptEventDataSet : LDDataSetBase<LDScriptEventDataSet, ScriptEventDataSet>
	{
		// スクリプトイベントデータセット
	}
	[DataContract]
	public class ScriptEventDataSet : DataSetBase
	{
		[DataMember] private int    _index;    // スクリプトインデックス
		[DataMember] private int    _id;       // スクリプトイベントデータID
		[DataMember] private int    _type;     // タイプ種類
		[DataMember] private int    _side;     // 表示位置
		[DataMember] private string _name;     // 名前
		[DataMember] private string _image;    // イメージファイル
		[DataMember] private string _voice;    // ボイスファイル
		[DataMember] private string _text;     // テキスト

		/// <summary>
		/// A new event starts with NONINDEX index and ID, the minimum type and side, and
		/// DataSetDef.NULL strings.
		/// </summary>
		public ScriptEventDataSet()
		{
			_index = DataSetDef.NONINDEX;
			_id    = DataSetDef.NONINDEX;
			_type  = DataSetDef.MIN_SCRIPTEVENTDATASET_TYPE;
			_side  = DataSetDef.MIN_SCRIPTEVENTDATASET_SIDE;
			_name  = DataSetDef.NULL;
			_image = DataSetDef.NULL;
			_voice = DataSetDef.NULL;
			_text  = DataSetDef.NULL;
		}
		public ScriptEventDataSet( ScriptEventDataSet dat )
		{
			Set(dat);
		}
		[IgnoreDataMember]
		public int index
		{
			set{_index = value;}
			// A value below NONINDEX reads back as NONINDEX and one above MAXINDEX as MAXINDEX;
			// the clamped value is stored.
			get{return _index = Math.Min( DataSetDef.MAXINDEX, Math.Max( DataSetDef.NONINDEX, _index ) );}
		}
		[IgnoreDataMember]
		public int id
		{
			set{_id = value;}
			get{return _id = Math.Min( DataSetDef.MAXINDEX, Math.Max( DataSetDef.NONINDEX, _id ) );}
		}
		[IgnoreDataMember]
		public int type
		{
			set{_type = value;}
			get{return _type = Math.Min( DataSetDef.MAX_SCRIPTEVENTDATASET_TYPE, Math.Max( DataSetDef.MIN_SCRIPTEVENTDATASET_TYPE, _type ) );}
		}
		[IgnoreDataMember]
		public int side
		{
			set{_side = value;}
			get{return _side = Math.Min( DataSetDef.MAX_SCRIPTEVENTDATASET_SIDE, Math.Max( DataSetDef.MIN_SCRIPTEVENTDATASET_SIDE, _side ) );}
		}
		[IgnoreDataMember]
		public string name
		{
			set{_name = value;}
			// A null name is replaced by DataSetDef.NULL and kept.
			get{return _name = _name ?? DataSetDef.NULL;}
		}
		[IgnoreDataMember]
		public string image
		{
			set{_image = value;}
			get{return _image = _image ?? DataSetDef.NULL;}
		}
		[IgnoreDataMember]
		public string voice
		{
			set{_voice = value;}
			get{return _voice = _voice ?? DataSetDef.NULL;}
		}
		[IgnoreDataMember]
		public string text
		{
			set{_text = value;}
			get{return _text = _text ?? DataSetDef.NULL;}
		}

		/// <summary>
		/// Copies through dat's getters, so dat is normalized first and this instance receives
		/// already clamped values.
		/// </summary>
		public void Set( ScriptEventDataSet dat )
		{
			_index    = dat.index;
			_id       = dat.id;
			_type     = dat.type;
			_side     = dat.side;
			_name     = dat.name;
			_image    = dat.image;
			_voice    = dat.voice;
			_text     = dat.text;
		}
	}
	// CSVClass
	[CsvPreDecoderEvent("LDScriptEventDataSet")]
	public class ScriptEventDataSetPreProcess : CsvPrePostProcessBass {
		// DATA PRE
		const int CONST_INDEX =	1;
		const int CONST_ID =	2;
		const int CONST_TYPE =	3;
		const int CONST_SIDE =	4;
		const int CONST_NAME =	5;
		const int CONST_IMAGE =	6;
		const int CONST_VOICE =	7;
		const int CONST_TEXT =	8;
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
				}
				// With the header always first, a count above 1 means the index check failed; the
				// row is then logged and returned unsplit, otherwise rejoined.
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
	[CsvPostDecoderEvent("LDScriptEventDataSet")]
	public class ScriptEventDataSetPostProcess : CsvPrePostProcessBass {

		/// <summary>
		/// Returns the decoded event unchanged.
		/// </summary>
		public override object OnProcess( object obj )
		{
			ScriptEventDataSet target = obj as ScriptEventDataSet;
			if( !String.IsNullOrEmpty( target.name ) ){
			}
			return target;
		}
	}
}
