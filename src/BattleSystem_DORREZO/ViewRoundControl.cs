/*
 * Animates a three-digit counter made of sprite digits. Each digit pops to double size, switches
 * to its new sprite at the peak and shrinks back, with each digit starting 0.1 s after the one
 * before. A sound and a particle burst can go with the change.
 */
using System.Collections.Generic;
using CoreSystem.GeneralEvent;
using CoreSystem.SoundManager;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem_DORREZO {
  public class ViewRoundControl : MonoBehaviour {

    public List<Sprite> value;

    public List<GameObject> counter;

    public GameObject effect;


    /// <summary>
    /// val is clamped to max and padded to three digits, so 7 shows as 007; value must hold ten
    /// sprites, for digits 0 to 9.
    /// </summary>
    public void viewCount(int val,int max,bool se) {
      val = val <= max ? val : max;
      var s = val.ToString("000");
      var id = 0;
      for (var i = 0; i < 3; i++) {
        var sequence = DG.Tweening.DOTween.Sequence();
        sequence
          .AppendInterval(0.1f * i)
          .Append(counter[i].transform.DOScale(new Vector3(2,2,2),0.25f).SetEase(Ease.Linear).OnComplete(()=> {
            // id is shared by all three callbacks, and the staggered starts make them fire in
            // digit order, so each call updates digits 0, 1 and 2 in turn.
            ChangeSprite(s,id++);
          }))
          .Append(counter[i].transform.DOScale(new Vector3(1,1,1),0.25f).SetEase(Ease.Linear));
        }
      if (se) {
        SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/SE0589_metalic.03");
        effect.GetComponent<ParticleSystem>().Play();
      }
    }


    private void ChangeSprite(string str, int i) {
        counter[i].GetComponent<Image>().sprite = value[int.Parse(str[i].ToString())];
    }
  }
}
