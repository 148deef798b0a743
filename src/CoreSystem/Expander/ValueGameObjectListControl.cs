/*
 * Holds an inspector-set array of GameObjects and lets callers pull components from them. GetList
 * collects only the components it finds, so list positions need not match the array, while
 * GetValueControl keeps one slot per object.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Value/ValueGameObjectListControl")]
    [DisallowMultipleComponent]
    public class ValueGameObjectListControl : MonoBehaviour
    {
		[SerializeField]private GameObject[] _block;

		public GameObject[] block{
			get{return _block;}
		}


		public int Count{
			get{return _block.Length;}
		}


		public GameObject this[int index]{
			get{return _block[index];}
		}


        private void Awake()
        {
		}

		private void Start(){
		}


		public void DrawUpdate()
		{
		}


		public List<T> GetList<T>(){


			List<T> list = new List<T>();

			for(int i=0; i<_block.Length; i++)
			{

				T n = _block[i].GetComponent<T>();

				if(n != null)
				{
					list.Add(n);
				}
			}

			return list;
		}

		public ValueControl[] GetValueControl()
		{
			ValueControl[] _value_list = new ValueControl[_block.Length];

			for(int i=0; i<_block.Length; i++)
			{
				ValueControl vc = _block[i].GetComponent<ValueControl>();

				if(vc != null)
				{
					// Objects without a ValueControl leave their slot null, so index i still
					// refers to _block[i].
					_value_list[i] = vc;
				}
			}

			return _value_list;
		}

	}
}
