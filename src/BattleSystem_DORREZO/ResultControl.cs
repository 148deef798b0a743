/*
 * Drives the battle result screen as a modal window. View makes this object modal, stores the
 * ResultCode, shows the skip button and starts ShowMove. ShowMove slides the master, item and unit
 * windows in with DOTween and then has ResultRewardControl and ResultUnitControl build their
 * contents. About a second after the unit window arrives, UnLockSkip lets a click call Close,
 * whose HideMove fades the screen, restores the modal and stops the music.
 */
namespace BattleSystem_DORREZO
{
using CoreSystem;
using CoreSystem.SoundManager;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResultControl : ControlBase
    {
    #region FIELD
    /// <summary>
    /// マスターウインドウ
    /// </summary>
    [SerializeField]
    private GameObject masterWindow;

    /// <summary>
    /// リザルトウインドウ
    /// </summary>
    [SerializeField]
    private GameObject resultWindow;

    /// <summary>
    /// アイテム
    /// </summary>
    [SerializeField]
    private GameObject itmeWindow;

    /// <summary>
    /// 生存ユニット情報ウインドウ
    /// </summary>
    [SerializeField]
    private GameObject unitWindow;

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    [SerializeField]
    private GameObject close;

    /// <summary>
    /// フェードパネル
    /// </summary>
    [SerializeField]
    private GameObject FadePanel;

    /// <summary>
    /// スキップボタンオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject skipButton;

    /// <summary>
    /// リザルトコード
    /// </summary>
    ResultCode _res;
    /// <summary>
    /// Target anchored X positions: ShowMove moves the item window to the second entry and the unit
    /// window to the third.
    /// </summary>
    List<int> windowPositonX = new List<int>()
        {
        -430, -103, 383
        };

    #endregion

    #region PROPERTY
    public ResultCode resultCode
        {
        get { return _res; }
        }

    #endregion
    /// <summary>
    /// スキップしても閉じない
    /// </summary>
    public bool isViewStart = false;

    /// <summary>
    /// 表示しているかのフラグ
    /// </summary>
    public bool isShow = false;

    /// <summary>
    /// 生成用フラグ
    /// </summary>
    bool isCreate = false;

    /// <summary>
    /// スキップを許可するフラグ
    /// </summary>
    bool onSkip = false;

    /// <summary>
    /// 待機時間短縮
    /// </summary>
    public float waitSkip = 1f;
    /// <summary>
    /// インタラクトがクリックされたことを通知する
    /// </summary>
    public WaitForSecondsSkipEvent waitEventReward = new WaitForSecondsSkipEvent();

    /// <summary>
    /// インタラクトがクリックされたことを通知する
    /// </summary>
    public WaitForSecondsSkipEvent waitEventUnit = new WaitForSecondsSkipEvent();

    #region METHOD
    // Use this for initialization
    void Start()
        {
        close.SetActive(false);
        skipButton.SetActive(false);
        }

    void CreateResult(ResultCode _code)
        {
        //割り当て
        _res = _code;
        // ShowMove's first wait is conditioned on this flag.
        isCreate = true;
        skipButton.SetActive(true);
        }

    /// <summary>
    /// スキップ解禁
    /// </summary>
    private void UnLockSkip()
        {
        close.SetActive(true);
        // From here a click or a right click closes the screen, once.
        onSkip = true;
        }

    private void PlaySound(int n)
        {
        SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/" + DataSetDef.STR_BATTLE_SOUNDS[n], 0f);
        }

    IEnumerator ShowMove()
        {
        // コード(Decode)からトレギオンを設定
        itmeWindow.GetComponent<ResultRewardControl>().trehun.text = _res.trehun.ToString();

        //生成されるまで待機
        yield return new WaitForSecondsSkipFunc(-1f, () => isCreate== false);

        // Durations and delays are multiplied by waitSkip when each tween is created. At 1, the
        // master window takes 0.1 s, the item window starts at 0.25 s, and the unit window starts
        // at 0.5 s and ends at 1.0 s. After Skip sets 0.001, the same steps take a thousandth of
        // that.
        masterWindow.GetComponent<RectTransform>().DOAnchorPosX(0, .1f * waitSkip).SetEase(Ease.OutExpo).OnStart(() => PlaySound(10));
        itmeWindow.GetComponent<RectTransform>().DOAnchorPosX(windowPositonX[1], .5f * waitSkip).SetDelay(.25f * waitSkip).SetEase(Ease.OutExpo).OnStart(() => PlaySound(10));

        //ウェイト
        yield return unitWindow.GetComponent<RectTransform>().DOAnchorPosX(windowPositonX[2], .5f * waitSkip).SetDelay(.5f * waitSkip).SetEase(Ease.OutExpo)
            .OnStart(() => PlaySound(10))
            .OnComplete(() => {isViewStart = true; Invoke("UnLockSkip", 1f); }).WaitForCompletion();

        //アイテムウインドウ初期化
        itmeWindow.GetComponent<ResultRewardControl>().CreateResultReward();
        // Contents are built only after the unit window's tween completes. Its OnComplete queues
        // UnLockSkip after 1 s, and that delay is not scaled by waitSkip.
        unitWindow.GetComponent<ResultUnitControl>().CreateResultUnit();


        yield break;
        }

    IEnumerator HideMove()
        {
        yield return new WaitForSecondsRealtime(1f);

        yield return FadePanel.GetComponent<Image>().DOFade(1f, 1f).SetEase(Ease.OutExpo).WaitForCompletion();

        //モーダルを解除してOKモーダルを返す
        CoreModalControl.Instance.RestorModal();
        // isShow is cleared only after the fade and the modal restore, so it stays true through
        // the whole closing animation.
        isShow = false;

        SoundManager5.Instance.StopBgm();

        yield break;
        }

    /// <summary>
    /// モーダルの応答元を変えて、リザルト画面をセット。
    /// </summary>
    /// <param name="r">表示内容のオプションコード</param>
    public void View(ResultCode r)
        {
        isShow = true;

        //モーダル化
        Debug.Log("＋＋モーダル化[" + gameObject.name + "]＋＋＋");
        CoreModalControl.Instance.ActiveModal(gameObject);

        CreateResult(r);

        StartCoroutine(ShowMove());

        }

    /// <summary>
    /// 結果終了。
    /// </summary>
    public void Close()
        {
        // Hiding the close button at once keeps it from being pressed during the fade.
        close.SetActive(false);
        StartCoroutine(HideMove());
        }

    /// <summary>
    /// モーダラー解除後の終了処理はEventTriggerにセットする
    /// </summary>
    public void Skip()
        {
        // Tweens already running keep their lengths, so CompleteAll finishes them at once. This
        // also fires their OnComplete callbacks, including the one that queues UnLockSkip.
        waitSkip = .001f;
        DOTween.CompleteAll();
        skipButton.SetActive(false);
        }

    /// <summary>
    /// オープン処理
    /// </summary>
    /// <returns></returns>
    public override IEnumerator OnOpen()
        {
        // IsShow here is the ControlBase property, which is separate from the isShow field that
        // View and HideMove set.
        Debug.Log("<color=red>ResultControl.OnOpen() 実行</color>");

        //アクティブ
        IsShow = true;

        //画面タッチの有効解除
        OnUnlockInput();

        //処理完了まで
        yield break;
        }

    /// <summary>
    /// クローズ処理
    /// </summary>
    /// <returns></returns>
    public override IEnumerator OnClose()
        {
        Debug.Log("<color=red>ResultControl.OnClose() 実行</color>");
        //アクティブ解除
        IsShow = false;
        yield break;
        }

    //************************************************************************************************************
    // 包括的オーバライド
    //************************************************************************************************************
    public override void OnPreOpen(GameObject robj)
        {
        //モーダル前
        base.OnPreOpen(robj);
        }

    /// <summary>
    /// タッチパネルの除去判定
    /// </summary>
    public override void OnKeyUpdate()
        {
        }

    public override void OnRightClick()
        {
        //右クリック
        OnClick();
        }

    public override void OnClick()
        {
        //クリック
        if (onSkip)
            {
            // Clearing onSkip before Close makes further clicks do nothing, so HideMove starts
            // only once.
            onSkip = false;
            Close();
            }
        }

    #endregion
    }
}
