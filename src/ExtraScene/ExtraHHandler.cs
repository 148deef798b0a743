/*
 * Supplies the H-scene mode. On show it loads entries of type 2 and gives them to the shared
 * ExtraEventHandler. An entry counts as seen when CheckSceneLog2 accepts its scene ids, its first
 * id is "open", or debug switch 0 is on. The ident column holds semicolon-separated ids, which are
 * split before each check.
 */
using CoreSystem;
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace ExtraScene
{
    public class ExtraHHandler : CoreMonoBehaviour, IExtraEventHandler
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
            List<ExtraDataSet> _datas = ExtraSceneDatas.Instance.GetData(2);
            int[] a = GetCount(_datas);
            _ExtraEvent.SetData(_datas, a);
            _panel.SetActive(true);
        }

        public void OnHide()
        {
            IsShow = false;
            _panel.SetActive(false);
        }

        public int[] GetCount(List<ExtraDataSet> ex)
        {
            int[] n = new int[2];
            for (int i = 0; i < ex.Count; i++)
            {
                // The trailing separator is trimmed first, so "a;b;" gives {"a","b"}. Split always
                // returns at least one element, so nm[0] exists.
                var nm = ex[i].ident.TrimEnd(';').Split(';');
                if (SystemDataSet.Save.advDataControl.CheckSceneLog2(nm) || nm[0] == "open" || GameDatas.debugSwitch[0])
                {
                    // n[0] counts unlocked entries and n[1] counts all entries: 3 of 8 gives 37
                    // percent.
                    n[0]++;
                }
                n[1]++;
            }
            return n;
        }

        public ButtonDatas GetButtonDatas(int nx, List<ExtraDataSet> dat)
        {
            var a = new ButtonDatas();
            a.index = nx;
            a.exData = dat[nx];

            var d = dat[nx];

            var nm = d.ident.TrimEnd(';').Split(';');

            // Only the first id is stored as the ident.
            a.ident = nm[0];
            if (SystemDataSet.Save.advDataControl.CheckSceneLog2(nm) || nm[0] == "open" || GameDatas.debugSwitch[0])
            {
                a.file = d.thum;
                a.name = d.name;
                a.view = true;
            }
            else
            {
                a.file = string.Empty;
                a.name = string.Empty;
                a.view = false;
            }
            // H entries show no image count: now -1 keeps the slot's count text hidden.
            a.now = -1;
            a.max = 0;
            return a;
        }
    }
}
