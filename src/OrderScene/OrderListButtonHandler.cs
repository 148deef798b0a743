/*
 * Draws a list row for ISimpleListExpander. A null entry hides the panel; otherwise the row shows
 * the order name, its category icon and a limit text. With debug switch 0 on, the name is prefixed
 * with the ident.
 */
namespace OrderScene
{
	using CoreSystem;
	using CoreSystem.Expander;
	using DataSet;
	using FunctionSets;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;

	public class OrderListButtonHandler : CoreMonoBehaviour, ISimpleListExpander
	{

		[SerializeField, SetComponent("Panel") ]
		private GameObject _panel;

		[SerializeField, SetComponent("Panel/name") ]
		private TextMeshProUGUI _name;

		[SerializeField, SetComponent("Panel/cate") ]
		private Image _cate;

		[SerializeField]
		private OrderImageObject _cates;

		[SerializeField, SetComponent("Panel/value") ]
		private TextMeshProUGUI _value;

		[SerializeField, SetComponent("this") ]
		private ButtonExpander _button;

		#region MonoBehaviour
		private void Awake()
		{
		}
        
		private void Start()
		{
          
		}
        
		private void Update()
		{
		}
		#endregion

		public void OnDrawData(object dat, bool en, int ix)
		{
			bool isactive = dat != null;
			_panel.SetActive(isactive);
			if(isactive) {
				MissionsData md = (MissionsData)dat;
				if(GameDatas.debugSwitch[0]) {
					_name.text = md.ident + ":" + md.name;
				} else {
					_name.text = md.name;
				}
				_cate.sprite = _cates.sprites[md.category];
				_value.text = GetLimitStr(md.limit, md.advanceLimit);
			}
			var exd = GetComponent <SimpleListBaseExpanderReciever>();
		}

		/// <summary>
		/// Uses the same mapping as the mission info panel: -1 gives the order's advanceLimit text,
		/// 0 the no-limit text, and, for example, 2 the chapter-end text for chapter 2.
		/// </summary>
		public string GetLimitStr(int ix, string ad)
		{
			switch(ix)
			{
			case -1:
				return ad;
			case 0:
				return "期限無し";
			default:
				return "{0}章終了".Params(ix);
			}
		}
	}


}
