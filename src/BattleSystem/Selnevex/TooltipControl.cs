/*
 * Places the tooltip at a given screen position, pushing it in from the bottom, left and right
 * edges of a 1280-wide area by the tooltip's own size.
 */
using BattleSystem.ActiveSkillSetting;
using BattleSystem.UnitSetting;
using CoreSystem.SoundManager;
using DataSet;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using CoreSystem.Expander;
using CoreSystem;

namespace BattleSystem.Selnevex
{
    public class TooltipControl : MonoBehaviour
    {
        public BattleView view;
        public TextMeshProUGUI text;
        UnitData unitdata;

        /// <summary>
        /// Both lists are read from UserDataSet.Save on every access rather than cached.
        /// </summary>
        List<UnitData> players { get { return UserDataSet.Save.unitData.player; } }
        List<UnitData> enemys { get { return UserDataSet.Save.unitData.enemy; } }

        public void SetPostion(Vector3 pos)
        {
            // A y at or below the tooltip's height is raised to that height, so with height 100 a
            // y of 40 becomes 100.
            pos.y = pos.y <= GetComponent<RectTransform>().sizeDelta.y ? GetComponent<RectTransform>().sizeDelta.y : pos.y;
            pos.x = pos.x <= GetComponent<RectTransform>().sizeDelta.x ? GetComponent<RectTransform>().sizeDelta.x + 20 : pos.x;
            // This runs after the left clamp. With width 200, an x of 1200 passes 1080 and becomes
            // 1280 - 200 + 20 = 1100.
            pos.x = pos.x >= 1280 - GetComponent<RectTransform>().sizeDelta.x ? 1280 - GetComponent<RectTransform>().sizeDelta.x + 20 : pos.x;
            transform.GetComponent<RectTransform>().position = pos;
        }

        private void Start()
        {
            
        }


        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
