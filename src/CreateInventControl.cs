using CoreSystem;
using System.Collections;
using UnitScene;
using UnityEngine;

public class CreateInventControl : ControlBase, IModalStartDelay
{
	#region init(初期設定処理)
	#endregion

	
	// Use this for initialization
	void Awake () {

	}

	// Use this for initialization
	void Start()
	{
		CoreModalControl.Instance.ActiveModal(gameObject);
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	#region OnKeyUpdate(キー操作とか)
	/// <summary>
	/// キーを押された時とかの反応.
	/// ボタン登録型.
	/// </summary>
	public override void OnKeyUpdate ()  {
	}
	#endregion
	
	#region IModalでの呼ばれ方
	/// <summary>
	/// 開く時の設定.
	/// </summary>
	/// <returns>演出</returns>
	public override IEnumerator OnOpen()
    {
		// Reopening an already shown modal only restores input; the setup below runs once per
		// show.
		if (IsShow)
		{
			OnUnlockInput();
			yield break;
		}
		IsShow = true;
		OnUnlockInputFirst();
		
		// OnShow loads InventScene only while InventControl.isLoad is false, so repeat calls do
		// nothing.
		InventControl.OnShow();
		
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
		 yield break;
	}
	
	
	public void Test1(CoreSystem.Expander.ButtonEventData e ) {
		
		InventControl.OnShow();
	}
	#endregion
	 
}
