/*
 * Supplies the CG mode. On show it loads entries of type 0 and sums unlocked and total image
 * counts for the percentage. It then hands the list to the ExtraEventHandler on the same object,
 * which calls back into GetButtonDatas for each visible slot.
 */
using CoreSystem;
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace ExtraScene
{
    public class ExtraCgHandler : CoreMonoBehaviour, IExtraEventHandler
    {

        [SerializeField]
        [SetComponent("panel")]
        GameObject _panel;

        [SerializeField]
        [SetComponent("this")]
        ExtraEventHandler _ExtraEvent;

        private void Awake()
        {
            _panel.SetActive(false);
        }

        private void Start()
        {
        }

        void Update()
        {
        }

        public void OnShowHide(bool b)
        {
            if (b)
            {
                OnShow();
            }
            else
            {
                OnHide();
            }
        }

        public void OnShow()
        {
            IsShow = true;
            List<ExtraDataSet> _datas = ExtraSceneDatas.Instance.GetData(0);
            int[] a = GetCount(_datas);
            _ExtraEvent.SetData(_datas, a);
            _panel.SetActive(true);
        }
        public void OnHide()
        {
            IsShow = false;
            _panel.SetActive(false);
        }

        /// <summary>
        /// n[0] sums the logged images per entry and n[1] sums each entry's non-empty data count:
        /// entries with 2 of 4 and 1 of 3 images seen give {3, 7}.
        /// </summary>
        public int[] GetCount(List<ExtraDataSet> da)
        {
            int[] n = new int[2];
            for (int i = 0; i < da.Count; i++)
            {
                var ident = da[i].ident;
                n[0] += SystemDataSet.Save.advDataControl.GetImageLogCount(ident);
                n[1] += da[i].dataCount;
            }
            return n;
        }

        public ButtonDatas GetButtonDatas(int nx, List<ExtraDataSet> dat)
        {
            var a = new ButtonDatas();
            a.index = nx;
            a.exData = dat[nx];
            var d = dat[nx];
            a.ident = d.ident;

            // An entry is viewable when its image log check passes, its ident is "open", or debug
            // switch 0 is on; only then is the thumbnail set.
            if (SystemDataSet.Save.advDataControl.CheckImageLog2(d.ident)
                              || d.ident == "open"
                              || GameDatas.debugSwitch[0])
            {
                a.file = d.thum;
                a.view = true;
            }
            else
            {
                a.file = string.Empty;
                a.view = false;
            }
            // Debug switch 1 reports every image as seen. name is never set here, so the hover
            // title stays empty for CG entries.
            if (GameDatas.debugSwitch[1])
            {
                a.now = d.dataCount;
            }
            else
            {
                a.now = SystemDataSet.Save.advDataControl.GetImageLogCount(d.ident);
            }
            a.max = d.dataCount;
            return a;
        }
    }
}
