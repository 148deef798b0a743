/*
 * Cycles a displayed multiplier through a fixed set of integer values each time the sibling
 * ButtonExpander is clicked. The label shows the current entry prefixed with x, count reads the
 * selected value, and listeners on the draw event are told after each click.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace CoreSystem.Expander
{
	[System.Serializable]
	public class ValueCountUpControlEvent : UnityEvent
	{

	}

    [AddComponentMenu("Core/Value/ValueCountUpControl")]
    [DisallowMultipleComponent]
    public class ValueCountUpControl : MonoBehaviour
    {
		[SerializeField]private int _index = 0;
		[SerializeField]private TextMeshProUGUI label;
		[SerializeField]private ValueCountUpControlEvent _OnDrawEvent;


		[SerializeField]private int[] values = new int[3];

        public int index{
			get{return _index;}
			set{SetIndex(value);}
		}


		public int count{
			get{return values[index];}
		}


        private void Awake()
        {
		}

		private void Start(){

			this.GetComponent<ButtonExpander>().AddClick(OnShiftValue);

		}


		public void DrawUpdate()
		{
			label.text = "x" + values[_index];
		}

        public void SetIndex(int n)
        {
			_index = n;

			// Indices past the array are clamped to the last entry before the label is redrawn.
			if(_index >= values.Length)
			{
				_index = values.Length-1;
			}

			DrawUpdate();
		}


		public void OnShiftValue(ButtonEventData e){

			_index ++;

			// Wraps back to the first entry: with three values, index 2 becomes 3 and then 0.
			if(_index >= values.Length)
			{
				_index = 0;
			}

			DrawUpdate();

			if(_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke();
			}
		}



	}
}
