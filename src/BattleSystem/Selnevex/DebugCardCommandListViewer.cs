/*
 * Debug HUD that lists a card number per slot for the player and enemy sides, plus the current
 * commander, the battle loop count and the view's isAction value. Init must be called first with
 * lists sized for the slot indices used later. The lists are kept by reference, so the caller's
 * lists change too.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CoreSystem;
using DataSet;
using UnityEngine.UI;
using TMPro;


namespace BattleSystem.Selnevex
{
    public class DebugCardCommandListViewer : MonoBehaviour
    {
        [SerializeField] private BattleView view;
        [SerializeField] private BattleControl ctrl;
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] TextMeshProUGUI round;
        [SerializeField] TextMeshProUGUI isAction;

        private List<string> player = new List<string>();
        private List<string> enemy = new List<string>();
        private int current { get { return ctrl.currentCommander; } }

        public void Init(List<string> p, List<string> e)
        {
            player = p;
            enemy = e;
            View();
        }

        /// <summary>
        /// Side 0 is the player and any other value is the enemy. The format " 0 " turns 7 into " 7
        /// ".
        /// </summary>
        public void SetCardNumber(int s, int i, int c)
        {
            if (s == 0)
            {
                player[i] = c.ToString(" 0 ");
            }
            else
            {
                enemy[i] = c.ToString(" 0 ");
            }
            View();
        }

        /// <summary>
        /// " * " marks a slot with no card. The side rule is the same as in SetCardNumber.
        /// </summary>
        public void ResetCardNumber(int s, int i)
        {
            if (s == 0)
            {
                player[i] = " * ";
            }
            else
            {
                enemy[i] = " * ";
            }
            View();
        }

        void View()
        {
            text.text = "自軍：[" + String.Join("|", player.ToArray()) + "]\n敵軍：[" + String.Join("|", enemy.ToArray()) + "]";
            // Reads the commander from BattleControl at redraw time, so it only refreshes when a
            // card changes or Init runs.
            text.text += "\n Current=" + current;
            
        }

        public void ViewBattleLoop(int r)
        {
            round.text = "Loop:" + r.ToString("00");
        }

        /// <summary>
        /// Polled every frame, unlike the card text.
        /// </summary>
        public void Update()
        {
            isAction.text = "IsAction:" + view.isAction.ToString("00");
        }

       
    }
}
