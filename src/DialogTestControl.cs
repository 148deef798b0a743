/*
 * Test screen that makes itself the active modal on Start. Its buttons queue a YesNo dialog, a
 * Check dialog or the quit dialog through DialogControl, and each result is logged.
 */
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using System.Collections;

public class DialogTestControl : ControlBase, IModalStartDelay {
    public DialogTestControl()
    {
        
    }

    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {
        CoreModalControl.Instance.ActiveModal(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void OnKeyUpdate()
    {

    }

    public override IEnumerator OnOpen()
    {
        // The first open sets IsShow and uses the first-time unlock; later opens only unlock input
        // again.
        if (IsShow)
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

    public override IEnumerator OnClose()
    {
        IsShow = false;
        // Closing locks input again for this screen.
        OnlockInput();
        yield break;
    }

    public void Test1(ButtonEventData e)
    {
        DialogControl.QueueDialog("Mode.YesNo", "test", (bool b) => { Debug.Log("Mode.YesNo".Field(b)); }, DialogControl.Mode.YesNo);
    }

    public void Test2(ButtonEventData e)
    {
        DialogControl.QueueDialog("Mode.Check", "test", (bool b) => { Debug.Log("Mode.Check".Field(b)); }, DialogControl.Mode.Check);
    }

    public void Test3(ButtonEventData e)
    {
        DialogControl.QuitDialog();
    }

}
