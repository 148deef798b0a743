/*
 * Shows one heroine slot of the mission screen. SetData stores the object in ExpanderData and
 * UpdateDraw reads it back as HeroineData, so SetData must come first. Awake resets the texts and
 * values to zero.
 */
namespace MissionScene
{
	using CoreSystem;
	using CoreSystem.Expander;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.EventSystems;
	using UnityEngine.Events;
	using DataSet;
	using MovingSystem;

	public class MissionUnitInfoHandler : CoreMonoBehaviour
	{
		[SerializeField, SetComponent("panel")]
		private GameObject _panel;

		[SerializeField, SetComponent("panel/name")]
		private ValueControl _name;

		[SerializeField, SetComponent("panel/Image")]
		private Image _image;

		[SerializeField, SetComponent("panel/values{0}", 2)]
		private ValueControl[] _values;

		[SerializeField, SetComponent("panel/lp")]
		private ValueControl _lp;

		[SerializeField, SetComponent("this")]
		private ExpanderData _data;

		public ExpanderData data { 
			get {
				return _data;
}
		}

		#region MonoBehaviour
		private void Awake()
		{
			ResetDraw();
		}

		private void Start()
		{
		}

		private void Update()
		{
		}
		#endregion

		public void PanelActive(bool b)
		{
			_panel.SetActive(b);
		}

		public void SetData(object o)
		{
			_data.Set(o);
		}

		public void UpdateDraw()
		{
			var h = _data.Get <HeroineData>();
			_name.text = h.name;
			_image.sprite = AssetLoad.Resource <Sprite>("chip_face_mam_216:{0}".Params(h.listImage));
			_values[0].value1 = h.spawns.count;
			_values[1].value1 = h.love;
			// The lp control gets the current point value and its maximum from spawns.
			_lp.value1 = h.spawns.pointNow;
			_lp.max1 = h.spawns.pointMax;
		}

		/// <summary>
		/// Clears the texts and numbers but leaves the image sprite as it was.
		/// </summary>
		public void ResetDraw()
		{
			_name.text =  string.Empty;
			_values[0].value1 = 0;
			_values[1].value1 = 0;
			_lp.value1 = 0;
			_lp.max1 = 0;
		}
	}

}
