/*
 * Reads and writes single option values by string name through reflection. FindParam resolves a
 * name to an owning object, a field and an optional array index, searching only the named group
 * for "group.field" names and otherwise the top-level option set and then each group; SetParam and
 * TryGetParam then move the value as a float, converting to and from bool and int.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// オプション項目を名前で読み書きする (オプション画面の部品名 = 項目名)
	/// 名前は "textSpeeds" / "advOption.textSpeeds"、配列の要素は "Dialogs_3"
	/// </summary>
	public static partial class OptionSaveSet
	{
		/// <summary>
		/// 全項目を初期値に戻す (IOptionDataSetBase.ResetValue)
		/// </summary>
		public static void ResetValue()
		{
			foreach (FieldInfo f in typeof(OptionDataSet).GetFields())
			{
				// Only fields whose current value implements IOptionDataSetBase are reset; plain
				// fields on the top-level set keep their values.
				IOptionDataSetBase o = f.GetValue(Save) as IOptionDataSetBase;
				if (o != null)
				{
					o.ResetValue();
				}
			}
		}

		/// <summary>
		/// 項目の値を設定する (bool は 0 以外で true、int は四捨五入)
		/// </summary>
		/// <returns>false: 該当する項目が無い</returns>
		public static bool SetParam(string name, float value)
		{
			object owner;
			FieldInfo field;
			int index;
			if (!FindParam(name, out owner, out field, out index))
			{
				return false;
			}
			if (index >= 0)
			{
				Array a = (Array)field.GetValue(owner);
				a.SetValue(ToValue(field.FieldType.GetElementType(), value), index);
			}
			else
			{
				field.SetValue(owner, ToValue(field.FieldType, value));
			}
			return true;
		}

		/// <summary>
		/// 項目の値を取得する (bool は 1/0)
		/// </summary>
		/// <returns>false: 該当する項目が無い</returns>
		public static bool TryGetParam(string name, out float value)
		{
			value = 0f;
			object owner;
			FieldInfo field;
			int index;
			if (!FindParam(name, out owner, out field, out index))
			{
				return false;
			}
			object v = field.GetValue(owner);
			if (index >= 0)
			{
				v = ((Array)v).GetValue(index);
			}
			// Non-bool values go through Convert.ToSingle, so an int 3 reads back as 3f.
			value = (v is bool) ? ((bool)v ? 1f : 0f) : Convert.ToSingle(v);
			return true;
		}

		static object ToValue(Type t, float value)
		{
			if (t == typeof(bool))
			{
				return value != 0f;
			}
			if (t == typeof(int))
			{
				// Mathf.RoundToInt rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
				return Mathf.RoundToInt(value);
			}
			return value;
		}

		static bool IsParamType(Type t)
		{
			return t == typeof(bool) || t == typeof(int) || t == typeof(float);
		}

		static bool FindParam(string name, out object owner, out FieldInfo field, out int index)
		{
			owner = null;
			field = null;
			index = -1;
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}

			// 探す対象: "set.name" ならその組、無ければ全体と各組
			var owners = new List<object>();
			int dot = name.IndexOf('.');
			// dot > 0 needs a group name before the dot; a name starting with a dot is searched
			// whole and so matches no field.
			if (dot > 0)
			{
				FieldInfo f = typeof(OptionDataSet).GetField(name.Substring(0, dot));
				if (f == null)
				{
					return false;
				}
				owners.Add(f.GetValue(Save));
				name = name.Substring(dot + 1);
			}
			else
			{
				// The top-level set is searched first, so a field there hides a same-named field
				// in any group.
				owners.Add(Save);
				foreach (FieldInfo f in typeof(OptionDataSet).GetFields())
				{
					if (typeof(IOptionDataSetBase).IsAssignableFrom(f.FieldType))
					{
						owners.Add(f.GetValue(Save));
					}
				}
			}

			// 配列の要素 "name_n"
			string arrayName = null;
			int arrayIndex = -1;
			int us = name.LastIndexOf('_');
			// The last underscore splits off an index, e.g. "Dialogs_3" gives array "Dialogs" and
			// index 3; the full name is still tried as a plain field first.
			if (us > 0 && int.TryParse(name.Substring(us + 1), out arrayIndex))
			{
				arrayName = name.Substring(0, us);
			}

			foreach (object o in owners)
			{
				if (o == null)
				{
					continue;
				}
				FieldInfo f = o.GetType().GetField(name);
				if (f != null && IsParamType(f.FieldType))
				{
					owner = o;
					field = f;
					return true;
				}
				f = arrayName == null ? null : o.GetType().GetField(arrayName);
				if (f != null && f.FieldType.IsArray && IsParamType(f.FieldType.GetElementType()))
				{
					Array a = (Array)f.GetValue(o);
					// A null array or an out-of-range index counts as not found instead of
					// throwing.
					if (a != null && arrayIndex >= 0 && arrayIndex < a.Length)
					{
						owner = o;
						field = f;
						index = arrayIndex;
						return true;
					}
				}
			}
			return false;
		}
	}
}
