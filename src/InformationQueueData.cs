using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

/// <summary>
/// 情報カットインキューデータ
/// </summary>
[DataContract]
public class InformationCutinQueueData
{
	/// <summary>
	/// テキスト
	/// </summary>
	[DataMember]
	public string text;

	/// <summary>
	///	ログ
	/// </summary>
	[DataMember]
	public string log;

	/// <summary>
	/// 動作クラス名
	/// </summary>
	[DataMember]
	public string className;

	/// <summary>
	/// インデックス
	/// </summary>
	[DataMember]
	public int index;

	/// <summary>
	/// コールバック用文字列
	/// </summary>
	[DataMember]
	public string callback;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public InformationCutinQueueData()
	{
		// Sets strings to empty instead of null. DataContractSerializer does not run constructors,
		// so a member missing from serialized data comes back null or 0 instead.
		index = 0;
		text = string.Empty;
		log = string.Empty;
		className = string.Empty;
		callback = string.Empty;
	}

	/// <summary>
	/// コンストラクタ(インデックス不要)
	/// </summary>
	/// <param name="t"></param>
	/// <param name="l"></param>
	/// <param name="c"></param>
	public InformationCutinQueueData(string t, string l, string c, string d)
	{
		// The index is fixed at 0.
		Set(0, t, l, c, d);
	}

	/// <summary>
	/// コンストラクタ(ログ不要)
	/// </summary>
	/// <param name="i"></param>
	/// <param name="t"></param>
	/// <param name="c"></param>
	public InformationCutinQueueData(int i, string t, string c, string d)
	{
		// The log is left empty.
		Set(i, t, string.Empty, c, d);
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="t"></param>
	/// <param name="l"></param>
	/// <param name="c"></param>
	public InformationCutinQueueData(int i, string t, string l, string c, string d)
	{
		Set(i, t, l, c, d);
	}

	/// <summary>
	/// データをセット
	/// </summary>
	/// <param name="i"></param>
	/// <param name="t"></param>
	/// <param name="l"></param>
	/// <param name="c"></param>
	public void Set(int i, string t, string l, string c, string d)
	{
		// Overwrites all five fields as given, with no null checks.
		index = i;
		text = t;
		log = l;
		className = c;
		callback = d;
	}
}

/// <summary>
/// 情報カットインキューデータキュー
/// </summary>
[DataContract]
public class InformationCutinQueueDataQueue : List<InformationCutinQueueData>
{
}

/// <summary>
/// 情報カットインコールバック属性
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class InformationCutinCallbackAttribute : Attribute
{
}
