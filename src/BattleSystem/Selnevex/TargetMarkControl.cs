/*
 * Shows, hides or toggles the target marker's Image while keeping isView in step, and can start an
 * endless bobbing animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleSystem.Selnevex
{
    public class TargetMarkControl : MonoBehaviour
    {
        public bool isMove = false;
        public bool isView = true;
        // Start is called before the first frame update
        void Start()
        {

        }
        public void Switch()
        {
            GetComponent<Image>().enabled = !isView;
            isView = !isView;
        }
        public void Switch(bool b)
        {
            GetComponent<Image>().enabled = b;
            isView = b;
        }

        public void MoveStart()
        {
            if (!isMove)
            {
                isMove = true;
                // SetRelative moves the marker 25 units down from where it is and back again, and
                // the isMove guard stops repeated calls from stacking tweens.
                GetComponent<RectTransform>().DOAnchorPosY(-25, 1f).SetEase(Ease.OutQuad).SetRelative().SetLoops(-1, LoopType.Yoyo);
            }
        }
    }
}
