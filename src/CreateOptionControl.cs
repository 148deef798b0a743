/*
 * Modal control whose two button handlers open the option screen, Test2 passing true. Start
 * registers this object with CoreModalControl as the active modal. OnOpen unlocks input and
 * OnClose clears IsShow and locks input.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.Control;

public
class CreateOptionControl : ControlBase, IModalStartDelay
{
	void Awake()
	{
	}
	
	void Start ()
	{
		CoreModalControl.Instance.ActiveModal( this.gameObject );
	}
	
	void Update ()
	{
	}
	
	public
	override void OnKeyUpdate()
	{
		
	}
	
	public
	override IEnumerator OnOpen()
	{
		// The first open sets IsShow and uses OnUnlockInputFirst. A later open, while IsShow is
		// still true, only calls OnUnlockInput.
		if(IsShow)
		{
			OnUnlockInput();
		}
		else
		{
			IsShow = true;
			OnUnlockInputFirst();
		}
		yield break;
	}
	
	public
	override IEnumerator OnClose()
	{
		IsShow = false;
		OnlockInput();
		yield break;
	}
	
	public
	void Test1(ButtonEventData e)
	{
		OptionControl.OnShow();
	}
	
	public
	void Test2(ButtonEventData e)
	{
		OptionControl.OnShow(true);
	}
}
