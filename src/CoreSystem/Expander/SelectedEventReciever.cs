/*
 * Makes a Selectable a member of a SelectedEventExpander: Awake registers it with the assigned
 * expander and keeps the Button's starting sprite, and each selection passes it to the expander's
 * SetSelect, which makes it current and raises the expander's event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using TMPro;

using CoreSystem;

namespace CoreSystem.Expander {
	/// <summary>
	/// Selected Event Reciever
	/// </summary>
	[AddComponentMenu( "Core/Expander/Navigation/SelectedEventReciever" )]
	[DisallowMultipleComponent]
	public class SelectedEventReciever : MonoBehaviour, ISelectHandler {
		private Button _ButtonTarget;
		private Sprite _swapOrig;
		[SerializeField]
		private Sprite _swapSprite;

		[SerializeField]
		private SelectedEventExpander _reciever ;
		public SelectedEventExpander reciever {
			get { return _reciever;
			}
		}

		[SerializeField]
		private int _recieverIndex;
		public int recieverIndex { get { return _recieverIndex; } set { _recieverIndex = value;} }

		private void Awake() {
			_ButtonTarget = GetComponent<Button>();
			if( _ButtonTarget != null )
				_swapOrig = _ButtonTarget.image.sprite;
			if( _reciever != null ) {
				_reciever.AddSelect( GetComponent<Selectable>() );
			}

		}

		public void OnSelect( BaseEventData eventData ) {
			if( _reciever != null ) {
				_reciever.SetSelect( GetComponent<Selectable>() );
			}
		}

		/// <summary>
		/// Only redirects later selections. Registration happens only in Awake, so this object is
		/// not added to the new expander's list.
		/// </summary>
		public void SetReciever( SelectedEventExpander rc ) {
			_reciever = rc;
		}

		public T GetFindComponent<T>( string s ) {
			return transform.Find( s ).GetComponent<T>();
		}

	}
}
