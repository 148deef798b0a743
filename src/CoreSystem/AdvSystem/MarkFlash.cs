/*
 * Makes a UI Image blink by moving its alpha between _min and _max along a sine wave whose rate is
 * _speed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem {
	/// <summary>
	/// 点滅マーク
	/// </summary>
	public class  MarkFlash : MonoBehaviour {
		[SerializeField]
		private Image _target;
		
		[SerializeField]
		private float _min;
		[SerializeField]
		private float  _speed = 1;
		[SerializeField]
		private float  _max = 1;

		private float  _time = 1;

		/// <summary>
		/// スタート処理
		/// </summary>
		void Start () {
		}

		/// <summary>
		/// 使用可能処理
		/// </summary>
		void OnEnable () {
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		void Update () {
			_time += Time.deltaTime * _speed;

			Color getColor = _target.color;

			// The sine is mapped from -1..1 into 0..1 for the lerp.
			getColor.a = Mathf.Lerp (_min, _max, Mathf.Sin(_time) * 0.5f + 0.5f);

			_target.color = getColor;

			// Wrapping at 3000 keeps the accumulated time from growing without bound.
			if (_time > 3000) {
				_time = 0;
			}

		}
	}
}
