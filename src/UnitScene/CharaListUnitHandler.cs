using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラクターリストユニットハンドラー
	/// </summary>
	public class CharaListUnitHandler : CoreMonoBehaviour {
		[SerializeField, SetComponent("Block{0}", 4)]
		private UnitListBlockCharaHandler[] _unitList;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		public void ViewData(StatusData sd) {
			if(sd != null) {
				// Always four slots; slots past the unit count get null so earlier units are
				// cleared.
				for(int i=0; i<4; i++) {
					if(i < sd.unitlist.Count) {
						_unitList[i].SetData(sd.unitlist[i]);
					}
					else {
						_unitList[i].SetData(null);
					}
				}
			}
		}
	}
}
