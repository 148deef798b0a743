/*
 * Fills the extra scene list. OnShow takes entry list 1 from ExtraSceneDatas, counts how many
 * entries are unlocked and hands the list and counts to ExtraEventHandler. GetButtonDatas builds
 * the display data for one entry. An entry counts as unlocked when the save's scene log matches
 * its semicolon-separated ident, when the first part is "open", or when debugSwitch[0] is set.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using System.Collections.Generic;

namespace ExtraScene
{
    public class ExtraAllHandler : CoreMonoBehaviour, IExtraEventHandler
    {
        [SerializeField]
        [SetComponent("panel")]
        private GameObject _panel;
        [SerializeField]
        [SetComponent("this")]
        private ExtraEventHandler _ExtraEvent;

        // Use this for initialization
        void Awake()
        {
            _panel.SetActive(false);
        }

        void Start()
        {
        }
        // Update is called once per frame
        void Update()
        {

        }
        //===============================================================================
        //
        //===============================================================================
        public void OnShowHide(bool b)
        {
            if (b) OnShow(); else OnHide();
        }
        //===============================================================================
        //
        //===============================================================================
        public void OnShow()
        {
            IsShow = true;
            //----------------------------------------------------------
            var exdata = ExtraSceneDatas.Instance.GetData(1);      // データ取得
            int[] count = GetCount(exdata);
            _ExtraEvent.SetData(exdata, count);                            // データ設定

            _panel.SetActive(true);
        }

        //===============================================================================
        //
        //===============================================================================
        public void OnHide()
        {
            IsShow = false;
            _panel.SetActive(false);
        }

        public int[] GetCount(List<DataSet.ExtraDataSet> ex)
        {
            // re[0] is the unlocked count and re[1] the total; for example, three entries with one
            // unlocked give {1, 3}.
            var re = new int[2];
            for(var i = 0;i < ex.Count;i++)
            {
                // Trailing semicolons are trimmed before splitting, so "a;b;" yields {"a", "b"}.
                var vl = ex[i].ident.TrimEnd(new char[] { ';' }).Split(new char[] { ';' });

                if (SystemDataSet.Save.advDataControl.CheckSceneLog2(vl) || vl[0] == "open" || GameDatas.debugSwitch[0])
                {
                    re[0]++;
                }
                re[1]++;
            }
            return re;
        }

        public ButtonDatas GetButtonDatas(int nx, List<DataSet.ExtraDataSet> dat)
        {
            var data = new ButtonDatas();
            // Locked entries keep their index, entry and first ident part, but get an empty file
            // and name and view set to false.
            data.index = nx;
            data.exData = dat[nx];

            var item = dat[nx];
            {
                string[] m = item.ident.TrimEnd(new char[] { ';' }).Split(new char[] { ';' });
                data.ident = m[0];
                if (SystemDataSet.Save.advDataControl.CheckSceneLog2(m) || m[0] == "open" || GameDatas.debugSwitch[0])
                {
                    data.file = item.thum;
                    data.name = item.name;
                    data.view = true;
                }
                else
                {
                    data.file = string.Empty;
                    data.name = string.Empty;
                    data.view = false;
                }
                data.now = -1;
                data.max = 0;
            }
            return data;
        }

    }
}
