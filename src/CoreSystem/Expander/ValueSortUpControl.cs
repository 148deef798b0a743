/*
 * Cycles a sort button through pairs of key and direction packed into one index: index / 2 picks
 * the key name, and an even index means ascending. Each click advances the index, wrapping at
 * twice _count. It then redraws the arrows and the label looked up through TextResource, and
 * raises _OnDrawEvent with the new index. The index is kept in PlayerPrefs when _sid is set and in
 * _index otherwise. Awake must build the key names before max, DrawUpdate or SetIndex is used.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValueSortUpControl")]
	public class ValueSortUpControl : ValueSavedBaseControl
	{
		/// <summary>
		/// Key names are _name plus the position, e.g. _name "sort" with _count 2 gives "sort0" and
		/// "sort1".
		/// </summary>
		private string[] values;

		[SerializeField] private GameObject[] arrow;
		[SerializeField] private int _index = 0;

		[SerializeField] private TextMeshProUGUI label;
		[SerializeField] private string _file;
		[SerializeField] private string _name;

		[SerializeField] private OnDrawEvent _OnDrawEvent;

		[SerializeField] private int _count = 2;

		protected override string _key { get { return "ValueSortUpControl_"; } }

		//=========================================================================
		private int max { get { return values.Length * 2; } }

		//=========================================================================
		public int index
		{
			get
			{
				// Seeding "0" first means int.Parse sees a stored value rather than PlayerPrefs'
				// empty fallback.
				if(!string.IsNullOrEmpty(_sid))
				{
					//値チェック
					CheckSave("0");
					return int.Parse(GetSave());
				}

				return _index;
			}
			set
			{
				if(!string.IsNullOrEmpty(_sid))
				{
					SetSave(value.ToString());
				}
				else
				{
					_index = value;
				}
			}
		}

		//=========================================================================
		public int indexs {
			get {
				var ind = 0;
				if (index > 0)
				{
					// Index 5 gives key 2, and because 5 is odd, the direction is descending.
					ind = (int)Mathf.Floor(index / 2);
				}
				return ind; 
			}
		}

		//=========================================================================
		public bool up { get { return (index % 2) == 0; } }

		//=========================================================================
		private void Awake()
		{
			values = new string[_count];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = _name + i;
			}
		}

		//=========================================================================
		private void Start()
		{
			GetComponent<ButtonExpander>().AddClick(OnShiftValue);
            DrawUpdate();
		}

		//=========================================================================
		public void DrawUpdate()
		{
			if (arrow.Length > 0)
			{
				// arrow[0] marks ascending and arrow[1] marks descending, so an array that is not
				// empty needs both entries.
				arrow[0].SetActive(index % 2 == 0);
				arrow[1].SetActive(index % 2 == 1);
			}

			var ind = 0;
			if (index > 0)
			{
				ind = (int)Mathf.Floor(index / 2);
			}

			label.text = TextResource.Get(_file, values[ind], false);
		}

		//=========================================================================
		public void SetIndex(int n)
		{
			index = n;

			// Only the upper end is clamped: with _count 2, max is 4, and SetIndex(9) stores 3.
			if (index >= max)
			{
				index = max - 1;
			}

			DrawUpdate();
		}

		//=========================================================================
		public void OnShiftValue(ButtonEventData e)
		{
			index += 1;

			// With max 4, successive clicks run 0, 1, 2, 3, 0.
			if (index >= max)
			{
				index = 0;
			}

			DrawUpdate();

			if(_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke(index);
			}
		}

		//=========================================================================
		[System.Serializable]
		public class OnDrawEvent : UnityEvent<int> { }
	}
}
