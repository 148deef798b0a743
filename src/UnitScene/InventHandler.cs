/*
 * Holds a panel and a character list; ViewMenu only restarts filling the character list.
 */
using CoreSystem;
using ShopScene;
using UnityEngine;

namespace UnitScene
{
	public class InventHandler : CoreMonoBehaviour
	{
		#region init(初期設定処理)
		[SerializeField]
		[SetComponent("panel")]
		GameObject _panel;
		[SerializeField]
		[SetComponent("panel/chara")]
		GameObject _chara;
		[SerializeField]
		[SetComponent("panel/chara/charaList")]
		CharaListHandler _charaList;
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
		public void ViewMenu()
		{
			////先に出して置く、そうじゃないと見た目わるい
			_charaList.StartSetData();
		}
		#endregion
	}
}
