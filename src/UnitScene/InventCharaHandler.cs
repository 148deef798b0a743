/*
 * Character panel of the inventory scene. Show hides both detail panels and then starts filling
 * the character list.
 */
using UnityEngine;
using CoreSystem;

namespace UnitScene
{
	public class InventCharaHandler : CoreMonoBehaviour
	{
		#region init(初期設定処理)
		[SerializeField]
		[SetComponent("this")]
		GameObject _panel;
		[SerializeField]
		[SetComponent("charaList")]
		CharaListHandler _charaList;
		[SerializeField]
		[SetComponent("charaInfo2")]
		CharaInfoHandler _charaInfo2;
		[SerializeField]
		[SetComponent("unitInfo2")]
		UnitInfoHandler _unitInfo2;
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
			//先に出して置く、そうじゃないと見た目わるい
			_charaInfo2.OnHide();
			_unitInfo2.OnHide();
			// The list fill comes last, after both detail panels are hidden.
			_charaList.StartSetData();
		}
		#endregion
	}
}
