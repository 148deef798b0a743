/*
 * Modal screen whose only job is the jump panel: each OnOpen calls the handler's OnShowPanel and
 * unlocks input, and OnClose hides the screen and locks input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DammyJumpControl : ControlBase, IModalStartDelay
{
    [SerializeField]
    DammyJumpHandler _DammyJumpHandler;

    void Awake()
    {
    }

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
        // OnShowPanel toggles, so opening again while the panel is still shown hides it.
        _DammyJumpHandler.OnShowPanel();
        IsShow = true;
        OnUnlockInputFirst();
        yield break;
    }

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
}
