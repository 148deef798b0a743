/*
 * Runs an item use by id. OnExecUsed writes a log line for the listed ids and then calls ExecItem,
 * which forwards to the shared item data function; success is reported as a non-null result.
 */
using UnityEngine;

namespace FunctionSets {
	/// <summary>
	/// アイテムのフラグ使用用
	/// </summary>
	public class ItemUseFunction : FunctionSetBase {

		/// <summary>
		/// 使用時の処理
		/// 失敗したらfalseを返す
		/// </summary>
		/// <param name="id">Item identifier.</param>
		/// <param name="cnt">Cnt.</param>
		/// <param name="ud">Unit identifier.</param>
		public bool OnExecUsed( string id, int cnt, string ud)
		{
			// The switch only logs. Ids not listed produce no log line and are still executed
			// below.
			switch (id) {
			    case "i6000": Debug.Log("薬草");break;
			    case "i6001": Debug.Log("ポーション");break;
			    case "i6002": Debug.Log("ハイポーション");break;
			    case "i6003": Debug.Log("エリクシール");break;
			    case "i6004": Debug.Log("メディカ"); break;
			    case "i6005": Debug.Log("ハイメディカ"); break;
			    case "i6006": Debug.Log("アストラル・メディカ"); break;
			    case "i6007": Debug.Log("ラムリーゼ"); break;
			    case "i6008": Debug.Log("ラムリーゼティー"); break;
			    case "i6009": Debug.Log("ハイラムリーゼティー"); break;
			    case "i6010": Debug.Log("ハートフルーツ"); break;
			    case "i6011": Debug.Log("蘇生薬"); break;
			    case "i6012": Debug.Log("万能蘇生薬"); break;
			}

			// cnt and ud pass through unchanged, and the bool depends solely on whether an item
			// came back.
			return this.ExecItem(id, cnt, ud) != null;
		}

		/// <summary>
		///  アイテムを実行
		///  アイテム識別名が無ければnull
		/// </summary>
		public DataSet.ItemData ExecItem(string itemId, int cnt, string unitID)
		{
			return FunctionDataSet.Instance.itemDataF.ExecItem(itemId, cnt, unitID);
		}

	}
}
