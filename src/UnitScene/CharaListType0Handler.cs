/*
 * Shows a character's HP and MP as current over max, the level, experience, and six material
 * values. Each control is optional except the material array.
 */
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラクターリストタイプ［HP MP 素材］
	/// </summary>
	public class CharaListType0Handler : CoreMonoBehaviour {
		[SerializeField, SetComponent("level")]
		private ValueControl _level;
		[SerializeField, SetComponent("exp")]
		private ValueControl _exp;
		[SerializeField, SetComponent("hp")]
		private ValueControl _hp;
		[SerializeField, SetComponent("mp")]
		private ValueControl _mp;
		[SerializeField, SetComponent("mats/mat{0}", 6)]
		private ValueControl[] _mats;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		// データとビューを結びつける
		public void ViewData(StatusData sd) {
			if(sd != null) {
				// 体力
				if(_hp != null) {
					// value1 and max1 together form a current over max pair.
					_hp.value1 = sd.hp.now;
					_hp.max1 = sd.hp.max;
				}
				// 集中力
				if(_mp != null) {
					_mp.value1 = sd.mp.now;
					_mp.max1 = sd.mp.max;
				}
				// レベル
				if(_level != null) {
					_level.value1 = sd.level.now;
				}
				// 経験値
				if(_exp != null) {
					// Experience is split over three fields: value1 takes next, max1 takes max and
					// value2 takes now.
					_exp.value1 = sd.exp.next;
					_exp.max1 = sd.exp.max;
					_exp.value2 = sd.exp.now;
				}
				// 素材表示
				if(_mats.Length > 0) {
					// Exactly six entries are read from attribute and written to six controls
					// whenever the array is non-empty.
					for(int i=0; i<6; i++) {
						_mats[i].value1 = sd.attribute[i];
					}
				}
			}
		}
	}
}
