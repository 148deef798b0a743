/*
 * Plays an opening fade and then opens the save/load screen in HandSave mode, as a modal
 * registered at Start. Awake shows the front cover and clears IsShow, so the first OnOpen runs the
 * fade. Hide hands the modal back through RestorModal.
 */
using Core.Manager;
using CoreSystem;
using CoreSystem.Expander;
using DG.Tweening;
using InputControl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 引き継ぎセーブシーン　操作
/// </summary>
public class HandoverSaveSceneControl : ControlBase
{
    [SerializeField]
    [SetComponent("front")]
    private Image _front;

    void Awake()
    {
        _front.gameObject.SetActive(true);
        IsShow = false;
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

    IEnumerator ShowMotion()
    {
        IsShow = true;

        // Fades the cover's alpha to 0 over one second; the realtime wait matches that length
        // whatever Time.timeScale is.
        _front.DOFade(0, 1).SetEase(Ease.Linear);
        yield return new WaitForSecondsRealtime(1.0f);
    }

    public void Hide()
    {
        CoreModalControl.Instance.RestorModal(gameObject);
    }

    public override IEnumerator OnOpen()
    {
        // When already shown, nothing happens. The fade and the HandSave screen run again only
        // after OnClose clears IsShow.
        if (IsShow)
        {
        }
        else
        {
            yield return ShowMotion();
            SaveLoadMode.OnShow(SaveLoadControl.ModeType.HandSave);
        }
        yield break;
    }

    public override IEnumerator OnClose()
    {
        IsShow = false;
        yield break;
    }

    public override void OnKeyUpdate()
    {

    }

}
