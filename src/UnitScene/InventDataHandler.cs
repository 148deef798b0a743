/*
 * Data panel of the inventory scene. Each Show reads the game info and either shows the current
 * mission in the order view or clears the view when no mission is set.
 */
using CoreSystem;
using FunctionSets;
using UnityEngine;

namespace UnitScene
{
	public class InventDataHandler : CoreMonoBehaviour
	{
		#region init(初期設定処理)
		[SerializeField]
		[SetComponent("this")]
		GameObject _panel;
		[SerializeField]
		[SetComponent("orderInfo")]
		OrderScene.OrderInfoHandler _orderInfo;
		#endregion

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}

		#region パブリックメソッド
		public void Show()
		{
			// A new reader is made on every Show, so each call reads the data fresh.
			GamedataJunctionFunction g = new GamedataJunctionFunction();
			FunctionSets.GameInfoData gInfo = g.GetGameInfoData();

			if(gInfo.mission!=null)
			{
				_orderInfo.SetShowStack(gInfo.mission);
			}
			else
			{
				_orderInfo.ViewClear();
			}
		}
		#endregion
	}
}
