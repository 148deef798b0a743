using UnityEngine;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// データステータスハンドラー
	/// </summary>
	public class DataStatusHandler : MonoBehaviour {
		[SerializeField]
		private ValueControl _data1;
		[SerializeField]
		private ValueControl _data2;

		/// <summary>
		/// Read-only, so callers can change the values but cannot replace the controls assigned in
		/// the inspector.
		/// </summary>
		public ValueControl data1 {
			get{
				return _data1;
			}
		}

		public ValueControl data2 {
			get{
				return _data2;
			}
		}

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
	}
}
