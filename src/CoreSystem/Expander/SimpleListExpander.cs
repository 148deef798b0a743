/*
 * Shows a long list of data through a fixed grid of prefab copies and redraws each copy as the
 * visible window moves, so it never creates one object per item. CreatBuff builds the grid once,
 * together with two hidden edge selectables. SetDatas supplies the data and bounds the scroll
 * range. Every scroll path (wheel, slider, drag, edge selectables, SetScrollIndex) ends by setting
 * _viewLine and calling SetViewDatas, which draws items into each copy through
 * ISimpleListExpander.OnDrawData and refreshes the detail panel and arrows. Cells report focus
 * back through OnSelect, which records the selected slot that viewCount and GetListData read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;

using CoreSystem.SoundManager;
using PositionSide = CoreSystem.NavigationSetters.PositionSide;

namespace CoreSystem.Expander {
    [AddComponentMenu("Core/Expander/List/SimpleListExpander")]
    [DisallowMultipleComponent]
    [RequireComponent( typeof( SelectedEventExpander ) )]
    public class SimpleListExpander : MonoBehaviour, IScrollHandler
        , IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Receives the selection events that are re-raised through OnSelectReciever; Awake needs
        /// it assigned.
        /// </summary>
        [SerializeField][SetComponent( "this" )] private SelectedEventExpander _selectedEventExpander;
        private RectTransform _targetRect;
        /// <summary>
        /// Template copied once per grid cell; its RectTransform size sets the cell spacing and the
        /// drag step.
        /// </summary>
        [SerializeField] private GameObject _Prefab;
        /// <summary>
        /// When true, slot order runs opposite to item order, so the last slot shows the first item
        /// of the window; SetViewDatas and OnSelect both apply this flip.
        /// </summary>
        [SerializeField] private bool _ListHight = false;

        public enum SelectDirect
        {
            none,
            up,
            down,
            left,
            right,
            fit
        }

        /// <summary>
        /// Inverts the drag direction in OnDrag.
        /// </summary>
        [SerializeField] private bool _TouchReverse = false;

        /// <summary>
        /// Optional, with range 0..MaxLine. Wheel, drag and edge scrolling only work when it is
        /// set, because they either move through its value or are skipped without it.
        /// </summary>
        [SerializeField] private Slider _slider;

        /// <summary>
        /// Pool of grid copies in row-major order: slot = row * columns + column.
        /// </summary>
        private List<GameObject> _buff;
        /// <summary>
        /// Data shown through the pool; null until SetDatas, and SetViewDatas does nothing while it
        /// is null.
        /// </summary>
        private List<object> _List;
        /// <summary>
        /// Count of complete rows in _List, computed by SetDatas.
        /// </summary>
        [NonSerialized] public int MaxCount;
        /// <summary>
        /// Largest allowed _viewLine, which is the number of rows that do not fit in the view; it
        /// never goes below 0.
        /// </summary>
        public int MaxLine;
        /// <summary>
        /// x is the column count and y the visible row count, both truncated to int; x must be at
        /// least 1 because it divides item counts.
        /// </summary>
        [SerializeField] private Vector2 _ListCounts = Vector2.one;
        /// <summary>
        /// Index of the first visible row.
        /// </summary>
        [SerializeField] private int _viewLine;
        /// <summary>
        /// Pool slot of the current selection, already flipped when _ListHight is set.
        /// </summary>
        [SerializeField] private int _ListIndex;

        /// <summary>
        /// Multiplier on the prefab height used as the drag step; 1 means one row per prefab
        /// height.
        /// </summary>
        private float _scrollPar = 1;
        /// <summary>
        /// Optional panel that gets the selected item drawn through its ISimpleListExpander, with
        /// false as the second argument.
        /// </summary>
        [SerializeField] private GameObject _infoList;

        private GameObject GameObject;

        /// <summary>
        /// Hidden selectables at the top and bottom edges; selecting one scrolls a row or passes
        /// focus outward.
        /// </summary>
        private GameObject _targetUp;
        private GameObject _targetDown;

        /// <summary>
        /// Shown only while rows remain above the view.
        /// </summary>
        [SerializeField] private RectTransform _upAw;
        private bool _upAwe;

        /// <summary>
        /// Shown only while rows remain below the view.
        /// </summary>
        [SerializeField] private RectTransform _downAw;
        private bool _downAwe;

        /// <summary>
        /// Stays 0 until CreatBuff runs; OnDrag ignores input while it is 0.
        /// </summary>
        private float _prefabHight = 0;

        /// <summary>
        /// Outside targets: left and right are passed to NavigationSetters in CreatBuff, and up and
        /// down take focus when an edge selectable is reached at the start or end.
        /// </summary>
        [SerializeField] private Navigation _navigation;


        /// <summary>
        /// Raised from OnSelectReciever only when its IsEvent is true.
        /// </summary>
        [SerializeField] private ExpanderButtonEvent m_OnSelect;

        #region FieldSound

        [SerializeField] protected SoundResources _soundResources;

        [SerializeField] protected AudioClip _TickSound;
        [SerializeField] protected SoundResources.SoundType _TickSoundType = SoundResources.SoundType.Tick;

        #endregion

        /// <summary>
        /// Drag state: the pointer y at press and _viewLine at that moment, set by OnBeginDrag and
        /// cleared by OnEndDrag.
        /// </summary>
        private float startSwipe;
        private int startviewCount;
        private int swaipeCount;

        public SelectedEventExpander selectedEventExpander
        {
            get { return _selectedEventExpander; }
        }

        public RectTransform targetRect
        {
            get
            {
                // Looked up once and then cached.
                _targetRect = _targetRect ?? GetComponent<RectTransform>();
                return _targetRect;
            }
        }

        public GameObject[] buff
        {
            // Returns a new array, so changes to it do not alter the pool.
            get { return _buff.ToArray(); }
        }


        /// <summary>
        /// 現在の表示カウント
        /// </summary>
        public int viewCount
        {
            // Item index of the selection; for example, 4 columns, _viewLine 2 and _ListIndex 3
            // give 11.
            get { return _viewLine * ( int )_ListCounts.x + _ListIndex; }
        }

        /// <summary>
        /// view先頭のカウント
        /// </summary>
        public int viewLine
        {
            get { return _viewLine; }
            set { _viewLine = value; }
        }

        /// <summary>
        /// 現在値
        /// </summary>
        public int ListIndex
        {
            get { return _ListIndex; }
            set { _ListIndex = value; }
        }

        public bool IsStart
        {
            get { return _viewLine == 0; }
        }

        public bool IsEnd
        {
            // With fewer items than fit, MaxLine is 0, so IsStart and IsEnd are both true.
            get { return _viewLine == MaxLine; }
        }

        /// <summary>
        /// Returns the GameObject of the matching outside target, or null when none is set.
        /// </summary>
        public GameObject NavigationUp
        {
            get
            {
                return
                    _navigation.selectOnUp != null
                    ? _navigation.selectOnUp.gameObject
                    : null;
            }
        }

        public GameObject NavigationDown
        {
            get
            {
                return
                    _navigation.selectOnDown != null
                    ? _navigation.selectOnDown.gameObject
                    : null;
            }
        }

        public GameObject NavigationLeft
        {
            get
            {
                return
                    _navigation.selectOnLeft != null
                    ? _navigation.selectOnLeft.gameObject
                    : null;
            }
        }

        public GameObject NavigationRight
        {
            get
            {
                return
                    _navigation.selectOnRight != null
                    ? _navigation.selectOnRight.gameObject
                    : null;
            }
        }

        /// <summary>
        /// オプションサウンドの取得
        /// </summary>
        public AudioClip TickSound
        {
            get
            {
                // An assigned _soundResources takes precedence, so the clip given to the setter
                // only plays when no resources object is set.
                return _soundResources != null
                    ? _soundResources.GetTypeAudio( _TickSoundType )
                    : _TickSound;
            }
            set { _TickSound = value; }
        }

        void Awake()
        {
            _ListIndex = 0;
            // Builds the pool before anything reads _buff; the first-slot lookup below needs at
            // least one row and one column.
            CreatBuff();

            _selectedEventExpander.OnSelectEvent.AddListener( OnSelectReciever );
            // The first grid cell becomes the starting selectable.
            _selectedEventExpander.SelectSelectable = _buff[ 0 ].GetComponent<Selectable>();

        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        #region ButtonEvent
        public void OnSelectReciever( ButtonEventData e )
        {
            if (m_OnSelect.IsEvent) m_OnSelect.Invoke(e);
        }
        #endregion

        /// <summary>
        /// 選択時
        /// </summary>
        /// <param name="e"></param>
        public void OnSelect( SimpleListExpanderReciever e )
        {
            // Example: with 12 slots and _ListHight, slot 0 gives _ListIndex 11, which matches the
            // item SetViewDatas drew there. Redrawing refreshes the detail panel for the new
            // selection.
            _ListIndex = _ListHight ? _buff.Count - 1 - e.Index : e.Index;
            SetViewDatas();
        }

        /// <summary>
        /// データ設定
        /// </summary>
        /// <param name="o"></param>
        public void SetDatas( List<object> o, bool rs )
        {
            _List = o;
            // Example: 23 items, 4 columns and 3 rows give 5 full rows and a remainder of 3, so
            // MaxLine = 5 - 3 + 1 = 3, and the last window shows items 12 to 22 plus one empty
            // slot.
            MaxCount = _List.Count / ( int )_ListCounts.x;
            int otherCount = _List.Count % ( int )_ListCounts.x;
            MaxLine = MaxCount - ( int )_ListCounts.y + ( otherCount <= 0 ? 0 : 1 );
            // A list shorter than the view clamps to 0, which disables scrolling.
            MaxLine = MaxLine >= 0 ? MaxLine : 0;
            if (_slider != null)
            {
                _slider.minValue = 0;
                _slider.maxValue = MaxLine;
            }

            // rs returns the view to the top; otherwise the current row is kept, but pulled back
            // if the new data is shorter.
            if (rs)
            {
                _viewLine = 0;
                if (_slider != null) _slider.value = 0;
            }
            else
            {
                _viewLine = _viewLine <= MaxLine ? _viewLine : MaxLine;
                if (_slider != null) _slider.value = _viewLine;
            }


            SetViewDatas();
        }

        /// <summary>
        /// 作成
        /// </summary>
        public void CreatBuff()
        {
            // Runs only once; later calls keep the existing pool.
            if (_buff != null)
                return;

            _buff = new List<GameObject>();

            // The edge selectables are parented to this rect and linked back to the list through
            // SetInit.
            _targetUp = new GameObject( "targetUp" );
            _targetUp.transform.SetParent( targetRect );
            SimpleListExpanderTransition s_up = _targetUp.AddComponent<SimpleListExpanderTransition>();
            s_up.SetInit( this );
            s_up.selectDirect = SelectDirect.up;

            _targetDown = new GameObject( "targetDown" );
            _targetDown.transform.SetParent( targetRect );
            SimpleListExpanderTransition s_down = _targetDown.AddComponent<SimpleListExpanderTransition>();
            s_down.SetInit( this );
            s_down.selectDirect = SelectDirect.down;

            // Clears the freshly created list; no cells exist yet at this point.
            ResetBuff();

            GameObject _cloneGameObject;
            Vector2 _area = _Prefab.GetComponent<RectTransform>().sizeDelta;

            // Cached for OnDrag, which moves one row for each step of this many pointer units.
            _prefabHight = _area.y * _scrollPar;

            int buffCount = 0;
            for (int h = 0; h < ( int )_ListCounts.y; h++)
            {
                for (int w = 0; w < ( int )_ListCounts.x; w++)
                {
                    _cloneGameObject = GameObject.Instantiate( _Prefab );
                    _cloneGameObject.transform.SetParent( targetRect );
                    _cloneGameObject.name = buffCount.ToString();

                    RectTransform _cloneRect = _cloneGameObject.GetComponent<RectTransform>();

                    _cloneRect.localScale = Vector3.one;
                    // Top-left anchor and pivot place each cell by its offset from the rect's
                    // top-left corner; for example, a 100x40 prefab at column 2, row 1 lands at
                    // (200, -40).
                    _cloneRect.anchorMax = new Vector2( 0, 1 );
                    _cloneRect.anchorMin = new Vector2( 0, 1 );
                    _cloneRect.pivot = new Vector2( 0, 1 );

                    _cloneRect.anchoredPosition = new Vector2( _area.x * w, -_area.y * h );

                    SimpleListExpanderReciever o = _cloneGameObject.AddComponent<SimpleListExpanderReciever>();
                    o.Set( this );
                    // Index stays the fixed slot number, while SetViewDatas rewrites listIndex to
                    // the item shown.
                    o.listIndex = buffCount;
                    o.Index = buffCount;

                    // The top row is marked up, the bottom row down and the rest fit; a single row
                    // counts as up.
                    if (h == 0) o.selectDirection = SimpleListExpander.SelectDirect.up;
                    else if (h == ( int )_ListCounts.y - 1) o.selectDirection = SimpleListExpander.SelectDirect.down;
                    else o.selectDirection = SimpleListExpander.SelectDirect.fit;

                    _buff.Add( _cloneGameObject );

                    buffCount++;
                }
            }

            // Navigation
            NavigationSetters.SetterSelectable( _buff, ( int )_ListCounts.x);

            // After SetterSelectable has linked the cells, the top and bottom rows are linked to
            // the edge selectables.
            NavigationSetters.SideSetter( _buff, _targetUp, PositionSide.Up, ( int )_ListCounts.x );
            NavigationSetters.SideSetter( _buff, _targetDown, PositionSide.Down, ( int )_ListCounts.x );
            
            // Side links to outside targets are only made when those targets are set.
            if (_navigation.selectOnLeft != null)
            {
                NavigationSetters.SideSetter( NavigationSetters.ToSelectable(_buff), _navigation.selectOnLeft, PositionSide.Left, ( int )_ListCounts.x );
            }

            if (_navigation.selectOnRight != null)
            {
                NavigationSetters.SideSetter( NavigationSetters.ToSelectable(_buff), _navigation.selectOnRight, PositionSide.Right, ( int )_ListCounts.x );
            }
        }

        /// <summary>
        /// バッファーを全て破棄
        /// </summary>
        public void ResetBuff()
        {
            // Destroys every pooled cell and empties _buff; Unity removes the objects at the end
            // of the frame. The edge selectables are left in place.
            _buff = _buff ?? new List<GameObject>();

            for (int _buffCount = 0; _buffCount < _buff.Count; _buffCount++)
            {
                GameObject.Destroy( _buff[ _buffCount ] );
            }

            _buff.Clear();
        }

        public void UpdateViewDatas()
        {
            SetViewDatas();
        }

        public void SetViewDatas()
        {
            // Nothing is drawn before SetDatas.
            if (_List != null)
            {
                for (int _buffCount = 0; _buffCount < _buff.Count; _buffCount++)
                {
                    if (_buff[ _buffCount ] != null)
                    {
                        // Example: with 4 columns and _viewLine 2, slot 5 shows item 13; with
                        // _ListHight and 12 slots it shows 8 + 11 - 5 = 14.
                        int _viewCount = _viewLine * ( int )_ListCounts.x + _buffCount;
                        if (_ListHight)
                        {
                            _viewCount = _viewLine * ( int )_ListCounts.x + _buff.Count - 1 - _buffCount;
                        }

                        // Slots past the end get null data, but still receive their out-of-range
                        // index.
                        object data = _viewCount >= _List.Count ? null : _List[ _viewCount ];
                        // Each cell must carry an ISimpleListExpander; the cell's name and its
                        // receiver's listIndex follow the item index.
                        _buff[ _buffCount ].GetComponent<ISimpleListExpander>().OnDrawData( data, true, _viewCount );
                        _buff[ _buffCount ].name = _viewCount.ToString();
                        _buff[ _buffCount ].GetComponent<SimpleListExpanderReciever>().listIndex = _viewCount;
                    }
                }


                if (_infoList != null)
                {
                    ISimpleListExpander ex = _infoList.GetComponent<ISimpleListExpander>();
                    // Shows the selected item, or null with -1 once the selection falls past the
                    // end.
                    if (ex != null && viewCount < _List.Count)
                    {
                        ex.OnDrawData( _List[ viewCount ], false, viewCount );
                    }
                    else if (ex != null)
                    {
                        ex.OnDrawData( null, false, -1 );
                    }
                }


                // The arrows show whether rows remain above or below.
                if (_upAw != null) _upAw.gameObject.SetActive( _viewLine > 0 );
                if (_downAw != null) _downAw.gameObject.SetActive( _viewLine < MaxLine );
            }
        }

        public GameObject GetBuff( int n )
        {
            // Indexes beyond the pool give null.
            if (n < _buff.Count) { return _buff[ n ]; }
            return null;
        }

        /// <summary>
        /// スクロールバー
        /// </summary>
        /// <param name="n"></param>
        public void SetScroll( float n )
        {
            if (_slider != null)
            {
                // Only the sign of n matters: positive moves up one row and negative down one,
                // flipped under _ListHight. The slider clamps its value to its range before it
                // becomes _viewLine.
                if (_ListHight)
                {
                    n = -n;
                }
                if (n > 0) _slider.value -= 1;
                if (n < 0) _slider.value += 1;
                SetScrollAbs( ( int )_slider.value );
            }
        }

        public void SetScrollAbs( int n )
        {
            // No clamping is done here; callers must pass a row within 0..MaxLine.
            _viewLine = n;
            SetViewDatas();
        }

        public void SetScrollIndex( int n )
        {

            // Does nothing when everything fits in the view.
            if (MaxLine > 0)
            {
                // Converts an item index to its row, clamped so the view never goes past MaxLine,
                // then selects the cell that now shows the item.
                _viewLine = n / ( int )_ListCounts.x;
                _viewLine = _viewLine >= MaxLine ? MaxLine : _viewLine;
                if (_slider != null) _slider.value = _viewLine;

                _selectedEventExpander.SetSelectSelectable( GetBuffIndex( n ) );

                SetViewDatas();
            }
        }

        public GameObject GetBuffIndex( int n )
        {
            // Example with 4 columns and MaxLine 3: item 21 is in row 5, which clamps to 3, so the
            // slot is 21 - 12 = 9.
            int m = n / ( int )_ListCounts.x;
            m = m >= MaxLine ? MaxLine : m;

            int s = n - m * ( int )_ListCounts.x;
            return _buff[ s ];
        }

        public void OnScroll( PointerEventData eventData )
        {
            // No tick plays at either end, including when nothing can scroll.
            if (!IsStart && !IsEnd && TickSound != null)
            {
                SoundManager5.Instance.PlaySystem( TickSound );
            }

            SetScroll( eventData.scrollDelta.y );
        }

        /// <summary>
        /// リストスライダー
        /// </summary>
        /// <param name="n"></param>
        public void OnScroll( float n )
        {
            if (_slider != null)
            {
                // Slider callback; the value is truncated to a row.
                SetScrollAbs( ( int )n );
            }
        }

        public int GetViewCount( GameObject obj )
        {
            // Returns the cell's item index, or 0 when obj is null or has no receiver, which
            // cannot be told apart from item 0.
            int n = 0;
            if (obj != null)
            {
                SimpleListExpanderReciever s = obj.GetComponent<SimpleListExpanderReciever>();
                if (s != null)
                {
                    n = s.listIndex;
                }
            }
            return n;
        }

        /// <summary>
        /// Same lookup for a Selectable; returns 0 when it is null.
        /// </summary>
        public int GetRecieverIndex( Selectable sl )
        {
            int n = 0;
            if (sl != null)
            {
                SimpleListExpanderReciever s = sl.GetComponent<SimpleListExpanderReciever>();
                n = s.listIndex;
            }
            return n;
        }

        public object ListData
        {
            get { return GetListData(); }
        }

        public object GetListData()
        {
            // Null before SetDatas or when the selected slot is past the end.
            if (_List != null && viewCount < _List.Count) return _List[ viewCount ];

            return null;
        }




        #region CanvasDragMove                        
        public void OnBeginDrag( PointerEventData eventData )
        {
            if (_slider != null)
            {
                // Only the left button starts a drag.
                if (eventData.button != PointerEventData.InputButton.Left)
                    return;

                // The drag is measured from the press point against the row shown at that moment,
                // so the view moves by total distance rather than adding up each event.
                startSwipe = eventData.pressPosition.y;
                startviewCount = _viewLine;

            }

        }
        public void OnEndDrag( PointerEventData eventData )
        {
            if (_slider != null)
            {
                startSwipe = 0;
                startviewCount = 0;

            }

        }
        public void OnDrag( PointerEventData eventData )
        {

            if (_slider != null)
            {
                if (eventData.button != PointerEventData.InputButton.Left)
                    return;

                if (_prefabHight == 0)
                    return;


                float distance = _TouchReverse ? -eventData.position.y : eventData.position.y;
                Vector2 vector2 = eventData.position;
                // Rows moved are truncated toward zero: with a 40-unit row, moving the pointer up
                // 95 units gives 2, so the view advances two rows unless _TouchReverse flips it.
                int sw = (int)((vector2.y - startSwipe) / _prefabHight);
                sw = _TouchReverse ? -sw : sw;

                int a = ( int )( startviewCount + sw );
                // The row is clamped to 0..MaxLine before it is applied, and the slider is set to
                // match afterwards.
                a = a <= 0 ? 0 : a;
                a = a >= MaxLine ? MaxLine : a;

                SetScrollAbs( a );
                _slider.value = a;
            }

        }
        #endregion
    }
}
