/*
 * Fans out settings to a group of ValueControl components so they can be driven as one. Each
 * write-only property loops over the array and assigns the same value to every non-null entry,
 * which skips empty inspector slots. Nothing is read back, so the individual controls hold the
 * state. The label is only exposed, never written here.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

namespace CoreSystem.Expander
{
    public class ValueJointControl : MonoBehaviour
    {
		[SerializeField]private TextMeshProUGUI _label;
		[SerializeField]private ValueControl[] _value;

		public TextMeshProUGUI label{
			get{return _label;}
		}


		public ValueControl[] values{
			get{return _value;}
		}


		public ValueControl this[int index]{
			get{return _value[index];}
		}


		/// <summary>
		/// These properties have setters only, so callers read a single control through the indexer
		/// or values.
		/// </summary>
		public double value1{
			set{
				for(int i=0; i<_value.Length; i++)
				{
					if(_value[i] != null)
					{
						_value[i].value1 = value;
					}
				}
			}
		}



		public double max1{
			set{
				for(int i=0; i<_value.Length; i++)
				{
					if(_value[i] != null)
					{
						_value[i].max1 = value;
					}
				}
			}
		}



		public double min1{
			set{
				for(int i=0; i<_value.Length; i++)
				{
					if(_value[i] != null)
					{
						_value[i].min1 = value;
					}
				}
			}
		}

		public double value2{
			set{
				for(int i=0; i<_value.Length; i++)
				{
					if(_value[i] != null)
					{
						_value[i].value2 = value;
					}
				}
			}
		}



		public double max2{
			set{
				for(int i=0; i<_value.Length; i++)
				{
					if(_value[i] != null)
					{
						_value[i].max2 = value;
					}
				}
			}
		}



		public double min2{
			set{
				for(int i=0; i<_value.Length; i++)
				{
					if(_value[i] != null)
					{
						_value[i].min2 = value;
					}
				}
			}
		}


		public string text{
			set{
				for(int i=0; i<_value.Length; i++)
				{
					if(_value[i] != null)
					{
						_value[i].text = value;
					}
				}
			}
		}




		void Start () {
		}

		void Update () {
		}
	}
}
