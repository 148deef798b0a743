using System.Collections;
using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// CoreSystem の MonoBehaviour 基底クラス (部品の取得は GameObjectHelper)
	/// </summary>
	public partial class CoreMonoBehaviour : GameObjectHelper
	{
		/// <summary>
		/// 実行中のコルーチン数 (WaitForCoroutine が待つ)
		/// </summary>
		public static int stakCounter = 0;

		/// <summary>
		/// 文字列を区切り文字で分割して前後の空白を取る
		/// </summary>
		public static string[] GetParse(string s, char c)
		{
			if (string.IsNullOrEmpty(s))
			{
				return new string[0];
			}
			string[] paras = s.Split(c);
			for (int i = 0; i < paras.Length; i++)
			{
				paras[i] = paras[i].Trim();
			}
			return paras;
		}

		/// <summary>
		/// GameObject にクリックを送る (CoreModalControl.ExecuteEventClick)
		/// </summary>
		public static bool ExecuteEventClick(string s)
		{
			return CoreModalControl.ExecuteEventClick(s);
		}

		public static bool ExecuteEventClick(GameObject g)
		{
			return CoreModalControl.ExecuteEventClick(g);
		}

		/// <summary>
		/// 子のパスから Component を取得する
		/// </summary>
		public T GetComponentFind<T>(string n)
		{
			Transform t = transform.Find(n);
			return t == null ? default(T) : t.GetComponent<T>();
		}
	}
}
