/*
 * Spins the attached UI element clockwise one full turn every two seconds at constant speed,
 * repeating forever from Start.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem_DORREZO {
  public class SpriteFade : MonoBehaviour {
    [SerializeField]
    private float delay;

    void Start() {
      this.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, 0, -360), 2.0f, RotateMode.FastBeyond360).
        SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }

    void Update() {

    }
  }
}
