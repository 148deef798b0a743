/*
 * Hides every panel in the list by moving it 400 units up and shows it by moving it 400 units back
 * down. Hiding also switches off the LoadScreen2 object, and showing switches it back on.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace BattleSystem.Selnevex
{
    public class TestPanelControl : MonoBehaviour
    {

        //パネルリスト
        [SerializeField]
        List<GameObject> panel;

        /// <summary>
        /// Only PanelHideAll looks this up. If PanelShowAll runs first, it is null and nothing is
        /// reactivated.
        /// </summary>
        GameObject loadScreen2;
        /// <summary>
        /// 見下ろし視点
        /// </summary>
        public void PanelHideAll()
        {
            loadScreen2 = GameObject.Find("LoadScreen2");
            if (loadScreen2)
            {
                loadScreen2.SetActive(false);
            }

            foreach (var o in panel)
            {
                // The offset is relative, so hide and show must alternate. Two hides in a row
                // leave a panel 800 units up.
                o.transform.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 400);

            }
        }

        /// <summary>
        /// 正面視点
        /// </summary>
        public void PanelShowAll()
        {
            foreach (var o in panel)
            {
                o.transform.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, -400);
            }

            if(loadScreen2)
            {
                loadScreen2.SetActive(true);
            }
            
        }
    }
}
