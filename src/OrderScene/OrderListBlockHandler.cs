/*
 * Draws one row of the order list. SetData shows the order's category icon, name and advanceLimit
 * text and stores the order in ExpanderData, or hides the row for null. A selection is forwarded
 * to the nearest parent IListBlock.
 */
namespace OrderScene
{
	using CoreSystem;
	using CoreSystem.Expander;
	using DataSet;
	using FunctionSets;
	using UnityEngine;
	using UnityEngine.UI;

	public class OrderListBlockHandler : CoreMonoBehaviour
	{
		[SerializeField]
		private IListBlock _parent;
		[SerializeField, SetComponent("panel")]
		private GameObject _panel;
		[SerializeField, SetComponent("panel/name")]
		private ValueControl _name;
		[SerializeField, SetComponent("panel/cate")]
		private Image _cate;
		[SerializeField, SetComponent("panel/value")]
		private ValueControl _value;
		[SerializeField]
		private OrderImageObject _cates;
		[SerializeField, SetComponent("this")]
		private ExpanderData _expanderData;

		#region MonoBehaviour
		private void Start()
		{
		}

		private void Update()
		{
		}
		#endregion

		public void SetData(MissionsData obj)
		{
			if (obj != null) {
				_expanderData.Set(obj);
				_cate.sprite = _cates.sprites[obj.category];
				_name.text = obj.name;
				// Shows advanceLimit as it is, whereas the list button picks its text by limit.
				_value.text = obj.advanceLimit;
				_panel.SetActive(true);
			} else {
				_expanderData.Set(null);
				_panel.SetActive(false);
			}
		}

		public void OnSelect(ButtonEventData e)
		{
			if (_parent == null) {
				// Looked up on the first select and cached, when it is not set in the Inspector.
				_parent = GetComponentInParent<IListBlock>();
			}
			_parent.OnSelect(e);
		}

		public void OnDoubleClick(ButtonEventData e)
		{
		}
	}
}
