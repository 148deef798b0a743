/*
 * Builds one battle's row on the final result screen from a FinalResultBattleCode. Init sizes this
 * panel for the larger of the player and enemy division lists, then instantiates one division
 * prefab per row. Each prefab gets the player and enemy division at that index, or null where a
 * side has fewer. It also fills the battle number, the field and invader heading, and the outcome
 * label and sprite chosen from code.result and code.side. Each prefab fills itself through
 * VsDivisionPrefabControl.Init, which is started as a coroutine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NCalc;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using CoreSystem;
using DataSet;
using AnimationSets;
using FunctionSets;
using BattleSystem_DORREZO;

namespace BattleSystem_DORREZO
{
    public class VsDivisionDataControl : MonoBehaviour
    {

        public TextMeshProUGUI battleField;
        public TextMeshProUGUI battleCount;
        public TextMeshProUGUI winlose;
        public Image image;
        public GameObject vsDivisionPlafab;
        public GameObject panel;
        public GameObject side;

        public List<Sprite> resultImage;
        List<GameObject> vsDivisionObj;
        FinalResultControl ctrl;
        FinalResultBattleCode code;

        List<int> vsDataSize;
        List<int> vsDataPos;

        void Start()
        {
        }

        public void Init(FinalResultControl ctrl, FinalResultBattleCode code)
        {

            this.ctrl = ctrl;
            this.code = code;
            vsDivisionObj = new List<GameObject>();

            // Both lists hold three entries, so the larger side must have one to three divisions;
            // a max of 0 or above 3 indexes outside them. Example: 2 players and 1 enemy give a
            // panel height of 160 and rows at y -64 and -128.
            vsDataSize = new List<int>() { 100, 160, 220};
            vsDataPos = new List<int>() { -64, -128, -192};

            int max = Math.Max(code.players.Count, code.enemys.Count);

            // パネル子供分だけ師団ウィンドウを作成する
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, vsDataSize[max - 1]);
            panel.GetComponent<RectTransform>().sizeDelta = GetComponent<RectTransform>().sizeDelta;

            // Only side 1 sets the side marker's scale, to (1,1,1); for any other side the marker
            // keeps the scale it already has.
            if (code.side == 1)
            {
                side.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }

            for (int i = 0; i < max; i++)
            {
                Debug.Log("--師団作成：" + i + "番");
                GameObject obj = Instantiate(vsDivisionPlafab, transform);

                Vector3 objPos = obj.GetComponent<RectTransform>().anchoredPosition;
                objPos.y = (vsDataPos[i]);

                obj.GetComponent<RectTransform>().anchoredPosition = objPos;

                battleCount.text = string.Format("第{0}戦", this.code.index);
                // Full-width equals signs in the field and invader names are replaced by ASCII '='
                // before display.
                battleField.text = string.Format("【{0}】に『{1}』が侵攻！", this.code.field.Replace("＝","="), this.code.invader.Replace("＝", "="));


                List<FinalResultBattleCode.Divisions> data = new List<FinalResultBattleCode.Divisions>();

                // Pads the shorter side with null so each prefab always gets exactly one player
                // slot and one enemy slot. The prefab's own Init decides how to show a missing
                // side.
                if (code.players.Count > i)
                {
                    data.Add(code.players[i]);
                }
                else
                {
                    data.Add(null);
                }

                if (code.enemys.Count > i)
                {
                    data.Add(code.enemys[i]);
                }
                else
                {
                    data.Add(null);
                }
                StartCoroutine(obj.GetComponent<VsDivisionPrefabControl>().Init(data[0], data[1]));
            }

            winlose.text = GetResult();
            // Sprite index: a result of 0 or more picks 2, -1 or -3 picks 1, and any other
            // negative, such as -2, picks 0.
            image.sprite = resultImage[code.result >= 0 ? 2 : code.result == -1 || code.result == -3 ? 1 : 0];

        }

        /// <summary>
        /// Maps code.result to the outcome label, with one table for side 0 and another for any
        /// other side. Codes outside -3..-1 and 1..3, including 0, fall to the default label.
        /// </summary>
        private string GetResult()
        {
            if (code.side == 0)
            {
                switch (code.result)
                {
                    case -1:  // 完勝
                        return "完勝";
                    case -2:  // 優勢
                        return "優勢";
                    case -3:  // 勝利
                        return "勝利s";
                    case 1:  // 全滅
                        return "全滅";
                    case 2:  // 敗走
                        return "敗走";
                    case 3:  // 撤退
                        return "撤退";
                    default:
                        return "引分";
                }
            }
            else
            {
                switch (code.result)
                {
                    case -1:  // 完勝
                        return "完勝";
                    case -2:  // 防衛
                        return "防衛";
                    case -3:  // 勝利
                        return "勝利s";
                    case 1:  // 陥落
                        return "陥落";
                    case 2:  // 防衛
                        return "防衛";
                    case 3:  // 撤退
                        return "撤退";
                    default:
                        return "引分";
                }
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
