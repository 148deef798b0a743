/*
 * Measures frame rate and shows the current, highest and lowest averages in a TextMeshPro label,
 * each colored by threshold. Every frame adds an instantaneous rate to a running sum. When the
 * interval runs out, the sum is averaged and the max and min are updated. The max and min are kept
 * for the component's whole lifetime.
 */
using TMPro;
using UnityEngine;

namespace BattleSystem
{
    public class FPSCounter : MonoBehaviour
    {
        [SerializeField] private float m_updateInterval = 0.5f;
        [SerializeField] private TextMeshProUGUI text;
        private float m_accum;
        private int m_frames;
        private float m_timeleft;

        /// <summary>
        /// Index 0 is the latest average, 1 the running max and 2 the running min. The max starts
        /// at 0, so the first average replaces it. The min starts at 120, so it stays 120 until
        /// some interval averages below that.
        /// </summary>
        private float[] m_FPS = { 0f, 0f, 120f };
        private string[] color = { "white", "yellow", "#ff00ffff", "red" };
        private int[] col = new int[3];
        private string now;
        private string max;
        private string min;


        void Update()
        {
            //FPS計算
            m_timeleft -= Time.deltaTime;
            // Adds this frame's rate scaled by timeScale. At deltaTime 0.016 and timeScale 1 that
            // adds 62.5, and a timeScale of 0 adds nothing.
            m_accum += Time.timeScale / Time.deltaTime;
            ++m_frames;

            //測定時間がきたら、FPSを算出。
            if (0 < m_timeleft)
            {
                return;
            }
            // Mean of the per-frame rates, e.g. 30 frames summing to 1800 give 60. Because
            // m_timeleft starts at 0, the very first frame produces an average from a single
            // frame.
            m_FPS[0] = m_accum / m_frames;
            m_timeleft = m_updateInterval;
            m_accum = 0;
            m_frames = 0;

            // 最高値を更新
            if (m_FPS[0] > m_FPS[1])
            {
                m_FPS[1] = m_FPS[0];
            }

            // 最低値を更新
            if (m_FPS[0] < m_FPS[2])
            {
                m_FPS[2] = m_FPS[0];
            }

            // Thresholds are strict, so 61 is white, exactly 60 is yellow, 20 is the hex color and
            // exactly 15 is red.
            for (int i = 0; i < m_FPS.Length; i++)
            {
                //60fps超 (◎)
                //30fps超 (○)
                //15fps超 (△)
                //それ以外(×)

                if (m_FPS[i] > 60f)
                {
                    col[i] = 0;      
                }
                else if (m_FPS[i] > 30f)
                {
                    col[i] = 1;
                }
                else if (m_FPS[i] > 15f)
                {
                    col[i] = 2;
                }
                else
                {
                    col[i] = 3;
                }
            }
            now = "<color=" + color[col[0]] + ">" + m_FPS[0].ToString("f2") + "</color>";
            max = "<color=" + color[col[1]] + ">" + m_FPS[1].ToString("f2") + "</color>";
            min = "<color=" + color[col[2]] + ">" + m_FPS[2].ToString("f2") + "</color>";

            text.text = "FPS：" + now + " /Max：" + max + " /Min：" + min;
        }
    }
}
