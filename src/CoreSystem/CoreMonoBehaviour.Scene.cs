using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// CoreMonoBehaviour のシーンから使う共通部品 (CoreSystem オブジェクトの部品、動作中の印)
	/// </summary>
	public partial class CoreMonoBehaviour
	{
		/// <summary>
		/// 演出 (モーション) の実行中
		/// </summary>
		protected bool isMotion;

		/// <summary>
		/// 常駐する "CoreSystem" オブジェクト (とその子) の部品を取得する、無ければ null
		/// </summary>
		public static T GetCoreSystemComponent<T>() where T : Component
		{
			GameObject go = GameObject.Find("CoreSystem");
			return go == null ? null : go.GetComponentInChildren<T>(true);
		}
	}
}
