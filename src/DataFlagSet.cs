/*
 * Stores flags as strings of the form "TypeName!value" in a serialized dictionary. They are
 * converted back to bool, int, float, double or string when read. The default constructor makes
 * the new set the static Instance; the copy constructor does not.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// フラグ管理システム
/// </summary>
[DataContract]
public class DataFlagSet
{
	[DataMember]
	public Dictionary<string, string> data;
	[IgnoreDataMember]
	private char token = '!';

	[IgnoreDataMember]
	public static DataFlagSet Instance;

	public DataFlagSet()
	{
		Instance = this;
		data = new Dictionary<string, string>();

	}
	public DataFlagSet( DataFlagSet d )
	{
		data = new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> temp in d.data)
		{
			data.Add( temp.Key, temp.Value);
		}
	}

	private void SetValues(string name, object value)
	{
		// Example: true is stored as "System.Boolean!True". A null value throws
		// NullReferenceException.
		data[name] = string.Format("{0}{1}{2}", value.GetType().ToString(), token, value.ToString() );
	}

	[IgnoreDataMember]
	public object this[string name]
	{
		get
		{
			return ToObjectValues(data[name]);
		}
		set
		{
			SetValues(name, value);
		}
	}

	/// <summary>
	/// キーのコレクションの取得
	/// </summary>
	[IgnoreDataMember]
	public Dictionary<string, string>.KeyCollection Keys
	{
		get { return data.Keys; }
	}

	//オブジェクト型にして返す
	private object ToObjectValues(string str)
	{
		var l = str.Split(token);
		switch (l[0])
		{
			case "System.Boolean":
				return bool.Parse(l[1]);
			case "System.Int32":
				return int.Parse(l[1]);
			case "System.Single":
				return float.Parse(l[1]);
			case "System.Double":
				return double.Parse(l[1]);
		}
		// Any other type name comes back as the raw value text.
		return l[1];
	}

	private Type GetTypeValues(string name)
	{
		if (data.ContainsKey(name))
		{
			var l = data[name].Split(token);
			switch (l[0])
			{
				case "System.Boolean":
					return typeof(bool);
				case "System.Int32":
					return typeof(int);
				case "System.Single":
					return typeof(float);
				case "System.Double":
					return typeof(double);
			}
			return typeof(string);
		}

		return null;
	}

	public void AddFlag(DataFlagSet d)
	{
		if (d != null)
		{
			foreach (KeyValuePair<string, string> temp in d.data)
			{
				// Dictionary.Add throws ArgumentException on a key already present here.
				data.Add(temp.Key, temp.Value);
			}
		}
	}

	public T GetValue<T>(string name, T value)
	{
		// The unboxing cast fails if the stored type differs from T. For example, an int flag read
		// with T float throws InvalidCastException.
		return data.ContainsKey(name) ? (T)ToObjectValues(data[name]) : value;
	}
	public bool ContainsKey(string str)
	{
		return data.ContainsKey(str);
	}
	/// <summary>
	/// Overwrites only existing keys. CreateFlg does the opposite and writes only absent ones.
	/// </summary>
	public void ContainsKeyValue(string name,object value)
	{
		if (data.ContainsKey(name))
		{
			SetValues(name, value);
		}

	}
	public void CreateFlg(string name, object value)
	{
		if (!data.ContainsKey(name))
		{
			SetValues(name, value);
		}
		
	}

	/// <summary>
	/// Dictionaryへの変換
	/// </summary>
	public Dictionary<string, object> ToDictionary()
	{
		Dictionary<string, object> o = new Dictionary<string, object>();
		foreach (KeyValuePair<string, string> temp in data)
		{
			o.Add(temp.Key, ToObjectValues(temp.Value));
		}
		return o;
	}

	public void ToObjectCopy(Dictionary<string, object> obj)
	{
		foreach (KeyValuePair<string, string> temp in data)
		{
			// Entries overwrite keys already in obj.
			obj[temp.Key] = ToObjectValues(temp.Value);
		}
	}



}
