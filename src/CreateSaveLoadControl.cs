/*
 * Drives a scene whose buttons open the save/load screen in different modes, and registers itself
 * as the active modal at Start. OnOpen and OnClose track IsShow and unlock or lock input. The
 * first open after a close takes the first-unlock path.
 */
using Core.Manager;
using CoreSystem;
using CoreSystem.Expander;
using InputControl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 作成セーブ専用シーン　操作
/// </summary>
public class CreateSaveLoadControl : ControlBase,IModalStartDelay
{
    void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        CoreModalControl.Instance.ActiveModal(gameObject);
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
        // Only an open that follows a close, or the very first open, calls OnUnlockInputFirst;
        // reopening while already shown uses OnUnlockInput.
        if (!IsShow)
        {
            IsShow = true;
            OnUnlockInputFirst();
        }
        else
        {
            OnUnlockInput();
        }
        yield break;
    }

    public override IEnumerator OnClose()
    {
        IsShow = false;
        OnlockInput();
        yield break;
    }

    /// <summary>
    /// Test1 to Test5 open the save/load screen in Save, Load, Save with true, Load with true, and
    /// HandSave mode, in that order.
    /// </summary>
    public void Test1(ButtonEventData e)
    {
        SaveLoadMode.OnShow(SaveLoadControl.ModeType.Save);
    }
    public void Test2(ButtonEventData e)
    {
        SaveLoadMode.OnShow(SaveLoadControl.ModeType.Load);
    }
    public void Test3(ButtonEventData e)
    {
        SaveLoadMode.OnShow(SaveLoadControl.ModeType.Save, true);
    }
    public void Test4(ButtonEventData e)
    {
        SaveLoadMode.OnShow(SaveLoadControl.ModeType.Load, true);
    }
    public void Test5(ButtonEventData e)
    {
        SaveLoadMode.OnShow(SaveLoadControl.ModeType.HandSave);
    }

}
