/*
 * Links a clickable UI item holding ExpanderData to an InfoHandlerBase found by name, whose stack
 * data (GetStackData) is the current selection. Hovering hands the item's data to the handler and
 * shows it, and leaving calls SetDataRecall. A left single click selects the item, or deselects it
 * if it already matches the stack. Each frame UpdateCheck syncs the _check marker with that match,
 * and it clears the selection when _enableTarget is hidden. Matching, writing and clearing go
 * through the virtual CheckEqualsStack, OnSetDataStack and OnClearStack, whose base versions do
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CoreSystem.Expander;


namespace CoreSystem
{
	public class InfoReceiverBase : CoreMonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
	{
		#region Field

		/// <summary>
		/// 表示するもの.
		/// </summary>
		[SerializeField]
		protected GameObject _enableTarget;

		/// <summary>
		/// 選択したことを表すもの.
		/// </summary>
		[SerializeField]
		protected GameObject _check;

		/// <summary>
		/// Checkのイメージコンポーネントを取得/生成
		/// </summary>
		UnityEngine.UI.Image _image;


		/// <summary>
		/// データ.
		/// </summary>
		[SerializeField]
		protected ExpanderData _ExpanderData;

		/// <summary>
		/// スタック情報処理コンポーネント.
		/// </summary>
		[SerializeField]
		protected InfoHandlerBase _infoHandlerBase;

		/// <summary>
		/// スタック情報ハンドラー取得リンク.
		/// </summary>
		[SerializeField]
		protected string _infoHandlerBaseName;

		/// <summary>
		/// 選択したスタックを解除させないかどうか.
		/// </summary>
		public bool LockStack;

		/// <summary>
		/// Checkのイメージコンポーネントを取得/生成
		/// </summary>
		protected UnityEngine.UI.Image _checkImage
		{
			get
			{
				// The Image is fetched once and cached; if _check has no Image, the lookup repeats
				// on every access.
				if (_check != null && _image == null)
				{
					_image = _check.GetComponent<UnityEngine.UI.Image>();
				}
				return _image;
			}
		}

		/// <summary>
		/// クリック、選択できるかどうか
		/// </summary>
		[SerializeField]
		public bool Intaractalbe = true;

		/// <summary>
		/// 選択したスタックを解除した時に、削除しないかどうか
		/// </summary>
		public bool NotClear = true;

		/// <summary>
		/// データアクセサ
		/// </summary>
		public object Data
		{
			get
			{
				if (_ExpanderData != null)
				{
					return _ExpanderData.Data;
				}
				return null;
			}
		}

		/// <summary>
		/// _expanderData.Dataを指定タイプで取得を試みます.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T Get<T>()
		{
			// Null data gives default(T); non-null data of another type makes the cast throw
			// InvalidCastException.
			T result = default(T);
			if (_ExpanderData != null && _ExpanderData.Data != null)
			{
				result = (T)_ExpanderData.Data;
			}
			return result;
		}

		/// <summary>
		/// スタック情報ハンドラー取得.
		/// </summary>
		protected InfoHandlerBase infoHandlerBase
		{
			get
			{
				// Resolved lazily by GameObject.Find on _infoHandlerBaseName and cached. While no
				// object by that name exists, the search reruns on each access, including every
				// Update.
				if (_infoHandlerBase == null)
				{
					var obj = GameObject.Find(_infoHandlerBaseName);
					if (obj != null)
					{
						_infoHandlerBase = obj.GetComponent<InfoHandlerBase>();
					}
				}
				return _infoHandlerBase;
			}
		}


		#endregion Field

		#region Method



		void Awake()
		{

		}


		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{
			UpdateCheck();
		}

		public void UpdateCheck()
		{
			if (infoHandlerBase != null && _check != null)
			{
				// When the item is visible, the marker follows EqualsStack, but an item whose
				// ExpanderData is missing or IsNull is never marked.
				if (_enableTarget.activeSelf)
				{
					bool result = false;
					if (_ExpanderData != null && !_ExpanderData.IsNull)
					{
						result = EqualsStack();
					}
					// SetActive is called only on a change, not every frame.
					if (_check.gameObject.activeSelf != result)
					{
						_check.gameObject.SetActive(result);
					}
				}
				else
				{
					// When the item is hidden and still matches the selection, the handler's stack
					// is cleared and the marker is turned off.
					if (EqualsStack())
					{
						infoHandlerBase.ClearStack(true);
					}

					if (_check.gameObject.activeSelf)
					{
						_check.gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// 選択したスタックと、格納されているデータが一致しているかを返す.
		/// </summary>
		/// <returns></returns>
		public bool EqualsStack()
		{
			bool result = false;
			var iStack = infoHandlerBase.GetStackData();
			if (iStack != null && Data != null)
			{
				result = CheckEqualsStack(iStack, Data);
			}
			return result;
		}



		/// <summary>
		/// DataのCheckEquals用メソッド.
		/// </summary>
		/// <param name="stack"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		public virtual bool CheckEqualsStack(object stack, object data)
		{
			// The base never matches, so without an override the marker never shows and clicks
			// always take the select path.
			return false;
		}

		/// <summary>
		/// データをストックへ書き込み
		/// </summary>
		private bool OnSetDataStackEvent()
		{
			bool result = false;
			var iStack = infoHandlerBase.GetStackData();
			if (iStack != null && Data != null)
			{
				result = OnSetDataStack(iStack, Data);
			}
			return result;
		}

		/// <summary>
		/// Returning true tells OnPointerClick that the subclass handled the write, which skips the
		/// default SetDataStack and OnShow.
		/// </summary>
		protected virtual bool OnSetDataStack(object stack, object data)
		{
			return false;
		}

		private void OnClearStackEvent()
		{
			var iStack = infoHandlerBase.GetStackData();
			if (iStack != null && Data != null)
			{
				OnClearStack(iStack, Data);
			}
		}

		protected virtual void OnClearStack(object stack, object data)
		{

		}

		#region IPointerClickHandler

		public virtual void OnPointerClick(PointerEventData ev)
		{
			Debug.Log("OnPointerClick".Field(_ExpanderData.Data));
			if (infoHandlerBase != null
				&& _ExpanderData != null
				&& Intaractalbe
				&& ev.button == PointerEventData.InputButton.Left)
			{
				if (ev.clickCount == 2)
				{
				}
				else if (ev.clickCount == 1)
				{

					// Clicking the current selection deselects it when NotClear is true.
					// OnClearStackEvent runs before ClearStack so that GetStackData still returns
					// the stacked value.
					if (EqualsStack() && NotClear)
					{
						OnClearStackEvent();
						infoHandlerBase.ClearStack();
					}
					else if (!OnSetDataStackEvent())
					{
						// An empty item clicked while a stack exists acts as a deselect and hides
						// the handler, unless LockStack is set, in which case nothing happens.
						if (_ExpanderData.IsNull && infoHandlerBase.IsStack)
						{
							if (!LockStack)
							{
								soundResources.PlayTick2();
								OnClearStackEvent();
								infoHandlerBase.ClearStack();
								infoHandlerBase.OnHide();
							}
						}
						else
						{
							soundResources.PlayTick2();
							infoHandlerBase.SetDataStack(_ExpanderData.Data);
							infoHandlerBase.OnShow();
						}
					}
				}
			}
		}

		#endregion

		#region IPointerEnterHandler

		/// <summary>
		/// The hover preview needs non-null data and uses SetData rather than SetDataStack.
		/// </summary>
		public virtual void OnPointerEnter(PointerEventData ev)
		{
			if (infoHandlerBase != null
				&& _ExpanderData != null
				&& _ExpanderData.Data != null)
			{
				infoHandlerBase.SetData(_ExpanderData.Data);
				infoHandlerBase.OnShow();
			}
		}

		#endregion

		#region IPointerExitHandler

		public virtual void OnPointerExit(PointerEventData ev)
		{
			if (infoHandlerBase != null
				&& _ExpanderData != null)
			{
				infoHandlerBase.SetDataRecall();
			}
		}

		#endregion

		#region CoreMonobehaviour

		/// <summary>
		/// Reset and OnValidateComponent run the same CheckComponents calls, binding _check from
		/// "Check" and _ExpanderData from "this" in both paths.
		/// </summary>
		public override void ResetComponent()
		{
			_check = CheckComponents<GameObject>(_check, "Check");
			_ExpanderData = CheckComponents<ExpanderData>(_ExpanderData, "this");
		}

		public override void OnValidateComponent()
		{
			_check = CheckComponents<GameObject>(_check, "Check");
			_ExpanderData = CheckComponents<ExpanderData>(_ExpanderData, "this");
		}

		#endregion CoreMonobehaviour

		#endregion Method
	}

}
