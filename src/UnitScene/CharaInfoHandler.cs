/*
 * Fills the character detail panel from the StatusData held by the base class. ViewData reads it
 * with GetData and writes the name, portrait, level, experience, vital and combat stats, six
 * attribute values, equipment, skills, units and comment into their controls. ViewClear hides or
 * empties those same controls, and a status with an empty name is treated as no character and
 * cleared. GetShiftIndex steps the shown character forward or back through a list, wrapping at the
 * ends, then stores the new one with SetDataStack and redraws.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CoreSystem;
using CoreSystem.Expander;
using System;

namespace UnitScene
{
    public class CharaInfoHandler : InfoHandlerBase
    {
        [SerializeField, SetComponent("panel")]
        private GameObject _panel = null;
        [SerializeField, SetComponent("panel/chara/name")]
        private ValueControl _name = null;
        [SerializeField, SetComponent("panel/chara/viewport/image")]
        private Image _charaimage = null;
        [SerializeField, SetComponent("panel/status/level")]
        private ValueControl _level = null;
        [SerializeField, SetComponent("panel/status/exp")]
        private ValueControl _exp = null;
        [SerializeField, SetComponent("panel/status/hp")]
        private ValueControl _hp = null;
        [SerializeField, SetComponent("panel/status/mp")]
        private ValueControl _mp = null;
        [SerializeField, SetComponent("panel/status/pow")]
        private ValueControl _pow = null;
        [SerializeField, SetComponent("panel/status/def")]
        private ValueControl _def = null;
        [SerializeField, SetComponent("panel/status/tec")]
        private ValueControl _tec = null;
        [SerializeField, SetComponent("panel/status/mnd")]
        private ValueControl _mnd = null;
        /// <summary>
        /// Indexed 0 to 5 by ViewData and ViewClear, one entry per value in the status attribute
        /// array.
        /// </summary>
        [SerializeField, SetComponent("panel/mate")]
        private ValueListControl _mats = null;
        [SerializeField, SetComponent("panel/skillList")]
        private SkillListHandler _skillList = null;
        [SerializeField, SetComponent("panel/comment")]
        private ValueControl _comment = null;
        [SerializeField, SetComponent("panel/equip")]
        private ShopScene.ItemImageBlockHandler _equip = null;
        [SerializeField, SetComponent("panel/unit")]
        private CharaUnitHandler _unitList = null;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public override void ViewData()
        {
            // When GetData returns null nothing is drawn or cleared, so the panel keeps whatever
            // it showed before.
            FunctionSets.StatusData sd = GetData<FunctionSets.StatusData>();
            if (sd != null)
            {
                // データあり
                if (!string.IsNullOrEmpty(sd.name))
                {
                    if (_name != null)
                    {
                        _name.text = sd.name;
                    }
                    // When sd.image is empty the portrait object is neither shown nor hidden here,
                    // so its previous state remains.
                    if (_charaimage != null && !StringExtensions.IsEmpty(sd.image))
                    {
                        _charaimage.gameObject.SetActive(true);
                        AssetBundleNames path = new AssetBundleNames(sd.image);
                        _charaimage.sprite = AssetLoad.Load<Sprite>(path);
                    }
                    if (_level != null)
                    {
                        _level.SetActive(true);
                        _level.value1 = sd.level.now;
                    }
                    if (_exp != null)
                    {
                        _exp.SetActive(true);
                        // Slots differ from hp and mp: next goes to value1, max to max1 and the
                        // current exp to value2.
                        _exp.value1 = sd.exp.next;
                        _exp.max1 = sd.exp.max;
                        _exp.value2 = sd.exp.now;
                    }
                    if (_hp != null)
                    {
                        _hp.SetActive(true);
                        _hp.value1 = sd.hp.now;
                        _hp.max1 = sd.hp.max;
                    }
                    if (_mp != null)
                    {
                        _mp.SetActive(true);
                        _mp.value1 = sd.mp.now;
                        _mp.max1 = sd.mp.max;
                    }
                    if (_pow != null)
                    {
                        _pow.SetActive(true);
                        // Each combat stat shows its base value in value1 and its bonus (add) in
                        // value2.
                        _pow.value1 = sd.pow.now;
                        _pow.value2 = sd.pow.add;
                    }
                    if (_def != null)
                    {
                        _def.SetActive(true);
                        _def.value1 = sd.def.now;
                        _def.value2 = sd.def.add;
                    }
                    if (_tec != null)
                    {
                        _tec.SetActive(true);
                        _tec.value1 = sd.tec.now;
                        _tec.value2 = sd.tec.add;
                    }
                    if (_mnd != null)
                    {
                        _mnd.SetActive(true);
                        _mnd.value1 = sd.mnd.now;
                        _mnd.value2 = sd.mnd.add;
                    }
                    // The count of six is fixed, so sd.attribute must hold at least six entries. A
                    // zero value draws gray and any nonzero value white; for example, attributes 3
                    // then 0 give white then gray.
                    for (int n=0; n<6; n++)
                    {
                        _mats[n].SetActive(true);
                        _mats[n].value1 = sd.attribute[n];
                        _mats[n].color = (sd.attribute[n] != 0)? Color.white : Color.gray;
                    }
                    if (_equip != null)
                    {
                        _equip.ViewData(sd.equip);
                    }
                    if (_skillList != null)
                    {
                        _skillList.ViewData(sd.skilllist);
                    }
                    if (_unitList != null)
                    {
                        _unitList.ViewData(sd.unitlist);
                    }
                    _comment.text = sd.comment;
                }
                else
                {
                    ViewClear();
                }
            }
        }

        /// <summary>
        /// Numeric controls are hidden rather than zeroed, and the equipment, skill and unit views
        /// are given null.
        /// </summary>
        public override void ViewClear()
        {
            if (_name != null)
            {
                _name.text = string.Empty;
            }
            if (_charaimage != null)
            {
                _charaimage.gameObject.SetActive(false);
            }
            if (_level != null)
            {
                _level.SetActive(false);
            }
            if (_exp != null)
            {
                _exp.SetActive(false);
            }
            if (_hp != null)
            {
                _hp.SetActive(false);
            }
            if (_mp != null)
            {
                _mp.SetActive(false);
            }
            if (_pow != null)
            {
                _pow.SetActive(false);
            }
            if (_def != null)
            {
                _def.SetActive(false);
            }
            if (_tec != null)
            {
                _tec.SetActive(false);
            }
            if (_mnd != null)
            {
                _mnd.SetActive(false);
            }
            for (int n = 0; n < 6; n++)
            {
                _mats[n].SetActive(false);
            }
            if (_equip != null)
            {
                _equip.ViewData(null);
            }
            if (_skillList != null)
            {
                _skillList.ViewData(null);
            }
            if (_unitList != null)
            {
                _unitList.ViewData(null);
            }
            _comment.text = string.Empty;
        }

        /// <summary>
        /// Does nothing unless a character is already stacked; n is the step added to the current
        /// position.
        /// </summary>
        public void GetShiftIndex(FunctionSets.StatusJunction.StatusDataList lst, int n)
        {
            if (Stack != null)
            {
                int nn = -1;
                // Null entries and entries with an empty id are skipped, so steps move only
                // between real characters. nn is the current character's position in this filtered
                // list, or -1 if it is absent.
                List<FunctionSets.StatusData> work = new List<FunctionSets.StatusData>();
                for (int i = 0; i < lst.Count; i++)
                {
                    if (lst[i] != null && !string.IsNullOrEmpty(lst[i].id))
                    {
                        // Matching uses StatusData's own Equals against the stacked object.
                        if (lst[i].Equals(Stack))
                        {
                            nn = work.Count;
                        }
                        work.Add(lst[i]);
                    }
                }
                if (work.Count == 0)
                {
                    return;
                }
                // With 4 entries, stepping 0 by -1 gives 3 and stepping 3 by +1 gives 0. If the
                // current character was not found, nn=-1, so n=1 lands on 0 and n=-1 gives -2,
                // which wraps to the last entry.
                nn += n;
                if (nn < 0)
                {
                    nn = work.Count - 1;
                }
                else if (nn >= work.Count)
                {
                    nn = 0;
                }
                // The new character replaces the stacked one first, so ViewData redraws from the
                // new base-class data.
                SetDataStack(work[nn]);
                ViewData();
            }
        }
    }
}
