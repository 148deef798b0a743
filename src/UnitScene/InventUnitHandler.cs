/*
 * Pairs a unit list with a unit info panel, both bound by SetComponent names; Show reopens the
 * list with the panel hidden.
 */
using CoreSystem;
using UnityEngine;

namespace UnitScene
{
	public class InventUnitHandler : CoreMonoBehaviour
	{
		#region init(初期設定処理)
		[SerializeField]
		[SetComponent("unitList")]
		UnitListHandler _unitList;
		[SerializeField]
		[SetComponent("unitInfo")]
		UnitInfoHandler _unitInfo;
		#endregion

		#region パブリックメソッド
		public void Show()
		{
			//先に情報を隠してから一覧を出す
			_unitInfo.OnHide();
			_unitList.StartSetData();
		}
		#endregion
	}
}
