/*
 * Shows a secondary unit's face on the result screen. When Play runs for a unit whose data flags a
 * level-up, it reveals the level-up badge with a bounce, an endless fade blink and a sound. Init
 * must come before Play, because Play reads the stored unit data.
 */
using CoreSystem.SoundManager;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using DG;
using DG.Tweening;
namespace BattleSystem.Selnevex
{
    public class ResultSubUnitControl : MonoBehaviour
    {
        [SerializeField]
        private Image face;
        [SerializeField]
        private Image lvup;
        private BattleResultControl resultCtrl;
        private ResultCode.ResultUnitDatas unitdata;

        /// <summary>
        /// The badge starts hidden, so only units that levelled ever show it.
        /// </summary>
        private void Start()
        {
            ((Behaviour)this.lvup).enabled = false;
        }

        public void Init(BattleResultControl rc, ResultCode.ResultUnitDatas ud, Sprite sp)
        {
            this.resultCtrl = rc;
            this.unitdata = ud;
            ((Image)this.face).sprite = sp;
        }

        public void Play()
        {
            if (!this.unitdata.levelUp)
                return;
            ((Behaviour)this.lvup).enabled = true;
            ((Transform)((Component)this.lvup).GetComponent<RectTransform>()).DOJump(Vector3.zero, 25f, 1, 1f, false).SetRelative<Sequence>().SetEase<Sequence>(Ease.OutBounce);
            this.lvup.DOFade(0.25f, 0.5f).SetEase<Tweener>(Ease.Linear).SetLoops<Tweener>(-1, LoopType.Yoyo);
            Debug.Log((object)"サウンド再生：TN06");
            SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/TN06", 0.0f);
        }
    }
}
