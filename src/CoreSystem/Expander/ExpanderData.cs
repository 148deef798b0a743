/*
 * Attaches one arbitrary object and a list index to a GameObject; Get<T> returns the stored object
 * only when it is a T, so a type mismatch or an empty slot gives default(T) instead of an
 * exception.
 */
using UnityEngine;

namespace CoreSystem.Expander
{
	/// <summary>
	/// ボタンやリストの行に持たせるデータ (ButtonEventData.expanderData で受け取る)
	/// </summary>
	[DisallowMultipleComponent]
	public class ExpanderData : MonoBehaviour
	{
		/// <summary>
		/// リスト上の番号
		/// </summary>
		public int index = -1;

		private object _data;

		public object Data
		{
			get { return _data; }
		}

		public bool IsNull
		{
			get { return _data == null; }
		}

		public void Set(object o)
		{
			_data = o;
		}

		public void Clear()
		{
			_data = null;
		}

		/// <summary>
		/// 指定の型で取得する、型が違えば default
		/// </summary>
		public T Get<T>()
		{
			return _data is T ? (T)_data : default(T);
		}
	}
}
