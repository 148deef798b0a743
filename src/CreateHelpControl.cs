/*
 * Opens a modal test panel with two buttons that replace the help viewer's page list. Start
 * registers the object as the active modal. OnOpen and OnClose toggle IsShow and unlock or lock
 * input.
 */
using UnityEngine;
using System.Collections;
using CoreSystem;
using CoreSystem.Expander;

public class CreateHelpControl : ControlBase ,IModalStartDelay
{
	
	void Awake()
	{
	}
    void Start()
    {
        CoreModalControl.Instance.ActiveModal(this.gameObject);

    }
	
    void Update()
    {

    }
    /// -----------------------------------------------------------------------------
    ///  OnKeyUpdate
    /// -----------------------------------------------------------------------------
    public override void OnKeyUpdate( )
    {


    }

    //-----------------------------------------------------------------------------
    // OnOpen
    //-----------------------------------------------------------------------------
    public override IEnumerator OnOpen()
    {
        // The first open uses OnUnlockInputFirst. Later opens while the panel is already shown use
        // OnUnlockInput.
        if(IsShow == false)
        {
            IsShow = true;
            OnUnlockInputFirst();
        }
        else
        {
            OnUnlockInput( );
        }
        yield break;
    }

    //-----------------------------------------------------------------------------
    // OnClose
    //-----------------------------------------------------------------------------
    public override IEnumerator OnClose()
    {
        IsShow = false;
        OnlockInput();
		yield break;
    }

    public void Test1(ButtonEventData e)
    {
        // Test1 and Test2 both replace the help page list with the same argument.
        HelpControl.SetData( string.Empty );
    }

    public void Test2(ButtonEventData e)
    {
        HelpControl.SetData(string.Empty);
    }

}
