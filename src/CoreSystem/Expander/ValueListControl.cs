/*
 * Exposes an inspector-set array of ValueControl components by index and count. GetList pulls
 * another component type T from each of their GameObjects and leaves out those that lack one.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Value/ValueListControl")]
    [DisallowMultipleComponent]
    public class ValueListControl : MonoBehaviour
    {
		[SerializeField]private ValueControl[] _block;

		public ValueControl[] block{
			get{return _block;}
		}


		public int Count{
			get{return _block.Length;}
		}


		public ValueControl this[int index]{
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
				// GetComponent searches the ValueControl's own GameObject.
				T n = _block[i].GetComponent<T>();

				if(n != null)
				{
					list.Add(n);
				}
			}

			return list;
		}
    }
}
