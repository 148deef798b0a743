/*
 * Shows one treasure entry of the final result: its icon, name, count and rarity rank, looked up
 * in the item data set by id. Either Init overload stores or builds a FinalResultTreasureCode and
 * starts LoadIcon, which does the lookup and fills the UI in one pass. Ids containing E15 get a
 * suffix on their displayed name. GetRagna keeps a table, built on first use and shared by the
 * class, that maps E15 item ids to the numbers 1 to 40.
 */
using System;
using System.Collections;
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

namespace BattleSystem_DORREZO
{
    public class VsTreasureDataControl : MonoBehaviour
    {

        public Image icon;
        public TextMeshProUGUI text;
        public TextMeshProUGUI count;
        public TextMeshProUGUI rank;

        FinalResultControl ctrl;
        FinalResultTreasureCode code;

        /// <summary>
        /// Static, so every instance shares it; it is filled on the first GetRagna call and reused
        /// after that.
        /// </summary>
        static Dictionary<string, int> cbk;

        void Start()
        {
        }

        public void Init(FinalResultControl ctrl, FinalResultTreasureCode code)
        {
            this.ctrl = ctrl;
            this.code = code;
            StartCoroutine(LoadIcon());
        }

        /// <summary>
        /// Builds a code from loose values for callers that have no FinalResultTreasureCode; ctrl
        /// is not set by this overload.
        /// </summary>
        public void Init(string id, int count, string name)
        {
            this.code = new FinalResultTreasureCode();
            this.code.id = id;
            this.code.count = count;
            this.code.name = name;
            StartCoroutine(LoadIcon());
        }

        IEnumerator LoadIcon()
        {
            // Find returns the first item whose id matches. With no match, LoadIcon stops and the
            // rank, icon, name and count keep their previous contents.
            ItemDataSet findObject = UserDataSet.itemDataSet.Find(a => a.id == code.id);

            if (findObject.IsNull()) { yield break; }

            rank.text = "R" + findObject.rare.ToString();

            // The E15 check matches the substring anywhere in the id. Both branches load the same
            // sprite and format the count the same way; they differ only in the name suffix.
            if (code.id.IndexOf("E15") == -1)
            {
                // The asset key uses the first three characters of the id as its bundle part, so
                // an id shorter than three characters makes Substring throw. Example: E15-02 gives
                // itemresource@E15:E15-02.
                icon.sprite = AssetLoad.Load<Sprite>("itemresource@" + code.id.Substring(0, 3) + ":" + code.id);
                text.text = code.name;
                // Counts of 1 or less show nothing; a count of 5 shows x5.
                count.text = code.count <= 1 ? string.Empty : "x" + code.count.ToString();
            }
            else
            {
                icon.sprite = AssetLoad.Load<Sprite>("itemresource@" + code.id.Substring(0, 3) + ":" + code.id);
                text.text = code.name + "のラグナ";
                count.text = code.count <= 1 ? string.Empty : "x" + code.count.ToString();
            }

        }

        /// <summary>
        /// Returns the table value for an id, and 0 for a null id or any id not in the table.
        /// Example: E15-10 maps to 9, since each entry is one below the id's number; E15-01 and
        /// E15-42 return 0.
        /// </summary>
        int GetRagna(string id)
        {
            if (id == null)
            {
                return 0;
            }

            // Capacity 40 matches the forty entries, E15-02 through E15-41.
            if (cbk == null)
            {
                cbk = new Dictionary<string, int>(40);
                cbk.Add("E15-02", 1);
                cbk.Add("E15-03", 2);
                cbk.Add("E15-04", 3);
                cbk.Add("E15-05", 4);
                cbk.Add("E15-06", 5);
                cbk.Add("E15-07", 6);
                cbk.Add("E15-08", 7);
                cbk.Add("E15-09", 8);
                cbk.Add("E15-10", 9);
                cbk.Add("E15-11", 10);
                cbk.Add("E15-12", 11);
                cbk.Add("E15-13", 12);
                cbk.Add("E15-14", 13);
                cbk.Add("E15-15", 14);
                cbk.Add("E15-16", 15);
                cbk.Add("E15-17", 16);
                cbk.Add("E15-18", 17);
                cbk.Add("E15-19", 18);
                cbk.Add("E15-20", 19);
                cbk.Add("E15-21", 20);
                cbk.Add("E15-22", 21);
                cbk.Add("E15-23", 22);
                cbk.Add("E15-24", 23);
                cbk.Add("E15-25", 24);
                cbk.Add("E15-26", 25);
                cbk.Add("E15-27", 26);
                cbk.Add("E15-28", 27);
                cbk.Add("E15-29", 28);
                cbk.Add("E15-30", 29);
                cbk.Add("E15-31", 30);
                cbk.Add("E15-32", 31);
                cbk.Add("E15-33", 32);
                cbk.Add("E15-34", 33);
                cbk.Add("E15-35", 34);
                cbk.Add("E15-36", 35);
                cbk.Add("E15-37", 36);
                cbk.Add("E15-38", 37);
                cbk.Add("E15-39", 38);
                cbk.Add("E15-40", 39);
                cbk.Add("E15-41", 40);
            }

            int num;
            if (cbk.TryGetValue(id, out num))
            {
                // Each case returns the value it matched, so the result equals the table entry. A
                // value outside 1..40 would fall through to 0, but the table holds none.
                switch (num)
                {
                    case 1:
                        return 1;
                    case 2:
                        return 2;
                    case 3:
                        return 3;
                    case 4:
                        return 4;
                    case 5:
                        return 5;
                    case 6:
                        return 6;
                    case 7:
                        return 7;
                    case 8:
                        return 8;
                    case 9:
                        return 9;
                    case 10:
                        return 10;
                    case 11:
                        return 11;
                    case 12:
                        return 12;
                    case 13:
                        return 13;
                    case 14:
                        return 14;
                    case 15:
                        return 15;
                    case 16:
                        return 16;
                    case 17:
                        return 17;
                    case 18:
                        return 18;
                    case 19:
                        return 19;
                    case 20:
                        return 20;
                    case 21:
                        return 21;
                    case 22:
                        return 22;
                    case 23:
                        return 23;
                    case 24:
                        return 24;
                    case 25:
                        return 25;
                    case 26:
                        return 26;
                    case 27:
                        return 27;

                    case 28:
                        return 28;

                    case 29:
                        return 29;
                    case 30:
                        return 30;
                    case 31:
                        return 31;
                    case 32:
                        return 32;
                    case 33:
                        return 33;
                    case 34:
                        return 34;
                    case 35:
                        return 35;
                    case 36:
                        return 36;
                    case 37:
                        return 37;
                    case 38:
                        return 38;
                    case 39:
                        return 39;
                    case 40:
                        return 40;
                }
            }

            return 0;
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
