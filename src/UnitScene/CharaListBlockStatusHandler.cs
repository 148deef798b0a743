/*
 * Writes a character's portrait, name and the current values of the pow, def, tec and mnd stats
 * into their bound controls. Each control is optional and skipped when unbound.
 */
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using TMPro;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラクターリストステータス
	/// </summary>
	public class CharaListBlockStatusHandler : CoreMonoBehaviour {
		[SerializeField, SetComponent("chara")]
		private CharaSingleHandler _char;
		[SerializeField, SetComponent("name")]
		private ValueControl _name;
		[SerializeField, SetComponent("pow")]
		private ValueControl _pow;
		[SerializeField, SetComponent("def")]
		private ValueControl _def;
		[SerializeField, SetComponent("tec")]
		private ValueControl _tec;
		[SerializeField, SetComponent("mnd")]
		private ValueControl _mnd;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		// 情報を表示する
		public void ViewData(StatusData sd) {
			// With null data nothing is touched, so the controls keep whatever they showed before.
			if(sd != null) {
				if(_char != null) {
					_char.ViewData(sd);
				}
				if(_name != null) {
					_name.text = sd.name;
				}
				if(_pow != null) {
					// Only the now part of each stat is shown, not any maximum.
					_pow.value1 = sd.pow.now;
				}
				if(_def != null) {
					_def.value1 = sd.def.now;
				}
				if(_tec != null) {
					_tec.value1 = sd.tec.now;
				}
				if(_mnd != null) {
					_mnd.value1 = sd.mnd.now;
				}
			}
		}
	}
}
