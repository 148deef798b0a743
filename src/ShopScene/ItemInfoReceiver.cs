/*
 * Info receiver that runs UpdateCheck every frame. It treats two item records as the same only
 * when both are non-null and their ids match, so a null on either side never matches.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

namespace ShopScene
{
	/// <summary>
	/// アイテム情報を受け取るクラス
	/// </summary>
	public class ItemInfoReceiver : InfoReceiverBase
	{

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
	}
}
