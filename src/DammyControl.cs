/*
 * Modal screen that, on open, either unlocks input when isbattle is set or sends the modal control
 * straight back to the scene it returns to. Its win and lose handlers write a battle result and
 * load MapScene2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DammyControl : ControlBase, IModalStartDelay
{
    public bool isbattle;

    // Use this for initialization
    void Start()
    {
        ActiveModalGameObject();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override IEnumerator OnOpen()
    {
        if (isbattle)
        {
            IsShow = true;
            OnUnlockInputFirst();
        }
        else
        {
            IsShow = true;
            modalControl.RestorModalGoSceneReturn();
        }
        yield break;
    }

    /// <summary>
    /// Closing hides the screen and locks input, reversing the isbattle branch of OnOpen.
    /// </summary>
    public override IEnumerator OnClose()
    {
        IsShow = false;
        OnlockInput();
        yield break;
    }

    public override void OnKeyUpdate()
    {
    }
    public override void OnRightClick()
    {
    }
    public override void OnClick()
    {
    }

    /// <summary>
    /// Stores battle result -1 before leaving for MapScene2; OnLose stores 1 instead.
    /// </summary>
    public void OnWin()
    {
        UserDataSet.Save.gameData.battleData.result = -1;
        modalControl.RestorModalGoScene("MapScene2");
    }

    public void OnLose()
    {
        UserDataSet.Save.gameData.battleData.result = 1;
        modalControl.RestorModalGoScene("MapScene2");
    }

}
