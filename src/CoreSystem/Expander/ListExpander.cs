/*
 * A recycling scroll list that creates a fixed pool of _ColumnCount × _RowCount cells from
 * _Prefab, sizes the content rect _targetList to hold every data line, and on each scroll
 * repositions the pool and rebinds each cell to a data index through the IListExpander callbacks.
 * SetInit (or SetParent then CreatBuff) has to run before SetDataCount, because both return early
 * while _ICoreList is null. In lockMode the cells sit fixed under the viewport _targetRect and the
 * content moves one line at a time through SetDataUpperLockEvent. Otherwise the cells follow the
 * scroll offset with one spare line above the top visible line, and each cell's
 * ListExpanderReciever carries a SelectDirect for SetDataUpperEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using CoreSystem;
using TweenHelper;
using PositionSide = CoreSystem.NavigationSetters.PositionSide;


namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	public class ListExpander : SelectedEventExpander
	{
		/// <summary>
		/// How far and which way SetDataUpperEvent moves the content when a cell asks for it: up
		/// and down move one cell height, left and right one cell width, and fit aligns to the
		/// reference cell without a refresh.
		/// </summary>
		public enum SelectDirect
		{
			none,
			up,
			down,
			left,
			right,
			fit,
		}

		[SerializeField] private RectTransform			_targetRect;
		[SerializeField] private RectTransform			_targetList;


		[SerializeField] private GameObject			_Prefab;
		/// <summary>
		/// Used as the number of cells per line, since a cell's x slot is index % _RowCount, while
		/// _ColumnCount is the number of pooled lines; it must be nonzero because SetDataCount and
		/// GetPrePos divide by it.
		/// </summary>
		[SerializeField] private int					_RowCount;
		[SerializeField] private int					_ColumnCount;

		[SerializeField] private bool					_DoubleSize;
		[SerializeField] private bool					_Inner;

		[SerializeField] private bool					_VaRev;
		[SerializeField] private Vector2 				_RectSize;

		/// <summary>
		/// Pooled cells in row-major order, so a cell's list index decides both its grid slot and
		/// the data offset it shows.
		/// </summary>
		[SerializeField] private List<GameObject>		_buff;
		private IListExpander							_ICoreList;

		/// <summary>
		/// MaxLine is MaxCount rounded up to whole lines, viewLine is the data line of the first
		/// pooled line, and viewCount is viewLine × _RowCount, the data index of cell 0.
		/// </summary>
		[NonSerialized]	public int						MaxCount = 0;
		[NonSerialized]	public	int						MaxLine;
		[NonSerialized]	public int						viewCount;
		[NonSerialized] public int						viewLine;

		/// <summary>
		/// Size of one cell; every cell position and the content size are multiples of it, and its
		/// y must be nonzero since SetDataUpper divides by it.
		/// </summary>
		[SerializeField]	private Vector2				preSize;
		[SerializeField] private bool lockMode=false;
		/// <summary>
		/// Returns a new array, so changing it does not change the pool.
		/// </summary>
		public GameObject[] buff{get { return _buff.ToArray();}}

		[SerializeField] private GameObject _targetUp,_targetDown;
#region[MonoBehaviour]
		private void Update()
		{
		}
#endregion
		public void SetInit(IListExpander o)
		{
			SetParent(o);
			CreatBuff();
		}

		public void SetParent(IListExpander o)
		{
			this._ICoreList = o;
		}

		/// <summary>
		/// Example with _RowCount 3 and _ColumnCount 4: 12 cells, where cells 0–2 get down, 3–5 get
		/// fit, 9–11 get up and 6–8 keep the default none.
		/// </summary>
		public void CreatBuff()
		{
			if (_ICoreList == null)
			{
				return;
			}
			ResetBuff();

			for (int i = 0; i < (_ColumnCount * _RowCount); i++)
			{
				var g = GameObject.Instantiate<GameObject>(_Prefab);
				// In lockMode the cells are parented to the viewport so they stay put while the
				// content scrolls; otherwise they ride on the content.
				g.transform.SetParent(!lockMode?_targetList:_targetRect);
				g.name = i.ToString();

				RectTransform ___T = g.GetComponent<RectTransform>();
				___T.localScale = Vector3.one;
				DrugExpander d=g.GetComponent<DrugExpander>();
				if (d != null) { d.SetPrentTarget(!lockMode?_targetList:_targetRect); }

				if (lockMode)
				{
					ListExpanderReciever select = g.AddComponent<ListExpanderReciever>();
					select.Set(this);
					select.listIndex = i;
				}
				else
				{
					ListExpanderReciever select = g.AddComponent<ListExpanderReciever>();
					select.Set(this);
					select.listIndex = i;
					if (i < _RowCount)
					{
						select.selectDirection = SelectDirect.down;
					}
					if (i >= _RowCount && i < (_RowCount * 2))
					{
						select.selectDirection = SelectDirect.fit;
					}
					else if (i >= (_ColumnCount - 1) * _RowCount)
					{
						select.selectDirection = SelectDirect.up;
					}
				}
				_buff.Add(g);
			}
			// The owner wires navigation only after the whole pool exists.
			_ICoreList.OnSetNavigation(_buff);
		}

		/// <summary>
		/// Differs from CreatBuff: it does not need _ICoreList, places cells at once with
		/// GetMatrixVector, sets no directions and sends no navigation callback.
		/// </summary>
		public void CreatBuffObjects()
		{
			ResetBuff();

			for (int i = 0; i < (_ColumnCount * _RowCount); i++)
			{
				var g = GameObject.Instantiate<GameObject>(_Prefab);
				g.transform.SetParent(_targetList);
				g.name = i.ToString();

				var ___T = g.GetComponent<RectTransform>();
				___T.localScale = Vector3.one;
				___T.anchoredPosition = GetMatrixVector(preSize, i, this._RowCount);

				ListExpanderReciever select = g.AddComponent<ListExpanderReciever>();
				select.Set(this);
				select.listIndex = i;
				_buff.Add(g);
			}
		}
		public bool IsUpperLimit
		{
			get { return (this.viewLine == 0); }
		}

		/// <summary>
		/// True once the last pooled line reaches the last data line, e.g. viewLine 6 +
		/// _ColumnCount 4 == MaxLine 10.
		/// </summary>
		public bool IsDownerLimit
		{
			get { return ((this.viewLine + this._ColumnCount) == this.MaxLine); }
		}

		/// <summary>
		/// Content anchored y grows as it scrolls down, so this is true once the viewport reaches
		/// or passes the bottom of the content.
		/// </summary>
		public bool IsDownerExtend
		{
			get
			{
				var vec = this._targetList.anchoredPosition;
				return (vec.y >= this._targetList.sizeDelta.y - this._targetRect.sizeDelta.y);
			}
		}

		/// <summary>
		/// Creates the list if it is null, so callers can use it before deserialization has filled
		/// it.
		/// </summary>
		public void ResetBuff()
		{
			_buff = _buff ?? new List<GameObject>();
			for (int i = 0; i < _buff.Count; i++)
			{
				GameObject.Destroy(_buff[i]);
			}
			_buff.Clear();
		}
		/// <summary>
		/// Destroys the old cells and then keeps the caller's list object itself as the pool; a
		/// null list leaves everything unchanged.
		/// </summary>
		public void SetListData(List<GameObject> v)
		{
			if ((object)v == null)
			{
				return;
			}

			ResetBuff();
			this._buff = v;
		}
		/// <summary>
		/// Example: n 10 with _RowCount 3 gives MaxLine 3, then 4 for the leftover cell, so the
		/// content becomes 3 × preSize.x wide and 4 × preSize.y tall.
		/// </summary>
		public void SetDataCount(int n)
		{
			if (_ICoreList == null)
			{
				return;
			}

			this.MaxCount = n;
			this.MaxLine = n/this._RowCount;
			if ((n % this._RowCount) > 0) { this.MaxLine++; }
			this._targetList.sizeDelta = GetMatrixSize(preSize, this._RowCount, this.MaxLine);

			// In reversed mode a list taller than the viewport starts scrolled to its bottom.
			if (this._VaRev)
			{
				if ((this._targetRect.sizeDelta.y) < this._targetList.sizeDelta.y)
				{
					var vec2 = this._targetList.anchoredPosition;
					vec2.y = this._targetList.sizeDelta.y - this._targetRect.sizeDelta.y;
					this._targetList.anchoredPosition = vec2;
				}
			}
			// bb true forces every cell to be redrawn, even one whose index has not changed.
			this.SetDataUpper(true, true);
		}
		/// <summary>
		/// Any index outside 0..MaxCount-1 blanks the cell: its name is cleared, listIndex becomes
		/// -1 and the owner gets -1 with false. The cell must have a ListExpanderReciever.
		/// </summary>
		public void SetViewDatas(GameObject g, int v, bool bb)
		{
			if (g == null) { return; }

			g.name = string.Empty;
			ListExpanderReciever select = g.GetComponent<ListExpanderReciever>();
			select.listIndex = -1;

			if (v < MaxCount && v >= 0)
			{
				g.name = v.ToString();
				select.listIndex = v;
				_ICoreList.OnSetDrawData(g, v, bb);
			}
			else
			{
				_ICoreList.OnSetDrawData(g, -1, false);
			}
		}

		public void SetDataUpper(bool v, bool bb)
		{
			float view_pos = (_targetList.anchoredPosition.y < 0) ? 0 : _targetList.anchoredPosition.y;
			////ビューポートの開始位置に対してのずれ値
			float scrollcalc = -preSize.y + view_pos;
			////開始位置を正しい座標に位置変える
			if (v == true)
			{
				scrollcalc -= view_pos % (preSize.y);
			}
			if (lockMode)
			{
				this.viewLine = (int)Mathf.Floor((view_pos +(preSize.y/2)) / preSize.y);
				this.viewCount = this.viewLine * this._RowCount;
			}
			else
			{
				this.viewLine = (int)Mathf.Floor(view_pos / preSize.y) - 1;
				this.viewCount = this.viewLine * this._RowCount;
			}
			
			for (int i = 0, p = 0; i < this._buff.Count; i++)
			{
				if (this._buff[i] != null)
				{
					var ___T = this._buff[i].GetComponent<RectTransform>();
					if (lockMode)
					{
						___T.anchoredPosition = GetPrePos(this.preSize, i, this._RowCount, 0);
					}
					else
					{
						___T.anchoredPosition = GetPrePos(this.preSize, i, this._RowCount, scrollcalc);
					}

					int g = this.viewCount + i;
					// Reversed mode counts data indices backwards, from the end of the pool when
					// the data has fewer lines than the pool has cells, and otherwise from MaxLine
					// - 1.
					if (this._VaRev)
					{
						////ViewBufferの数よりも小さければ反転させる
						if (this.MaxLine < this._buff.Count)
						{
							g = this._buff.Count - 1 - i;
						}
						else
						{
							g = (this.MaxLine - 1) - (this.viewCount + i);
						}
					}
					////インデックス値と違うものは更新
					var select = this._buff[i].GetComponent<ListExpanderReciever>();
					// Rebinding only cells whose index changed avoids a redraw of every cell on
					// each scroll step.
					if ((select != null && select.listIndex != g) || bb)
					{
						SetViewDatas(this._buff[i], g, bb);
					}
				}
			}

			// Navigation is rebuilt after every refresh; in lockMode the top and bottom lines are
			// also linked to _targetUp and _targetDown.
			_ICoreList.OnSetNavigation(this._buff);

			if (lockMode)
			{
				NavigationSetters.SideSetter(_buff, _targetUp, PositionSide.Up, _RowCount);
				NavigationSetters.SideSetter(_buff, _targetDown, PositionSide.Down, _RowCount);
			}
		}
		/// <summary>
		/// Example: n 7 with z 3 gives x slot 1 and y slot 2 through integer remainder and
		/// division, so the result is (g.x, -start - 2·g.y).
		/// </summary>
		private Vector2 GetPrePos(Vector2 g, int n, int z, float start)
		{
			float ___X = Mathf.Floor(n % z);
			float ___Y = Mathf.Floor(n / z);

			return new Vector2(g.x * ___X, -start - (g.y * ___Y));
		}
		/// <summary>
		/// The reference is the first cell of the second pooled line, so the pool needs more than
		/// _RowCount cells. Up lowers the view one line only while at least one cell height of
		/// scroll room is left, and down raises it only while y is at least preSize.y.
		/// </summary>
		public void SetDataUpperEvent(SelectDirect b)
		{
			var ___T = this._targetList.anchoredPosition;
			// Cell y values are negative below the content top, so negating one gives the content
			// offset that puts that cell at the viewport top.
			float ___Y = -this._buff[_RowCount].GetComponent<RectTransform>().anchoredPosition.y;
			float ___X = this._buff[_RowCount].GetComponent<RectTransform>().anchoredPosition.x;
			switch (b)
			{
				case SelectDirect.up:
					if (___T.y <= (this._targetList.sizeDelta.y - this._targetRect.sizeDelta.y - preSize.y))
					{
						___T.y = ___Y + preSize.y;
					}
					break;
				case SelectDirect.down:
					if (preSize.y <= ___T.y)
					{
						___T.y = ___Y - preSize.y;
					}
					break;
				case SelectDirect.right:
					___T.x = ___X + preSize.x;
					break;
				case SelectDirect.left:
					___T.x = ___X - preSize.x;
					break;
				case SelectDirect.fit:
					___T.y = ___Y;
					___T.x=___X;
					break;
			}
			this._targetList.anchoredPosition = ___T;
			if (b != SelectDirect.fit) { this.SetDataUpper(false, false); }
		}
		/// <summary>
		/// Up and down move the content one cell height and clamp it between 0 and the content
		/// height minus the viewport height.
		/// </summary>
		public void SetDataUpperLockEvent(SelectDirect b)
		{
			var ___T = this._targetList.anchoredPosition;
			float max=this._targetList.sizeDelta.y - this._targetRect.sizeDelta.y;
			switch (b)
			{
				case SelectDirect.up:
					___T.y = ___T.y - preSize.y;
					___T.y = ___T.y < 0?0: ___T.y;
					break;
				case SelectDirect.down:
					___T.y = ___T.y + preSize.y;
					___T.y = ___T.y > max ? max : ___T.y;
					break;
			}
			this._targetList.anchoredPosition = ___T;
			this.SetDataUpper(false, false);
		}

		/// <summary>
		/// Returns null past the end, but a negative n is not checked and would throw from the list
		/// indexer.
		/// </summary>
		public GameObject GetBuff(int n)
		{
			if (n < this._buff.Count) { return this._buff[n]; }
			return null;
		}

		/// <summary>
		/// The Vector2 argument is not used; the method only refreshes like UpdatePosition.
		/// </summary>
		public void UpdatePositionActive(Vector2 v)
		{
			this.UpdatePosition();
		}
		public void UpdatePosition()
		{
			if (this._targetRect != null)
			{
				SetDataUpper(true, false);
			}
		}

		/// <summary>
		/// World corners 0 and 2 are bottom-left and top-right. f false tests for overlap and f
		/// true for full containment, against the viewport widened by c on each side, and db adds
		/// the target's own width and height to that margin.
		/// </summary>
		public bool InRectTarget(RectTransform target, Vector2 c, bool f, bool db)
		{
			bool b = false;
			if (target != null && this._targetRect != null)
			{
				////フォーカス先の座標情報
				Vector3[] tr = new Vector3[4];
				target.GetWorldCorners(tr);
				if (db)
				{
					c.x += tr[2].x - tr[0].x;
					c.y += tr[2].y - tr[0].y;
				}

				////スクロールビューの座標情報
				Vector3[] rct = new Vector3[4];
				this._targetRect.GetWorldCorners(rct);
				if (f == false)
				{
					b = (tr[2].x >= (rct[0].x - c.x)) && (tr[0].x <= (rct[2].x + c.x)) && (tr[2].y >= (rct[0].y - c.y)) && (tr[0].y <= (rct[2].y + c.y));
				}
				else
				{
					b = (tr[0].x >= (rct[0].x - c.x)) && (tr[2].x <= (rct[2].x + c.x)) && (tr[0].y >= (rct[0].y - c.y)) && (tr[2].y <= (rct[2].y + c.y));
				}
			}
			return b;
		}

		/// <summary>
		/// Works in content coordinates: it treats the target as one cell sized span from its
		/// anchored position and the window as the viewport size from the content offset, then
		/// shifts the content by however far the span overhangs on each side.
		/// </summary>
		public void SetScreenFoucasRect(RectTransform target)
		{
			if (target != null && this._targetList!=null && this._targetRect != null)
			{
				////位置をずらす為何かのVector配列
				Vector2[] chk = new Vector2[2];
				chk[0].x = target.anchoredPosition.x;
				chk[0].y = -target.anchoredPosition.y;
				chk[1].x = target.anchoredPosition.x + preSize.x;
				chk[1].y = -target.anchoredPosition.y + preSize.y;

				Vector2[] res = new Vector2[2];
				res[0].x = this._targetList.anchoredPosition.x;
				res[0].y = this._targetList.anchoredPosition.y;
				res[1].x = this._targetList.anchoredPosition.x + this._targetRect.sizeDelta.x;
				res[1].y = this._targetList.anchoredPosition.y + this._targetRect.sizeDelta.y;
				var vec = (Vector3)this._targetList.anchoredPosition;
				vec.x = (chk[1].x > res[1].x) ? vec.x - (chk[1].x - res[1].x) : vec.x;
				vec.x = (chk[0].x < res[0].x) ? vec.x + (res[0].x - chk[0].x) : vec.x;
				vec.y = (chk[1].y > res[1].y) ? vec.y - (chk[1].y - res[1].y) : vec.y;
				vec.y = (chk[0].y < res[0].y) ? vec.y + (res[0].y - chk[0].y) : vec.y;
				this._targetList.anchoredPosition = vec;
			}
		}

		/// <summary>
		/// Works in world space: it moves the content transform by the distance the target's
		/// corners stick out past the viewport's corners on each axis.
		/// </summary>
		public void SetScreenFoucas(RectTransform target)
		{
			if (target != null && this._targetList != null && this._targetRect != null)
			{
				////フォーカス先の座標情報
				Vector3[] tr = new Vector3[4];
				target.GetWorldCorners(tr);

				////スクロールビューの座標情報
				Vector3[] rct = new Vector3[4];
				this._targetRect.GetWorldCorners(rct);

				var vec = this._targetList.transform.position;
				vec.x = (tr[2].x > rct[2].x) ? vec.x - (tr[2].x - rct[2].x) : vec.x;
				vec.x = (tr[0].x < rct[0].x) ? vec.x + (rct[0].x - tr[0].x) : vec.x;
				vec.y = (tr[2].y > rct[2].y) ? vec.y - (tr[2].y - rct[2].y) : vec.y;
				vec.y = (tr[0].y < rct[0].y) ? vec.y + (rct[0].y - tr[0].y) : vec.y;
				this._targetList.transform.position = vec;
			}
		}

		/// <summary>
		/// Example with preSize (100,100), content y 250, n 4 and z 3: scrollcalc is -100 + 250 -
		/// 50 = 100, so the result is (100, -(100 + 100)) = (100, -200).
		/// </summary>
		public Vector2 GetMatrixVector(Vector2 g, int n, int z)
		{
			////ビューポートの開始位置に対してのずれ値
			float scrollcalc = -preSize.y + _targetList.anchoredPosition.y - (this._targetList.anchoredPosition.y % (preSize.y));
			return new Vector2((int)(g.x) * (int)((int)(n % z)), -(scrollcalc + ((int)g.y * (int)(n / z))));
		}
		public Vector2 GetMatrixSize(Vector2 g, int x, int y)
		{
			return new Vector2(g.x * x, g.y * y);
		}

		/// <summary>
		/// Requires a ScrollRect on _targetRect. A vertical position of 1 is the top. MaxLine is
		/// left as it is, and the cell selected afterwards is the first one on the top visible line
		/// for the current mode.
		/// </summary>
		public void ResetListPosition()
		{
			this.MaxCount = 0;
			this.viewCount = 0;
			this.viewLine = 0;

			var rect = this._targetRect.GetComponent<ScrollRect>();
			rect.verticalNormalizedPosition = 1;
			rect.horizontalNormalizedPosition = 0;
			if (lockMode == true)
			{
				if(_buff.Count>0 && _buff[0] != null)
				this.SetSelect(this._buff[0].GetComponent<Selectable>());
			}
			else
			{
				if (this._RowCount < this._buff.Count && this._buff[_RowCount] != null)
				{
					this.SetSelect(this._buff[_RowCount].GetComponent<Selectable>());
				}
			}

		}

		/// <summary>
		/// At the top with an up neighbour set, the selection is left to navigation instead of
		/// scrolling.
		/// </summary>
		public void OnReturnSelectUp()
		{
			if (this.IsUpperLimit && this.navigation.selectOnUp != null) { return; }
			this.SetDataUpperLockEvent(SelectDirect.up);
		}
		public void OnReturnSelectDown()
		{
			if (this.IsDownerLimit && this.navigation.selectOnDown != null) { return; }
			this.SetDataUpperLockEvent(SelectDirect.down);
		}


	}
}
