/*
 * Shows a character's unit list in four fixed slots, copying each unit into the slot's
 * ExpanderData and view, and checks whether any slot holds a given object.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラのユニットリストハンドラー
	/// </summary>
	public class CharaUnitHandler : CoreMonoBehaviour {
		[SerializeField, SetComponent("Block{0}", 4)]
		private UnitListBlockCharaHandler[] _unitList;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		/// <summary>
		/// Slot i shows entry i while i is less than the list count; with 2 units, slots 0 and 1
		/// are filled and slots 2 and 3 are cleared. A null list clears all four.
		/// </summary>
		public void ViewData(List<StatusData> sd) {
			if(sd != null) {
				for(int i=0; i<4; i++) {
					if(i < sd.Count) {
						// The ExpanderData is set before SetData, so the slot's stored data and
						// its view show the same unit.
						if(_unitList[i].expanderData != null) {
							_unitList[i].expanderData.Set(sd[i]);
						}
						_unitList[i].SetData(sd[i]);
					}
					else {
						if(_unitList[i].expanderData != null) {
							_unitList[i].expanderData.Clear();
						}
						_unitList[i].SetData(null);
					}
				}
			}
			else {
				ViewClear();
			}
		}

		public void ViewClear() {
			for(int i=0; i<4; i++) {
				_unitList[i].SetData(null);
				if(_unitList[i].expanderData != null) {
					_unitList[i].expanderData.Clear();
				}
			}
		}

		public bool CheckData(object stack) {
			bool statu = false;
			// Returns true if any slot's UnitSetInfoReceiver reports that its data equals stack;
			// once one has matched, later slots are not checked. Slots without a receiver count as
			// no match.
			for(int i=0; i<4; i++) {
				UnitSetInfoReceiver usi = _unitList[i].GetComponent<UnitSetInfoReceiver>();
				if(usi != null) {
					if(!statu)
						statu = usi.CheckEqualsStack(stack, usi.Data);
				}
			}
			return statu;
		}
	}
}
