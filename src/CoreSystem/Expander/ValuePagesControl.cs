/*
 * Implements a page selector. The base class routes the page and max properties through virtual
 * methods that do nothing by default. The derived control stores the page, clamps or wraps it
 * within the page count, and shows it on a label. Up and down buttons wired in Start step the
 * page, redraw, and raise the draw event with the new zero-based page.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Value/ValuePagesControl")]
    [DisallowMultipleComponent]
    public class ValuePagesBaseControl : MonoBehaviour
    {
		[System.Serializable]
		public class ValuePagesControlEvent : UnityEvent<int>
		{
		}

		[SerializeField]protected ValuePagesControlEvent _OnDrawEvent;

		public int max{
			get{return GetMax();}
			set{SetMax(value);}
		}


		public int page{
			get{return GetPage();}
			set{SetPage(value);}
		}



        private void Awake()
        {
		}

		private void Start(){
		}


		public virtual int GetMax()
		{
			return 0;
		}


		public virtual int GetPage()
		{
			return 0;
		}


		public virtual void SetMax(int n)
		{
		}


		public virtual void SetPage(int n)
		{
		}
    }


    [AddComponentMenu("Core/Value/ValuePagesControl")]
    [DisallowMultipleComponent]
    public class ValuePagesControl : ValuePagesBaseControl
    {
		[SerializeField]private int _max;
		[SerializeField]private int _page;
		[SerializeField]private bool _loop;
		[SerializeField]private bool _single;
		[SerializeField]private TextMeshProUGUI _label;
		[SerializeField]private ButtonExpander _upbutton;
		[SerializeField]private ButtonExpander _downbutton;


        private void Awake()
        {
		}

		private void Start(){

			_upbutton.AddClick(OnUpValue);
			_downbutton.AddClick(OnDownValue);
		}


		public void DrawUpdate()
		{
			if(_single){
				// Pages are shown one-based: page 0 with max 5 reads 1, or 1/5 when single is off.
				_label.text = string.Format("{0}", _page + 1);
			}else{
				_label.text = string.Format("{0}/{1}", _page + 1, _max);
			}
		}


		public override int GetMax()
		{
			return _max;
		}


		public override int GetPage()
		{
			return _page;
		}


		public override void SetMax(int n)
		{
			_max = n;

			// Lowering max pulls the page back inside it, e.g. page 7 with a new max of 5 becomes
			// 4; a page already in range is kept.
			if(_page >= _max)
			{
				_page = _max - 1;
			}

			DrawUpdate();
		}

		/// <summary>
		/// Unlike the button handlers, setting the page from code redraws but does not raise the
		/// draw event.
		/// </summary>
		public override void SetPage(int n)
		{
			_page = n;

			_page = GetLimited(_page);

			DrawUpdate();
		}

		private void SetButton(int n)
		{
			_upbutton.SetButtonDisable();
			_downbutton.SetButtonDisable();
		}


		private int GetLimited(int ret)
		{
			// With loop on and max 5, 5 wraps to 0 and -1 to 4; with loop off they stop at 4 and
			// 0.
			if(_loop)
			{
				if(ret >= _max){
					ret = 0;
				}else if(ret < 0){
					ret = _max - 1;
				}
			}else{
				if(ret >= _max){
					ret = _max-1;
				}else if(ret < 0){
					ret = 0;
				}
			}

			return ret;
		}





		public void OnUpValue(ButtonEventData e){

			_page ++;

			_page = GetLimited(_page);

			DrawUpdate();

			if(_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke(_page);
			}
		}

		public void OnDownValue(ButtonEventData e){

			_page --;

			_page = GetLimited(_page);

			DrawUpdate();

			if(_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke(_page);
			}
		}

    }
}
