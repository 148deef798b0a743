using System.Collections.Generic;
using UnityEngine;

namespace CoreSystem.Expander
{
	/// <summary>
	/// ListExpander の受け手、行の表示とナビゲーションを任せる
	/// </summary>
	public interface IListExpander
	{
		/// <summary>
		/// 行 g にデータ番号 n を表示する (n が -1 なら空行)
		/// </summary>
		void OnSetDrawData(GameObject g, int n, bool b);

		/// <summary>
		/// 行のナビゲーションを張る
		/// </summary>
		void OnSetNavigation(List<GameObject> buff);
	}
}
