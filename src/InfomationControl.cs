/*
 * Information screen that opens itself as a modal in Start. The first OnOpen after a close mounts
 * the mission image bundle and fills the mission clear list and force values from the
 * RankingFunction made in Start. It then fills the ten attack and ten strike ranking blocks. Later
 * opens while shown only call OnUnlockInput, and OnClose locks input and plays the short close
 * motion.
 */
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;
using System.Collections;
using UnityEngine;
using DataSet;

public class InfomationControl : ControlBase, IModalStartDelay
{
	#region init(初期設定処理)
	[SerializeField]
	[SetComponent("BottomCanvas")]
	BottomMenuHandler _BottomCanvas = null;
	[SerializeField]
	[SetComponent("InfomationCanvas/ranking/attack/block{0}", 10)]
	InfomationRankingHandler[] _attack;
	[SerializeField]
	[SetComponent("InfomationCanvas/ranking/strike/block{0}", 10)]
	InfomationRankingHandler[] _strike;
	[SerializeField]
	[SetComponent("InfomationCanvas/force/plate/value{0}", 3)]
	ValueControl[] _value;
	[SerializeField]
	[SetComponent("InfomationCanvas/infomission/bottom/value0")]
	ValueControl _exvalue;
	[SerializeField]
	[SetComponent("InfomationCanvas/missionclear/List")]
	SimpleListBaseExpander _lists;
	#endregion

	#region member(メンバ宣言)
	RankingFunction _ranking;
	#endregion

	// Use this for initialization
	void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{
		// Created before ActiveModal is called, because OnOpen reads it when the modal opens.
		_ranking = new RankingFunction();
		_BottomCanvas.UpdateData();
		CoreModalControl.Instance.ActiveModal(gameObject);
	}

	// Update is called once per frame
	void Update()
	{

	}

	#region MODALPOINT(モーダルメソッド)

	/// <summary>
	/// 開く時の設定.
	/// </summary>
	/// <returns>演出</returns>
	public override IEnumerator OnOpen()
	{
		if (IsShow)
		{
			OnUnlockInput();
			yield break;
		}
		IsShow = true;
		// The mission list is filled only after this bundle mount has completed.
		yield return AssetLoad.AssetBundleMount("missionimage");
		_lists.SetDatas(_ranking.GetMissionLog(), true);
		_value[0].value1 = _ranking.GetValue0();
		_value[1].value1 = _ranking.GetValue1();
		_value[2].value1 = _ranking.GetValue2();
		_exvalue.value1 = _ranking.GetExValue0();
		//情報追加
		System.Collections.Generic.List<UnitData> us;
		//攻撃ランキング
		us = _ranking.GetAttackRanking();
		// Exactly ten blocks are filled, and places past the list's end get null, which hides that
		// block. For example, three units fill blocks 0 to 2 and hide blocks 3 to 9, and units
		// past the tenth are not shown.
		for (int i = 0; i < 10; i++)
		{
			if (i < us.Count)
			{ _attack[i].SetData(us[i]); }
			else
			{ _attack[i].SetData(null); }
		}
		//被害ランキング
		us = _ranking.GetStrikeRanking();
		for (int i = 0; i < 10; i++)
		{
			if (i < us.Count)
			{ _strike[i].SetData(us[i]); }
			else
			{ _strike[i].SetData(null); }
		}
		if (_FrontView != null) yield return _FrontView.OpenMotion();
		OnUnlockInputFirst();
		yield break;
	}

	/// <summary>
	/// 閉じる時の設定.
	/// </summary>
	/// <returns>演出</returns>
	public override IEnumerator OnClose()
	{
		IsShow = false;
		OnlockInput();
		if (_FrontView != null) yield return _FrontView.CloseMotion(0.2f, 0.0f);
		yield break;
	}

	#endregion

	#region OnKeyUpdate(キー操作とか)
	/// <summary>
	/// キーを押された時とかの反応.
	/// ボタン登録型.
	/// </summary>
	public override void OnKeyUpdate()
	{
	}

	public override void OnRightClick()
	{
		// Right-click simulates a click on the bottom menu's Command button by its scene path.
		CoreModalControl.ExecuteEventClick("BottomCanvas/menu/Command");
	}
	#endregion
}
