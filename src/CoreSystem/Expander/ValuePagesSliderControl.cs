/*
 * Drives a page selector from a Unity Slider: the slider's maxValue is the last page index and its
 * value is the current page, both read back as ints. SetMax and SetPage write to the slider and
 * redraw. Start hooks OnValue to the slider's change callback, so drags also redraw and raise the
 * inherited _OnDrawEvent with the page number. DrawUpdate shows or hides the arrows and sizes the
 * handle to one page's share of the slider height.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValuePagesSliderControl")]
	public class ValuePagesSliderControl : ValuePagesBaseControl
	{
		[SerializeField] private Slider _slider;

		[SerializeField] private GameObject _ArrowUp;
		[SerializeField] private GameObject _ArrowDown;

		[SerializeField]
		private RectTransform handleArea;

		[SerializeField]
		private RectTransform handle;

		//=========================================================================
		private void Awake()
		{
		}

		//=========================================================================
		private void Start()
		{
			// The slider raises onValueChanged when its value changes from code too, so a SetPage
			// that moves the value also reaches OnValue and the event.
			_slider.onValueChanged.AddListener(OnValue);
		}

		//=========================================================================
		public void DrawUpdate()
		{
			// The up arrow shows only when the current page is not page 0 and more than one page
			// exists.
			if(_ArrowUp != null) _ArrowUp.SetActive(_slider.value != 0 && _slider.maxValue != 0);
			// The down arrow hides only on the last page, e.g. maxValue 3 with value 3.
			if(_ArrowDown != null) _ArrowDown.SetActive(_slider.value >= 0 && _slider.value != _slider.maxValue);

			if(handleArea != null && handle != null)
			{
				if (_slider.maxValue > 0)
				{
					this.handle.gameObject.SetActive(true);

					var sd = _slider.GetComponent<RectTransform>();
					var sf = sd.sizeDelta;
					// This is one page's share of the slider height. A height of 300 with maxValue
					// 2 gives 3 pages and a handle 100 high, and the handle area shrinks to 200 so
					// the handle stays inside the slider.
					var ha = sf.y / ((int)_slider.maxValue + 1f);
					var hx = new Vector2(this.handle.sizeDelta.x, ha);
					var rx = new Vector2(this.handleArea.sizeDelta.x, sd.sizeDelta.y - hx.y);
					this.handle.sizeDelta = hx;
					this.handleArea.sizeDelta = rx;
				}
				else
				{
					this.handle.gameObject.SetActive(false);
				}
			}
		}

		//=========================================================================
		public override int GetMax()
		{
			return (int)_slider.maxValue;
		}

		//=========================================================================
		public override int GetPage()
		{
			return (int)_slider.value;
		}

		//=========================================================================
		public override void SetMax(int n)
		{
			_slider.maxValue = (float)n;
			DrawUpdate();
		}

		//=========================================================================
		public override void SetPage(int n)
		{
			_slider.value = (float)n;
			DrawUpdate();
		}

		//=========================================================================
		public void OnValue(float e)
		{
			DrawUpdate();

			if (_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke((int)_slider.value);
			}
		}
	}
}
