/*
 * Renders one mission row in a simple list. OnDrawData receives the row's data and index, fills in
 * the name, category icon and deadline text, and disables the button for the currently selected
 * mission.
 */
using DG.Tweening.Core;
using UnityEngine;
using CoreSystem;
using DataSet;
using TMPro;
using UnityEngine.UI;
using CoreSystem.Expander;
using CoreSystem.UPersistentData;

namespace MissionScene {
	public class ListButtonHandler : CoreMonoBehaviour, ISimpleListExpander {
        [SerializeField] 
		[SetComponent("Panel")]
		private GameObject		_panel;
        [SerializeField] 
		[SetComponent("Panel/name")]
		private TextMeshProUGUI		_name;
        [SerializeField] 
		[SetComponent("Panel/cate")]
		private Image					_cate;
        [SerializeField] 
		private Sprite[]					_cates;
        [SerializeField] 
		[SetComponent("Panel/value")]
		private TextMeshProUGUI		_value;

        [SerializeField] 
		[SetComponent("this")]
        private ButtonExpander		_button;

		private void Awake() {
            
		}
		
		private void Start () {
            
        }
		
		private void Update () {
            
		}

		/// <summary>
		/// A null dat hides the panel and skips the filling. Otherwise dat must be a
		/// MissionDataSet, and its category must be a valid index into _cates. The button check
		/// runs only when a SimpleListBaseExpanderReciever is on this object.
		/// </summary>
		public void OnDrawData(object dat, bool en, int ix) {
            bool vl = (dat != null);
            _panel.SetActive(vl);

            if(vl == true) {
                MissionDataSet dt = (MissionDataSet)dat;

                if(GameDatas.debugSwitch[0] == true) {
                    _name.text = dt.ident + ":" + dt.name;
                }
                else {
                    _name.text = dt.name;
                }
                _cate.sprite = _cates[dt.category];
                _value.text = GetLimitStr(dt.limit , dt.advanceLimit);
            }

            var msk = GetComponent<SimpleListBaseExpanderReciever>();
            if(msk != null) {
                _button.SetInteractable(MissionControl.selectMission != msk.listIndex);
            }
        }
        /// <summary>
        /// Maps the limit code to display text: 0 gives the fixed no-limit label, -1 uses the
        /// supplied ad text, and any other value n, for example 3, becomes "3章終了".
        /// </summary>
        public string GetLimitStr(int ix , string ad) {
            string wk_str;
            switch(ix) {
                case 0:
                    wk_str = string.Format("期限無し");
                    break;
                case -1:
                    wk_str = ad;
                    break;
                default:
                    wk_str = StringExtensions.Params("{0}章終了", ix);
                    break;
            }
            return wk_str;
        }
	}
}
