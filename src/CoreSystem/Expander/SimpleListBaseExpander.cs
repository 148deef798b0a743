/*
 * Shows a long list of objects through a fixed grid of prefab copies, sized columns by rows in
 * _ListCounts, and moves the data under the copies rather than the copies themselves. Start builds
 * the pool once; SetDatas then supplies the list, works out how far the view can scroll and
 * redraws it. SetViewDatas gives each copy the item for its slot through
 * ISimpleListExpander.OnDrawData, based on the first visible line _viewLine, which the mouse
 * wheel, an optional Slider and vertical drags all change. Selecting a copy sets _ListIndex, so
 * that viewCount and ListData point at the focused item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using CoreSystem;
using CoreSystem.SoundManager;

namespace CoreSystem.Expander {
	/// <summary>
	/// list : SimpleListBaseExpander
	/// </summary>
	[AddComponentMenu( "Core/Expander/List/SimpleListBaseExpander" )]
	[DisallowMultipleComponent]
	public class SimpleListBaseExpander : MonoBehaviour , IScrollHandler , IBeginDragHandler, IDragHandler, IEndDragHandler {
		private RectTransform _targetRect;
		public RectTransform targetRect { get { _targetRect = _targetRect ?? GetComponent<RectTransform>(); return _targetRect; } }
		[SerializeField]
		private GameObject _Prefab;
		[SerializeField]
		private bool _ListHight;
		[SerializeField]
		private bool _TouchReverse;
		public enum SelectDirect { none , up , down , left , right , fit }
		[SerializeField]
		private Slider _slider;
		private List<GameObject> _buff;
		public GameObject[] buff{ get { return _buff.ToArray(); } }

		public int viewCount { get { return ( _viewLine * (int)_ListCounts.x ) + _ListIndex; } }
		private List<object> _List;
		[NonSerialized]
		public int MaxCount;
		public int MaxLine;

		[SerializeField]
		private int _viewLine;
		public int viewLine { get { return _viewLine; } set { _viewLine = value; } }
		[SerializeField]
		private int _ListIndex;
		public int ListIndex { get { return _ListIndex; } set { _ListIndex = value; } }
		public bool IsStart { get { return _viewLine == 0; } } 
		public bool IsEnd { get { return _viewLine == MaxLine; } }
		[SerializeField]
		private GameObject _infoList;
		private GameObject GameObject;
		[SerializeField]
		private Vector2 _ListCounts = Vector2.one;

		[SerializeField]
		private RectTransform _upAw;
		private bool _upAwe;
		[SerializeField]
		private RectTransform _downAw;
		private bool _downAwe;

		private float _scrollPar = 1f;

		private float _prefabHight;
		[SerializeField]
		private UnityEngine.UI.Navigation _navigation;

		/// <summary>
		/// Event callback
		/// </summary>
		[SerializeField]
		private ExpanderButtonEvent m_OnSelect;

		/// <summary>
		/// Sound Resources , if _soundResources == null , sound _TickSound
		/// </summary>
		[SerializeField]
		protected SoundManager.SoundResources _soundResources ;
		/// <summary>
		/// Audio Clip : TickSound , use _TickSoundType
		/// </summary>
		[SerializeField]
		protected SoundManager.SoundResources.SoundType _TickSoundType = SoundResources.SoundType.Tick;
		[SerializeField]
		protected AudioClip _TickSound;
		/// <summary>
		/// Uses the clip for _TickSoundType from _soundResources when that is set, otherwise the
		/// clip assigned to _TickSound.
		/// </summary>
		public AudioClip TickSound { get { return _soundResources != null ? _soundResources.GetTypeAudio( _TickSoundType ) : _TickSound ; } set { _TickSound = value; } }

		void Awake () {
		}
		
		/// <summary>
		/// The pool is built here, and SetViewDatas walks _buff, so SetDatas must not run before
		/// Start.
		/// </summary>
		void Start () {
			_ListIndex = 0;
			CreatBuff();
		}
		
		void Update () {
		}

		/// <summary>
		/// Raises the select event.
		/// </summary>
		/// <param name="e">E.</param>
		public void OnSelectReciever( ButtonEventData e ) {
			if( m_OnSelect.IsEvent ) {
				m_OnSelect.Invoke( e );
			}
		}

		/// <summary>
		/// Raises the select event.
		/// </summary>
		/// <param name="e">E.</param>
		public void OnSelect( SimpleListBaseExpanderReciever e ) {
			// With _ListHight, slots are counted from the end: with six slots, slot 1 gives
			// _ListIndex 4.
			_ListIndex = _ListHight ? _buff.Count - 1 - e.Index : e.Index;
			SetViewDatas();
		}

		public void SetDatas( List<object> o , bool rs ) {
			_List = o;

			// With 10 items in a 2 x 3 grid, MaxCount is 5 with no remainder, so MaxLine is 5 - 3
			// = 2. With 11 items, the partial last row adds one, giving 3. When the grid holds
			// every item, the value goes negative and is raised to 0.
			MaxCount = _List.Count / (int)_ListCounts.x;
			int n = _List.Count % (int)_ListCounts.x;
			MaxLine = ( MaxCount - (int)_ListCounts.y ) + ( n <= 0 ? 0 : 1 );
			MaxLine = MaxLine >= 0 ? MaxLine : 0;

			if( _slider != null ) {
				_slider.minValue = 0;
				_slider.maxValue = MaxLine;
			}
			// rs jumps back to the top; otherwise the current line is kept but lowered to the new
			// MaxLine.
			if( rs ) {
				_viewLine = 0;
				if( _slider != null ) {
					_slider.value = 0;
				}
			} else {
				_viewLine = ( _viewLine <= MaxLine ) ? _viewLine : MaxLine;
				if( _slider != null ) {
					_slider.value = _viewLine;
				}
			}

			SetViewDatas();

		}

		/// <summary>
		/// Creats the buff.
		/// </summary>
		public void CreatBuff() {
			// Later calls return here even after ResetBuff, because ResetBuff empties the list
			// without setting it to null.
			if( _buff != null )
				return;
			_buff = new List<GameObject>();

			ResetBuff();

            Debug.Log("_Prefab = " + _Prefab);
            GameObject pp;
			Vector2 size = _Prefab.GetComponent<RectTransform>().sizeDelta;
			_prefabHight = size.y * _scrollPar;
			int n = 0;
			for( int k = 0 ; k < (int)_ListCounts.y ; k++ ) {
				for( int i = 0 ; i < (int)_ListCounts.x ; i++ ) {

				pp = Instantiate( _Prefab );
				pp.transform.SetParent( targetRect );
				pp.name = n.ToString();
				RectTransform rt = pp.GetComponent<RectTransform>();
				rt.localScale = Vector3.one;

				rt.anchorMax = new Vector2( 0, 1 );
				rt.anchorMin = new Vector2( 0, 1 );
				rt.pivot = new Vector2( 0, 1 );
				// Anchored top-left and spaced by the prefab size, so slot n sits in column n mod
				// columns and row n / columns.
				rt.anchoredPosition = new Vector2( size.x * i, -size.y * k );

					SimpleListBaseExpanderReciever pm = pp.AddComponent<SimpleListBaseExpanderReciever>();
					pm.Set( this );

					// Index keeps the slot number, while listIndex is overwritten with the data
					// index on every redraw.
					pm.listIndex = n;
					pm.Index = n;
					_buff.Add( pp );
					n++;
				}

			}
		}

		/// <summary>
		/// Resets the buff.
		/// </summary>
		public void ResetBuff() {
			_buff = _buff ?? new List<GameObject>();
			for( int n = 0 ; n < _buff.Count ; n++ ) {
				Destroy( _buff[ n ] );
			}
			_buff.Clear();
		}

		public void UpdateViewDatas() {
			SetViewDatas();
		}

		/// <summary>
		/// Update view
		/// </summary>
		public void SetViewDatas() {
			if( _List != null ) {
				for( int i = 0 ; i < _buff.Count ; i++ ) {
					if( _buff[ i ] != null ) {
						int n = ( _viewLine * (int)_ListCounts.x ) + i;
						if( _ListHight )
							n = ( _viewLine * (int)_ListCounts.x ) + _buff.Count - 1 - i;

						object p = n >= _List.Count ? null : _List[ n ];
						_buff[ i ].GetComponent<ISimpleListExpander>().OnDrawData( p , true , n );
						_buff[ i ].name = n.ToString();
						_buff[ i ].GetComponent<SimpleListBaseExpanderReciever>().listIndex = n;
					}
				}
				// The optional info view shows the focused item, or null with index -1 when
				// viewCount lies past the data.
				if( _infoList != null ) {
					ISimpleListExpander o = _infoList.GetComponent<ISimpleListExpander>();
					if( o != null && viewCount < _List.Count ) {
						o.OnDrawData( _List[ viewCount ] , false , viewCount );
					} else if( o != null ) {
						o.OnDrawData( null , false , -1 );
					}
				}
				if( _upAw != null )
					_upAw.gameObject.SetActive( _viewLine > 0 );
				if( _downAw != null )
					_downAw.gameObject.SetActive( _viewLine < MaxLine );
			}
		}

		/// <summary>
		/// Gets the buff.
		/// </summary>
		/// <returns>The buff.</returns>
		/// <param name="n">N.</param>
		public GameObject GetBuff( int n ) {
			if( n < _buff.Count  ) {
				return _buff[ n ];
			}
			return null;
		}

		#region scroll
		/// <summary>
		/// Sets the scroll.
		/// </summary>
		/// <param name="n">N.</param>
		public void SetScroll( float n ) {
			// Only the sign of n counts, and _ListHight flips it: a positive value moves the
			// slider back one line and a negative one moves it forward. The Slider keeps its value
			// within its min and max, and that value becomes the new line.
			if( _slider != null ) {
				if( _ListHight )
					n = -n;
				if( n > 0 )
					_slider.value -= 1;
				if( n < 0 )
					_slider.value += 1;
				SetScrollAbs( (int)_slider.value );
			}
		}

		public void SetScrollAbs( int n ) {
			_viewLine = n;
			SetViewDatas();
		}

		public void SetScrollIndex( int n ) {
			if( MaxLine > 0 ) {
				_viewLine = n / (int)_ListCounts.x;
				_viewLine = _viewLine >= MaxLine ? MaxLine : _viewLine;
				if( _slider != null ) {
					_slider.value = _viewLine;
				}
				SetViewDatas();
			}
		}

		/// <summary>
		/// Gets the buff index.
		/// </summary>
		/// <returns>The buff index.</returns>
		/// <param name="n">N.</param>
		public GameObject GetBuffIndex( int n ) {
			int l = n / (int)_ListCounts.x;
			l = l >= MaxLine ? MaxLine : l;
			int p = n - l * (int)_ListCounts.x;
			return _buff[ p ];
		}

		public void OnScroll( PointerEventData eventData ) {
			// The tick plays only when the view is at neither end, judged before this scroll is
			// applied.
			if( !IsStart && !IsEnd && TickSound != null ) {
				SoundManager.SoundManager5.Instance.PlaySystem( TickSound );
			}
			SetScroll( eventData.scrollDelta.y );
		}

		public void OnScroll( float n ) {
			if( _slider != null ) {
				SetScrollAbs( (int)n );
			}
		}

		#endregion

		#region get buff - index
		/// <summary>
		/// Gets the view count.
		/// </summary>
		/// <returns>The view count.</returns>
		/// <param name="obj">Object.</param>
		public int GetViewCount( GameObject obj ) {
			int n = 0;
			if( obj != null ) {
				var p = obj.GetComponent<SimpleListBaseExpanderReciever>();
				if( p != null ) {
					n = p.listIndex;
				}
			}
			return n;
		}

		/// <summary>
		/// Gets the index of the reciever.
		/// </summary>
		/// <returns>The reciever index.</returns>
		/// <param name="sl">Selectable.</param>
		public int GetRecieverIndex( Selectable sl ) {
			int n = 0;
			if( sl != null ) {
				var p = sl.GetComponent<SimpleListBaseExpanderReciever>();
				n = p.listIndex;
			}
			return n;
		}
		#endregion

		public object ListData { get { return GetListData(); } }

		public object GetListData() {
			if( _List != null && viewCount < _List.Count ) {
				return _List[ viewCount ];
			}
			return null;
		}

		public void OnBeginDrag( PointerEventData eventData ) {
			if( _slider != null ) {
				if( eventData.button != 0 )
					return;
				// Records where the press began and which line was shown then; OnDrag measures
				// against both.
				startSwipe = eventData.pressPosition.y;
				startviewCount = _viewLine;
			}
		}

		public void OnEndDrag( PointerEventData eventData ) {
			if( _slider != null ) {
				startSwipe = 0;
				startviewCount = 0;
			}
		}

		public void OnDrag( PointerEventData eventData ) {
			if( _slider != null ) {
				if( eventData.button != 0 )
					return;
				// Skips while the row height is still zero, before CreatBuff has measured the
				// prefab, so there is no division by zero.
				if( _prefabHight == 0 )
					return;
				float mousey = _TouchReverse ? -eventData.position.y : eventData.position.y;
				int result = (int)( ( eventData.position.y - startSwipe ) / _prefabHight );
				result = ( _TouchReverse ? -result : result );
				int sl = ( startviewCount + result );
				sl = sl <= 0 ? 0 : sl;
				sl = sl >= MaxLine ? MaxLine : sl;
				SetScrollAbs( sl );
				_slider.value = (float)sl;
			}
		}

		private float startSwipe = 0;
		private int startviewCount = 0;
		private int swaipeCount = 0;
	}

}
