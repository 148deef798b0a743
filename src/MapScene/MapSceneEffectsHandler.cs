/*
 * Shows one assigned effect at the handler's position for a set time. SetPosition moves the
 * handler; PlayActive, run as a coroutine, moves effect n there, activates it, waits t seconds and
 * deactivates it.
 */
using System.Collections;
using UnityEngine;

namespace MapScene
{
    /// <summary>
    /// マップ上のエフェクト (罠・毒・キャンプなど) を指定位置で一定時間表示する
    /// </summary>
    public class MapSceneEffectsHandler : MonoBehaviour
    {
        /// <summary>
        /// エフェクト (番号順)
        /// </summary>
        [SerializeField] GameObject[] _effects = new GameObject[0];

        /// <summary>
        /// エフェクトの表示位置
        /// </summary>
        public void SetPosition(Vector3 v)
        {
            transform.position = v;
        }

        /// <summary>
        /// n番のエフェクトを t 秒表示して消す
        /// </summary>
        public IEnumerator PlayActive(int n, float t)
        {
            // An out-of-range n or an empty slot still waits t seconds, so the caller's timing is
            // the same either way.
            GameObject go = (n >= 0 && n < _effects.Length) ? _effects[n] : null;
            if (go != null)
            {
                go.transform.position = transform.position;
                go.SetActive(true);
            }
            yield return new WaitForSeconds(t);
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }
}
