/*
 * A clickable UI element that turns pointer, submit, select and deselect events into serialized
 * ExpanderButtonEvent slots. Each slot receives a new ButtonEventData built from this gameObject
 * and buttonIndex, and for pointer events also from the ExpanderData component. OnPointerClick
 * chooses a single slot from the mouse button, the click count and the touch count. Events pass
 * only when the component is active, enabledEvent is true and the matching enable flag is true.
 * Sounds come from the base properties and play through SoundManager5. The Execute helpers forward
 * to CoreModalControl.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CoreSystem.SoundManager;
using TMPro;

namespace CoreSystem.Expander
{
    public class IndependenceBase : ExpanderEventBase , IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, ISubmitHandler, ISelectHandler, IDeselectHandler, ICallButtonEvent
    {
		/// <summary>
		/// クリック
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnClick;
		/// <summary>
		/// 中クリック
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnMiddleClick;
		/// <summary>
		/// ダブルクリック
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnDoubleClick;
		/// <summary>
		/// タッチクリック
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnTaping;
		/// <summary>
		/// マウスオン
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnEnter;
		/// <summary>
		/// マウスオフ
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnExit;
		/// <summary>
		/// 選択
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnSelect;
		/// <summary>
		/// 選択解除
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnDeselect;
		[SerializeField]
		protected ExpanderButtonEvent m_OnSubmit;

		[SerializeField]
		protected ExpanderData _expanderData;

        /// <summary>
        /// When true, a click that passes every gate calls CoreModalControl.Instance.SetLock(false)
        /// before the sound and the event.
        /// </summary>
        public bool ClickLock;
        [SerializeField]
		protected bool m_DoubleTap = false;
		/// <summary>
		/// Static, so one double-tap target is shared by every instance. A first tap on a different
		/// object replaces it.
		/// </summary>
		public static GameObject m_DoubleTapTarget = null;
		

		protected int m_pointerId;

		public bool interactable;

        [SerializeField]
		protected bool m_enabledEvent = true;

        /// <summary>
        /// Setting this shows or hides m_EnableTarget to match. Changing m_enabledEvent directly
        /// does not update the target.
        /// </summary>
        public bool enabledEvent
        {
            get
            {
                return m_enabledEvent;
            }
            set
            {
				m_enabledEvent = value;
				if (m_EnableTarget != null)
				{
					m_EnableTarget.SetActive(m_enabledEvent);
				}
            }
        }
		/// <summary>
		/// ドラッグするとイベントを取消す
		/// </summary>
		[SerializeField]
		protected bool m_DrugLock;

		[SerializeField]
		protected bool m_longtap;
		protected float m_longtapCount = 1f;

		/// <summary>
		/// The tapping event fires only when Input.touchCount equals this value at click time.
		/// </summary>
		[SerializeField]
		protected int m_touchCount = 1;

        public ExpanderButtonEvent onClick
        {
            get
            {
                return m_OnClick;
            }
        }

        public void AddClick(UnityAction<ButtonEventData> ev)
        {
            m_OnClick.AddListener(ev);
        }

        /// <summary>
        /// RemoveAllListeners drops only listeners added at runtime, so listeners wired in the
        /// Inspector stay and fire together with ev.
        /// </summary>
        public void SetClick(UnityAction<ButtonEventData> ev)
        {
			m_OnClick.RemoveAllListeners();
            m_OnClick.AddListener(ev);
        }

        /// <summary>
        /// Replaces the whole event object, including its Inspector listeners. Code still holding
        /// the old event through onClick or GetClick no longer affects this button.
        /// </summary>
        public void SetClick(ExpanderButtonEvent ev)
        {
            m_OnClick = ev;
        }

        public void RemoveClick(UnityAction<ButtonEventData> ev)
        {
            m_OnClick.RemoveListener(ev);
        }

        public ExpanderButtonEvent GetClick()
        {
            return m_OnClick;
        }

        public void ResetClick()

        {
            m_OnClick.RemoveAllListeners();
        }

        public ExpanderButtonEvent OnEnterEvent
		{
			get
            {
                return m_OnEnter;
            }
		}

        public ExpanderButtonEvent OnExitEvent
		{
			get
			{
				return m_OnExit;
			}
		}

        public ExpanderButtonEvent OnSelectEvent
        {
            get
            {
                return m_OnSelect;
            }
        }

        public ExpanderButtonEvent OnDeselectEvent
        {
            get
            {
                return m_OnDeselect;
            }
        }

        public ExpanderButtonEvent OnSubmitEvent
        {
            get
            {
                return m_OnSubmit;
            }
        }

		public ExpanderData expanderData
		{
			get
			{
				// Falls back to GetComponent. If no component is found, the lookup repeats on each
				// access and null is passed on to events as the single array element.
				return _expanderData ?? (_expanderData = GetComponent<ExpanderData>());
			}
		}

		[SerializeField]
        protected bool m_enableClick = true;

        /// <summary>
        /// Gets or sets the enable click.
        /// </summary>
        /// <value>The enable click.</value>
        public bool enableClick
        {
            get
            {
                return m_enableClick;
            }
            set
            {
                // Also recolours the label and icon through SetLabel, so a disabled click looks
                // dimmed.
                m_enableClick = value;
                SetLabel(m_enableClick);
            }
        }

        [SerializeField]
        protected bool m_enableEnter = true;

        public bool enableEnter
        {
            get
            {
                return m_enableEnter;
            }
            set
            {
                m_enableEnter = value;
            }
        }

        [SerializeField]
        protected bool m_enableExit = true;

        public bool enableExit
        {
            get
            {
                return m_enableExit;
            }
            set
            {
                m_enableExit = value;
            }
        }

        [SerializeField]
        protected bool m_enableSelect = true;

        public bool enableSelect
        {
            get
            {
                return m_enableSelect;
            }
            set
            {
                m_enableSelect = value;
            }
        }

        [SerializeField]
        protected bool m_enableSubmit = true;

        public bool enableSubmit
        {
            get
            {
                return m_enableSubmit;
            }
            set
            {
                m_enableSubmit = value;
            }
        }

        /// <summary>
		/// コンポーネントをリセットする
        /// </summary>
        public virtual void ResetControlComponents()
		{

		}

		/// <summary>
		/// コンポーネントをセットする
		/// </summary>
		public virtual void SetControlComponents()
		{
			// Fills only the references still unset: the first Text or TextMeshProUGUI in this
			// object or its active children, and the direct children named "Icon" and "Check".
			if (m_LabelTarget == null)
			{
                m_LabelTarget = transform.GetComponentInChildren<Text>();
            }
			if (m_MLabelTarget == null)
			{
				m_MLabelTarget = transform.GetComponentInChildren<TextMeshProUGUI>();
            }
			if (m_IconTarget == null)
            {
                Transform icon = this.transform.Find("Icon");
				if (icon != null)
				{
                    m_IconTarget = icon.GetComponent<Image>();
				}
			}
            if (m_CheckTarget == null)
            {
                Transform check = this.transform.Find("Check");
                if (check != null)
                {
                    m_CheckTarget = check.gameObject;
                }
            }
		}

        protected override void Awake()
        {
            base.Awake();
		}

        // Update is called once per frame
        void Update()
        {
            
        }

        /// <summary>
        /// Every click that gets past the gates raises exactly one event. The order of checks is
        /// middle button, then clickCount 2, then tapping, then plain click; for example, a left
        /// click with clickCount 3 goes to m_OnClick.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // A release at the end of a drag raises nothing.
            if (!eventData.dragging)
            {
	            //ダブルタッチ
	            if (m_DoubleTap && Input.touchCount == 1)
	            {
		            // With double-tap on, the first single-touch tap on this object only selects
		            // it and records it. A second tap on the same object falls through to the
		            // normal click handling.
		            if (m_DoubleTapTarget == null || m_DoubleTapTarget != gameObject)
		            {
			            m_DoubleTapTarget = gameObject;
			            OnSelect(eventData);
			            return;
		            }
	            }

	            //右クリックは無効
                if (Input.touchCount == 0 && eventData.button == PointerEventData.InputButton.Right)
                {
                    return;
                }
                
                // A middle click is dropped unless m_OnMiddleClick has Inspector listeners.
                if (m_OnMiddleClick.GetPersistentEventCount() == 0 && eventData.button == PointerEventData.InputButton.Middle)
				{
                    return;
				}

	            // IsActiveButton is true when IsActive() is false, that is, when the component is
	            // disabled or its object is inactive.
	            if (IsActiveButton || !m_enableClick || !enabledEvent)
		            return;
                
                if (ClickLock)
                {
                    CoreModalControl.Instance.SetLock(false);
                }

                if (ClickSound != null && SoundManager.SoundManager5.Instance != null)
                {
	                SoundManager.SoundManager5.Instance.PlaySystem(ClickSound);
                }

	            if (eventData.button == PointerEventData.InputButton.Middle)
                {
	                m_OnMiddleClick.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex , new ExpanderData[] { expanderData }));
                }
				else if (eventData.clickCount == 2)
                {
                    m_OnDoubleClick.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex, new ExpanderData[] { expanderData }));
                }
				else if (m_OnTaping.GetPersistentEventCount() > 0 && Input.touchCount == m_touchCount)
				{
                	m_OnTaping.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex, new ExpanderData[] { expanderData }));
				}
                else
                {
                    m_OnClick.Invoke(new ButtonEventData(gameObject,null,  eventData, buttonIndex , new ExpanderData[] { expanderData }));
                }
            }
        }

        /// <summary>
        /// Turns a submit into a synthetic left-button pointer event. If m_OnSubmit has Inspector
        /// listeners, they get it with no ExpanderData. Otherwise OnPointerClick runs and applies
        /// its own gates, and the default clickCount of 0 routes it to tapping or a plain click.
        /// </summary>
        public void OnSubmit(BaseEventData eventData)
        {
            if (enabledEvent && m_enableSubmit)
            {
	            PointerEventData tempev = new PointerEventData(EventSystem.current)
	            {
		            button = PointerEventData.InputButton.Left
	            };
                if (m_OnSubmit.IsEvent)
                {
                    m_OnSubmit.Invoke(new ButtonEventData(gameObject, null , tempev, buttonIndex, null));
				}
				else
				{
                    OnPointerClick(tempev);
				}
            }
        }

        /// <summary>
        /// Uses white for enabled and m_LabelColor for disabled. The TextMeshPro label is not
        /// changed here.
        /// </summary>
        public void SetLabel(bool b)
        {
            if (m_LabelTarget != null)
            {
                if (b)
                {
                    m_LabelTarget.color = Color.white;
                }
                else
                {
                    m_LabelTarget.color = m_LabelColor;
                }
            }
            if (m_IconTarget != null)
            {
                if (b)
                {
                    m_IconTarget.color = Color.white;
                }
                else
                {
                    m_IconTarget.color = m_LabelColor;
                }
            }
        }

        private bool IsActiveButton
        {
            get
            {
	            return !IsActive();
            }
        }

        /// <summary>
        /// When m_SingleMode is false, hovering also makes this the EventSystem selection, which
        /// sends OnSelect. That happens before the enter gates, so it happens even when entering is
        /// disabled.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            if (!m_SingleMode)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }

	        if (IsActiveButton || !m_enableEnter || !enabledEvent)
		        return;

            if (EnterSound != null && SoundManager.SoundManager5.Instance != null)
            {
	            SoundManager.SoundManager5.Instance.PlaySystem(EnterSound);
            }
            if (m_OnEnter.IsEvent)
            {
                m_OnEnter.Invoke(new ButtonEventData(gameObject, null , eventData, buttonIndex, new ExpanderData[] { expanderData }));
			}
		}

		/// <summary>
		/// Passes through the same active and enabledEvent gates as enter, using the enableExit
		/// flag. Then it plays the exit sound and fires m_OnExit only if that event has Inspector
		/// listeners.
		/// </summary>
		public void OnPointerExit(PointerEventData eventData)
        {
            //タッチ範囲外です。
            if (IsActiveButton || !m_enableExit || !enabledEvent)
                return;


            if (ExitSound != null && SoundManager.SoundManager5.Instance != null)
            {
	            SoundManager.SoundManager5.Instance.PlaySystem(ExitSound);
            }
            if (m_OnExit.IsEvent)
            {
                m_OnExit.Invoke(new ButtonEventData(gameObject, null, eventData , buttonIndex, new ExpanderData[] { expanderData }));
            }
        }

        /// <summary>
        /// ボタンイメージをすべて標準に戻す
        /// </summary>
        /// <param name="tr">Tr.</param>
        public static void buttonAllOverride(Transform tr)
        {
            Image[] imgs = tr.GetComponentsInChildren<Image>();
            foreach (Image img in imgs)
            {
                img.overrideSprite = null;
            }
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            // While drag lock is on and the left or middle mouse button is held, the selection is
            // recorded but no sound plays and no event is raised.
            if (m_DrugLock && (Input.GetMouseButton(0) || Input.GetMouseButton(2)))
            {
                selectTarget = gameObject;
                if (!Defocus && gameObject.activeSelf)
                {
                    backupSelectTarget = gameObject;
                }
                return;
            }

            // Only enabledEvent gates the select sound and event here.
            if (!enabledEvent) return;

            if (SelectSound != null && SoundManager.SoundManager5.Instance != null)
            {
	            SoundManager.SoundManager5.Instance.PlaySystem(SelectSound);
            }
            // Listeners get a new PointerEventData instead of the incoming event data, and no
            // ExpanderData.
            m_OnSelect.Invoke(new ButtonEventData(gameObject, null, new PointerEventData(EventSystem.current) , buttonIndex));
            selectTarget = gameObject;
            if (!Defocus && gameObject.activeSelf) {
                backupSelectTarget = gameObject;
            }
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            // With drag lock on, holding the left button suppresses the deselect event. Deselect
            // is not gated by enabledEvent.
            if (m_DrugLock && Input.GetMouseButton(0))
            {
                return;
            }

            m_OnDeselect.Invoke(new ButtonEventData(gameObject,null, new PointerEventData(EventSystem.current)  , buttonIndex));
        }

        /// <summary>
        /// Does the same as ExecuteClick: both forward this gameObject to
        /// CoreModalControl.ExecuteEventClick.
        /// </summary>
        public void TriggerEvent()
        {
            CoreModalControl.ExecuteEventClick(gameObject);
		}

		public void ExecuteClick()
		{
            CoreModalControl.ExecuteEventClick(gameObject);
        }

        public void ExecuteEnter()
        {
            CoreModalControl.ExecuteEventEnter(gameObject);
        }

        public void ExecuteSelect()
        {
            CoreModalControl.ExecuteEventSelect(gameObject);
        }

		public void EventSubmit()
		{
			CoreModalControl.ExecuteEventSubmit(gameObject);
		}
    }
}
