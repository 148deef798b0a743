using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// CoreMonoBehaviour の表示状態と部品の取得
	/// </summary>
	public partial class CoreMonoBehaviour
	{
		/// <summary>
		/// 表示中かどうか (各 Control が開閉で切り替える)
		/// </summary>
		[System.NonSerialized]
		public bool IsShow;

		/// <summary>
		/// 部品の参照を付け直す (継承先で CheckComponents を使う)
		/// </summary>
		public virtual void ResetComponent()
		{
		}

		/// <summary>
		/// 値が変わった時に部品の参照を確かめる
		/// </summary>
		public virtual void OnValidateComponent()
		{
		}

		/// <summary>
		/// 参照が無ければパスから取得する ("this" は自身)
		/// </summary>
		protected T CheckComponents<T>(T current, string path) where T : class
		{
			if (current != null && !(current is Object o && o == null))
			{
				return current;
			}
			Transform t = path == "this" ? transform : transform.Find(path);
			if (t == null)
			{
				return current;
			}
			if (typeof(T) == typeof(GameObject))
			{
				return t.gameObject as T;
			}
			return t.GetComponent<T>();
		}

		/// <summary>
		/// 数値を桁ごとに分ける ([0] が一の位)
		/// </summary>
		public static int[] GetNumberParse(int value, int count)
		{
			int[] p = new int[count];
			for (int i = 0; i < count; i++)
			{
				p[i] = value % 10;
				value /= 10;
			}
			return p;
		}

		/// <summary>
		/// 桁ごとの数値を一つにする ([0] が一の位)
		/// </summary>
		public static int SetNumberParse(int[] p)
		{
			int value = 0;
			for (int i = p.Length - 1; i >= 0; i--)
			{
				value = value * 10 + p[i];
			}
			return value;
		}
	}
}
