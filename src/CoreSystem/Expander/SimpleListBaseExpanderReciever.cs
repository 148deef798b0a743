using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using CoreSystem;

namespace CoreSystem.Expander {
	/// <summary>
	/// list reciever : SimpleListBaseExpanderReciever
	/// </summary>
	[AddComponentMenu( "Core/Expander/List/SimpleListBaseExpanderReciever" )]
	[DisallowMultipleComponent]
	public class SimpleListBaseExpanderReciever : MonoBehaviour , ISelectHandler {
		private SimpleListBaseExpander _reciever;
		/// <summary>
		/// Both indices stay at -1 until assigned from outside.
		/// </summary>
		public int listIndex = -1;
		public int Index = -1;

		/// <summary>
		/// Set the specified list.
		/// </summary>
		/// <param name="o">List.</param>
		public void Set( SimpleListBaseExpander o ) {
			_reciever = o;
		}

		/// <summary>
		/// Raises the select event.
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public void OnSelect( BaseEventData eventData ) {
			if( _reciever != null ) {
				Selectable se = GetComponent<Selectable>();
				_reciever.OnSelect( this );
			}
		}

		/// <summary>
		/// Gets the select direction.
		/// </summary>
		/// <returns>The select direction.</returns>
		/// <param name="s">S.</param>
		private Selectable GetSelectDirection( Selectable s ) {
			if( s == null )
				return null;
			return s;
		}

	}
}
