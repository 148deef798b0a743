/*
 * Fills the result screen's unit panel from master.resultCode and then animates it in. After a
 * skippable wait, the image drops in with a bounce. The message bubble then shrinks into place
 * with a sound, and a second after that the next text starts blinking. Start hides the unit sprite
 * and the message, so the tweens' OnStart callbacks are what reveal them. Tween durations scale
 * with master.waitSkip.
 */
using System.Collections;
using CoreSystem;
using DataSet;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static BattleSeenManager;
using static DataSetDef;
using static PlayScenarioManager;

namespace BattleSystem_DORREZO {

  public class ResultUnitControl : MonoBehaviour {

    public ResultControl master;
   
    public Image unit;

    public TextMeshProUGUI title;
    public TextMeshProUGUI unique;
    public TextMeshProUGUI comment;
    public TextMeshProUGUI next;

    public GameObject message;
    public GameObject image;

    private ResultCode _co;

    public void CreateResultUnit() {

      _co = master.resultCode;
      unit.sprite = AssetLoad.Load<Sprite>(string.Empty + _co.unit);

      // Side 1 mirrors the unit sprite horizontally and tilts the message 15 degrees clockwise.
      if (_co.side == 1) {
        unit.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
        message.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -15));
      }

      title.text = _co.title;
      unique.text = _co.unique;
      // Semicolons in the comment act as line breaks.
      comment.text = _co.comment.Replace(';', '\n');

      StartCoroutine(ViewResult());
    }

    void PlaySound(int n) {
      CoreSystem.SoundManager.SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/" + STR_BATTLE_SOUNDS[n]);
    }

    IEnumerator ViewResult() {

      master.waitEventUnit = null;
      yield return new WaitForSecondsSkipEvent(
        -1, ref master.waitEventUnit);

      // From() starts the image at y 714 and drops it to its laid-out position; the coroutine
      // waits for this drop before the message appears.
      yield return image.GetComponent<RectTransform>().DOAnchorPosY(714, 1.0f * master.waitSkip).
        From().SetEase(Ease.OutBounce).OnStart(()=>unit.enabled = true).WaitForCompletion();

      message.GetComponent<RectTransform>().DOScale(4.5f, 0.5f * master.waitSkip).
        From().SetEase(Ease.OutBounce).OnStart(() => message.SetActive(true)).
          OnComplete(()=>Invoke("ViewNextText",1.0f));
      PlaySound(13);
      yield break;
    }

    void ViewNextText() {
      next.gameObject.SetActive(true);
      // Fades the text's alpha to 0 over 5 seconds and back again, repeating without end.
      next.DOFade(0, 5).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }


    void Start() {
      unit.enabled = false;
      message.SetActive(false);
    }

    void Update() {
      
    }
  }
}
