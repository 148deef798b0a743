/*
 * Rotates its GameObject every frame while IsStarted is true. Left and Right spin it continuously
 * about the Y axis. PanLR and PanUD swing the local Y or X angle back and forth between 0 and
 * angles. The pan modes share timeCount and flip, so switching mode mid-run continues the current
 * half-swing.
 */
using UnityEngine;

namespace CoreSystem
{
    public class SimpleRotation : MonoBehaviour
    {
        public enum SimpleRotationType
        {
            Left, Right, PanLR, PanUD, PanLRUD, 
        }
        /// <summary>
        /// Left and Right use this as degrees per second, and the pan modes use it as the length in
        /// seconds of one half-swing.
        /// </summary>
        public float time = 1.0f;
        public float angles = -45f;
        public SimpleRotationType switchw;
        float timeCount;
        bool flip;
        void Awake()
        {

        }
        void Start()
        {
            timeCount = 0f;
            flip = false;
        }
        public bool IsStarted;
        public void SetStart(bool s) { IsStarted = s; }
        // Update is called once per frame
        void Update()
        {
            if (IsStarted)
            {
                switch (switchw)
                {
                    case SimpleRotationType.Left:
                        transform.Rotate(Vector3.up * time * Time.deltaTime);
                        break;
                    case SimpleRotationType.Right:
                        transform.Rotate(-Vector3.up * time * Time.deltaTime);
                        break;
                    case SimpleRotationType.PanLR:
                        // Once a half-swing has run past time, the counter restarts and the
                        // direction reverses. With time 1 and angles -45, the Y angle eases from 0
                        // to -45 over one second, then from -45 back to 0.
                        if (timeCount > time)
                        {
                            timeCount = 0;
                            flip = !flip;
                        }
                        timeCount += Time.deltaTime;
                        float tp = timeCount / time;
                        // Clamping holds the end angle on the frame where timeCount overshoots,
                        // before the next frame flips direction.
                        if (tp > 1) tp = 1;
                        float towlr = Easing.EaseInOut(tp, EasingType.Sine);
                        float rotaionLR;
                        if (flip)
                            rotaionLR = Mathf.Lerp(angles, 0, towlr);
                        else
                            rotaionLR = Mathf.Lerp(0, angles, towlr);
                        // Only the Y angle is replaced; the local X and Z angles are kept.
                        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, rotaionLR, transform.localEulerAngles.z);
                        break;
                    case SimpleRotationType.PanUD:
                        {

                            if (timeCount > time)
                            {
                                timeCount = 0;
                                flip = !flip;
                            }
                            timeCount += Time.deltaTime;
                            float tpn = timeCount / time;
                            if (tpn > 1) tpn = 1;
                            float towud = Easing.EaseInOut(tpn, EasingType.Sine);
                            float rotaionUD;
                            if (flip)
                                rotaionUD = Mathf.Lerp(angles, 0, towud);
                            else
                                rotaionUD = Mathf.Lerp(0, angles, towud);
                            transform.localEulerAngles = new Vector3(rotaionUD, transform.localEulerAngles.y, transform.localEulerAngles.z);
                            break;
                        }
                    case SimpleRotationType.PanLRUD:
                        break;
                }
            }
        }
    }
}
