/*
 * Tracks which member of a group of Selectables is current and reports changes through the
 * serialized _OnSelect event. SelectedEventReciever components join the group by calling AddSelect
 * from their Awake. The current member, SelectSelectable, can then be changed by explicit calls,
 * by following its navigation links, or by looking up a reciever index. SetSelect also stores the
 * choice in a static dictionary keyed by this component's instance ID, and OnSelect reads it back
 * when the expander itself gets focus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

using CoreSystem;
using PositionSide = CoreSystem.NavigationSetters.PositionSide;

namespace CoreSystem.Expander {
	/// <summary>
	/// Selected Event : SelectedEventExpander
	/// </summary>
	[AddComponentMenu( "Core/Expander/Navigation/SelectedEventExpander" )]
	[DisallowMultipleComponent]
	public class SelectedEventExpander : Selectable {

		private HashSet<Selectable> _selectLists = new HashSet<Selectable>();
		private HashSet<ButtonExpander> _ButtonLists = new HashSet<ButtonExpander>();

		[SerializeField]
		protected ExpanderButtonEvent _OnSelect;
        public ExpanderButtonEvent OnSelectEvent { get { return _OnSelect; } }

		[SerializeField]
		private bool _selectOnce;
		public Selectable SelectSelectable;
		protected PositionSide _IsDefault;

        /// <summary>
        /// Static, so one dictionary is shared by every expander; each instance reads and writes
        /// only the entry under its own GetInstanceID, and in this class only SetSelect(Selectable)
        /// writes it.
        /// </summary>
        public static Dictionary<int, Selectable> _backendSelects = new Dictionary<int, Selectable>();

        public void AddSelect( Selectable s ) { _selectLists.Add( s ); }

        public override void OnSelect( BaseEventData eventData) {
			base.OnSelect( eventData );

			// When the expander itself is focused, the member last stored by SetSelect replaces
			// SelectSelectable. SelectIndex is then synced to that member's recieverIndex if it
			// has a SelectedEventReciever. No _OnSelect event is raised here.
			SelectSelectable = GetSelectObjectBack( SelectSelectable );

			if( SelectSelectable != null ) {

				SelectedEventReciever reciever = SelectSelectable.GetComponent<SelectedEventReciever>();
				if( reciever != null ) {
					SelectIndex = reciever.recieverIndex;
				}
			}

		}

		public void SetSelect( GameObject s ) {
			SetSelect( s.GetComponent<Selectable>() );
		}

		public void SetSelect( Selectable s ) {
            // Remembers the choice for a later OnSelect, makes it current and raises _OnSelect. A
            // null s is stored too, but then no event is raised.
            _backendSelects[GetInstanceID()] = s;
            SelectSelectable = s;
			SelectedEvent( SelectSelectable );
		}

		/// <summary>
		/// Returns the member stored under this instance's ID when an entry exists and is not null,
		/// using Unity's null check, which also treats destroyed objects as null. Otherwise s is
		/// returned unchanged.
		/// </summary>
		public Selectable GetSelectObjectBack( Selectable s ) {
			Selectable ss = s;
            int id = GetInstanceID();
			if( _backendSelects.ContainsKey( id ) ) {
				var se = _backendSelects[id];
				ss = se != null ? se : s;
			}
			return ss;
		}

		public Selectable GetSelectObjectBack() {
			return GetSelectObjectBack( null );
		}

		public void SetSelect() {
			SelectedEvent( SelectSelectable );
		}

		/// <summary>
		/// Steps to the current member's neighbour in direction p, or stays put when that link is
		/// empty, and raises _OnSelect in both cases. SelectSelectable must already be set.
		/// </summary>
		public void SetSelect( PositionSide p ) {
			switch( p ) {
				case PositionSide.Up:
					SelectSelectable = SelectSelectable.navigation.selectOnUp != null ? SelectSelectable.navigation.selectOnUp : SelectSelectable;
					break;
				case PositionSide.Down:
					SelectSelectable = SelectSelectable.navigation.selectOnDown != null ? SelectSelectable.navigation.selectOnDown : SelectSelectable;
					break;
				case PositionSide.Left:
					SelectSelectable = SelectSelectable.navigation.selectOnLeft != null ? SelectSelectable.navigation.selectOnLeft : SelectSelectable;
					break;
				case PositionSide.Right:
					SelectSelectable = SelectSelectable.navigation.selectOnRight != null ? SelectSelectable.navigation.selectOnRight : SelectSelectable;
					break;
			}
			SelectedEvent( SelectSelectable );
		}

		public void SetSelectFoucs( PositionSide p ) {}

		/// <summary>
		/// Takes the neighbour in the _IsDefault direction. If that link is empty, it falls back to
		/// the first non-null link in the order Up, Down, Left, Right, and returns null when all
		/// four are empty.
		/// </summary>
		protected Selectable ScanNavigation() {
			Selectable pp = null;
			switch( _IsDefault ) {
				case PositionSide.Up: pp = navigation.selectOnUp; break;
				case PositionSide.Down: pp = navigation.selectOnDown; break;
				case PositionSide.Left: pp = navigation.selectOnLeft; break;
				case PositionSide.Right: pp = navigation.selectOnRight; break;
			}

			if( pp == null ) {
				if( navigation.selectOnUp != null ) {
					pp = navigation.selectOnUp;
				} else if( navigation.selectOnDown != null ) {
					pp = navigation.selectOnDown;
				} else if( navigation.selectOnLeft != null ) {
					pp = navigation.selectOnLeft;
				} else if( navigation.selectOnRight != null ) {
					pp = navigation.selectOnRight;
				}
			}
			return pp;
		}

		/// <summary>
		/// Fires only when the event reports IsEvent and s is not null. The target must have an
		/// ExpanderEventBase, whose buttonIndex is copied into the event data.
		/// </summary>
		protected void SelectedEvent( Selectable s ) {
			if( _OnSelect.IsEvent && s != null ) {
				ButtonEventData e = new ButtonEventData();
				e.selectTarget = s.gameObject;
				e.buttonIndex = s.GetComponent<ExpanderEventBase>().buttonIndex;
				_OnSelect.Invoke( e );
			}
		}

		public void SetSelectSelectable( Selectable s ) {
			SelectSelectable = s;
		}

		public void SetSelectSelectable( GameObject s ) {
			SetSelectSelectable( s.GetComponent<Selectable>() );
		}

		/// <summary>
		/// Moves to the left neighbour, raises _OnSelect, then triggers that neighbour's click
		/// through its ICallButtonEvent. Nothing happens when there is no left link;
		/// SetSelectSRight mirrors this to the right.
		/// </summary>
		public void SetSelectSLeft() {
			Selectable ss = SelectSelectable.navigation.selectOnLeft;
			if( ss != null ) {
				SetSelectSelectable( ss );
				SelectedEvent( SelectSelectable );
				ss.GetComponent<ICallButtonEvent>().ExecuteClick();
			}
		}

		public void SetSelectIndexAdd() {
			SetSelectIndex( SelectIndex + 1 );
		}

		public void SetSelectIndexSub() {
			SetSelectIndex( SelectIndex - 1 );
		}

		public void SetSelectIndex( int n ) {
			SelectIndex = n;
			// Clamps to 0..Count-1 instead of wrapping: with three members, 5 becomes 2 and -1
			// becomes 0. The last two steps only matter for an empty set (ss = -1), where the
			// result still ends at 0.
			int ss = _selectLists.Count - 1;
			SelectIndex = ( SelectIndex <= ss ) ? SelectIndex : ss;
			SelectIndex = ( SelectIndex >= 0 ) ? SelectIndex : 0;
			SelectIndex = ( SelectIndex <= ss ) ? SelectIndex : 0;
			SelectIndex = ( SelectIndex >= 0 ) ? SelectIndex : ss;

			// Takes the first member in set order whose SelectedEventReciever has that index;
			// every non-null member needs that component. If no index matches, SelectIndex still
			// changes but SelectSelectable does not.
			foreach( var pp in _selectLists ) {
				if( pp != null && pp.GetComponent<SelectedEventReciever>().recieverIndex == SelectIndex ) {
					SelectSelectable = pp;
					SelectedEvent( SelectSelectable );
					break;
				}
			}
		}

		public Selectable FindSelect( string s ) {
			foreach( var pp in _selectLists ) {
				if( pp != null && pp.gameObject.name == s ) {
					return pp;
				}
			}
			return null;
		}

		public void OnSelectIndexAdd() {
			OnSetSelectIndex( SelectIndex + 1 );
		}

		public void OnSelectIndexSub() {
			OnSetSelectIndex( SelectIndex - 1 );
		}

		/// <summary>
		/// Same clamping and lookup as SetSelectIndex, but no _OnSelect event is raised.
		/// </summary>
		public void OnSetSelectIndex( int n ) {
			SelectIndex = n;
			int ss = _selectLists.Count - 1;
			SelectIndex = ( SelectIndex <= ss ) ? SelectIndex : ss;
			SelectIndex = ( SelectIndex >= 0 ) ? SelectIndex : 0;
			SelectIndex = ( SelectIndex <= ss ) ? SelectIndex : 0;
			SelectIndex = ( SelectIndex >= 0 ) ? SelectIndex : ss;

			foreach( var pp in _selectLists ) {
				if( pp != null && pp.GetComponent<SelectedEventReciever>().recieverIndex == SelectIndex ) {
					SelectSelectable = pp;
					break;
				}
			}
		}

		public void SetSelectSRight() {
			Selectable ss = SelectSelectable.navigation.selectOnRight;
			if( ss != null ) {
				SetSelectSelectable( ss );
				SelectedEvent( SelectSelectable );
				ss.GetComponent<ICallButtonEvent>().ExecuteClick();
			}
		}

		public bool IsFocusButton( GameObject ob ) {
			foreach( var pp in _selectLists ) {
				if( pp.gameObject == ob ) return true;
			}
			return false;
		}

		public List<GameObject> GetToggleGroup() {
			List<GameObject> pp = new List<GameObject>();
			foreach( var p in _selectLists ) {
				pp.Add( p.gameObject );
			}
			return pp;
		}

		public void ResetButtonGroup() {
			foreach( var pp in _ButtonLists ) {
				pp.SetActiveCheck( false );
			}
		}

		public void SetButtonGroup( int s ) {
			SelectButtonIndex = s;
			foreach( var pp in _ButtonLists ) {
				pp.SetActiveCheck( pp.buttonIndex == SelectButtonIndex );
			}
		}

		/// <summary>
		/// Fills the cache used by ResetButtonGroup and SetButtonGroup, which do nothing while it
		/// is empty. The cache is rebuilt only when it is empty or b is true, so members added
		/// later are left out until a forced rebuild.
		/// </summary>
		public void GetBttonGroup( bool b ) {
			if( _ButtonLists.Count == 0 || b ) {
				_ButtonLists.Clear();
				foreach( var pp in _selectLists ) {
					ButtonExpander e = pp.GetComponent<ButtonExpander>();
					if( e != null ) {
						_ButtonLists.Add( e );
					}
				}
			}
		}

		/// <summary>
		/// Builds a fresh list on each call and leaves the _ButtonLists cache untouched.
		/// </summary>
		public List<ButtonExpander> GetBttonGroup() {
			List< ButtonExpander > pp = new List<ButtonExpander>();
			foreach( var p in _selectLists ) {
				var e = p.GetComponent<ButtonExpander>();
				if( e != null ) {
					pp.Add( e );
				}
			}
			return pp;
		}

		public void InvokeButtonGroup( System.Action<ButtonExpander> ac ) {
			foreach( var pp in _selectLists ) {
				ButtonExpander m = pp.GetComponent<ButtonExpander>();
				if( m != null ) {
					ac.Invoke( m );
				}
			}
		}

		public int SelectButtonIndex;
		public int SelectIndex;
		public Selectable SelectToggleGroup;
		/// <summary>
		/// Walks the members directly rather than the cache, so it needs no earlier GetBttonGroup
		/// call.
		/// </summary>
		public void SetButtonGroupActiveCheck( int s ) {
			foreach( var pp in _selectLists ) {
				ButtonExpander m = pp.GetComponent<ButtonExpander>();
				if( m != null ) {
					m.SetActiveCheck( m.buttonIndex == s );
				}
			}
		}

		public void SetButtonGroupActiveCheckSwapSprite( int s ) {
			foreach( var pp in _selectLists ) {
				ButtonExpander m = pp.GetComponent<ButtonExpander>();
				if( m != null ) {
					m.SetSwapSprite( m.buttonIndex == s );
				}
			}
		}
	}
}
