/*
 * Uses the same id-based item match as ItemInfoReceiver and runs UpdateCheck every frame. In
 * addition, when the stacked item is cleared and it matches the incoming data, the reject event of
 * the linked character item shift handler fires.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using UnitScene;

namespace ShopScene
{
	/// <summary>
	/// 装備武器情報を受け取るクラス
	/// </summary>
	public class ItemSetInfoReceiver : InfoReceiverBase
	{
		[SerializeField]
		CharaItemShiftHandler _OnRejectEvent;

		void Awake()
		{
		}

		void Start()
		{
		}

		void Update()
		{
			UpdateCheck();
		}

		public override bool CheckEqualsStack(object stack, object data)
		{
			FunctionSets.ItemsData sf = (FunctionSets.ItemsData)stack;
			FunctionSets.ItemsData sd = (FunctionSets.ItemsData)data;
			bool rtn = false;

			if(sf != null && sd != null)
			{
				rtn = sf.id == sd.id;
			}
			return rtn;
		}

		protected override void OnClearStack(object stack, object data)
		{
			// The event fires only on an id match; a null on either side does nothing.
			if(CheckEqualsStack(stack, data))
			{
				if(_OnRejectEvent != null)
				{
					_OnRejectEvent.OnRejectEvent();
				}
			}
		}
	}
}
