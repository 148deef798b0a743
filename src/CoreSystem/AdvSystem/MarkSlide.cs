/*
 * Repeatedly slides a UI Image sideways from its starting position by posx over time seconds,
 * optionally fading it out over the same span.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// image画像をスライディングさせる
    /// </summary>
    public class MarkSlide: MonoBehaviour {
        private Vector3 pos;
        private float par;
        private float times;

        private Image parent;
        // その場にフェードをするか
        public bool fead = false;
        // スライド量
        public float posx = 0f;
        // スライドにかかる時間
        public float time;

        /// <summary>
        /// スタート処理
        /// </summary>
        void Start () {
            parent = GetComponent<Image>();
            // The position at Start is the fixed base that every offset is added to.
            pos = transform.localPosition;
            times = 0;
            par = 0;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        void Update () {
            times += Time.deltaTime;
            if (times > time) {
                times = 0;
            }
            // par runs from 0 to 1 in each loop. With posx 20 and time 1, times 0.5 puts the image
            // 10 to the right and, with fead set, at alpha 0.5.
            par = times / time;
            transform.localPosition= new Vector3(
                pos.x + posx * par,
                pos.y, 
                pos.z
                );
            if (fead) {
                Color c = parent.color;
                c.a = 1.0f - par;
                parent.color = c;
            }
        }
    }
}
