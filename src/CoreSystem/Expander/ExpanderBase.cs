/*
 * Turns a Unity Selectable of type T into a button that sends EventSystem click, submit, enter,
 * exit, select and deselect callbacks to separate serialized ExpanderButtonEvent lists. Each list
 * is invoked with a ButtonEventData built from this GameObject, buttonIndex and the event data.
 * Click, enter and exit pass through the same gates in order: IsActiveButton, then a per-event
 * enable flag, then the shared enabledEvent switch. They then play an optional sound through
 * SoundManager5 before invoking the event. OnSubmit falls back to OnPointerClick when there are no
 * submit listeners. OnPointerEnter can move the EventSystem selection to this object, which in
 * turn drives OnSelect. m_ButtonTarget must be set in the inspector or by SetControlComponents
 * before the state and enable helpers run, because they use it without a null check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using CoreSystem.SoundManager;
using TMPro;

namespace CoreSystem.Expander
{
    /// <summary>
    /// 継承基底用ボタンコンポーネント
    /// </summary>
    public partial class ExpanderBase<T> : ExpanderEventBase, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, ISubmitHandler, ISelectHandler, IDeselectHandler, ICallButtonEvent where T: Selectable
    {
        /// <summary>
        /// ButtonComponentのキャッシュ.
        /// </summary>
        [SerializeField]
        protected T m_ButtonTarget;

        /// <summary>
        /// クリック時・決定時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnClick;

        /// <summary>
        /// 中クリック時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnMiddleClick;

        /// <summary>
        /// ダブルクリック時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnDoubleClick;

        /// <summary>
        /// タッチ時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnTaping;

        /// <summary>
        /// ポインタイン時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnEnter;

        /// <summary>
        /// ポインタアウト時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnExit;

        /// <summary>
        /// 選択時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnSelect;

        /// <summary>
        /// 選択解除時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnDeselect;

        /// <summary>
        /// 決定時の処理
        /// </summary>
        [SerializeField]
        protected ExpanderButtonEvent m_OnSubmit;

        /// <summary>
        /// Master switch checked by click, submit, enter, exit and select; setting it through
        /// enabledEvent also shows or hides m_EnableTarget.
        /// </summary>
        [SerializeField]
        protected bool m_enabledEvent = true;

        /// <summary>
        /// Cached ExpanderData, read through expanderData and sent as the only element of the data
        /// array on click, enter and exit events.
        /// </summary>
        [SerializeField]
        protected ExpanderData _expanderData;

        /// <summary>
        /// Gates click dispatch in OnPointerClick; changing it through enableClick also recolors
        /// the label and icon.
        /// </summary>
        [SerializeField]
        protected bool m_enableClick = true;

        /// <summary>
        /// Checked only after OnPointerEnter has already moved the selection, so the selection
        /// still changes when this is false.
        /// </summary>
        [SerializeField]
        protected bool m_enableEnter = true;

        [SerializeField]
        protected bool m_enableExit = true;

        [SerializeField]
        protected bool m_enableSelect = true;

        /// <summary>
        /// Checked by OnSubmit before both the submit event and the click fallback.
        /// </summary>
        [SerializeField]
        protected bool m_enableSubmit = true;

        /// <summary>
        /// When true, each click that passes the gates calls
        /// CoreModalControl.Instance.SetLock(false) before the sound and listeners run.
        /// </summary>
        public bool ClickLock = false;
        /// <summary>
        /// Turns on tap-to-select. With one touch, the first tap on an object only selects it, and
        /// the next tap on the same object clicks.
        /// </summary>
        [SerializeField]
        protected bool m_DoubleTap;
        /// <summary>
        /// Static in a generic class, so there is one value for each T, shared by every instance
        /// with that T. A tap on another object of the same T takes the slot, and this object then
        /// needs a fresh first tap.
        /// </summary>
        public static GameObject m_DoubleTapTarget;
        protected int m_pointerId = 0;
        /// <summary>
        /// When true, OnSelect and OnDeselect skip their events while mouse buttons are held, so a
        /// selection change during a press only updates the shared selection targets.
        /// </summary>
        [SerializeField]
        protected bool m_DrugLock;
        [SerializeField]
        protected bool m_longtap = false;
        protected float m_longtapCount = 1f;
        /// <summary>
        /// Exact live touch count that sends a click to m_OnTaping instead of m_OnClick. With 1, a
        /// single-finger tap goes to m_OnTaping when it has inspector-set listeners.
        /// </summary>
        [SerializeField]
        protected int m_touchCount = 1;

        public T ButtonTarget
        {
            get { return m_ButtonTarget; }
        }

        public bool enabledEvent
        {
            get { return m_enabledEvent; }
            // Keeps m_EnableTarget's active state equal to the flag; a null target skips only that
            // step.
            set
            {
                m_enabledEvent = value;
                if( m_EnableTarget != null)
                {
                    m_EnableTarget.SetActive(m_enabledEvent);
                }
            }
        }

        public ExpanderButtonEvent onClick
        {
            get { return m_OnClick; }
        }

        /// <summary>
        /// Adds a runtime listener alongside any inspector-set ones.
        /// </summary>
        public void AddClick(UnityAction<ButtonEventData> ev)
        {
            m_OnClick.AddListener(ev);
        }
        /// <summary>
        /// RemoveAllListeners drops only runtime listeners, so click handlers set in the inspector
        /// keep firing next to ev.
        /// </summary>
        public void SetClick(UnityAction<ButtonEventData> ev)
        {
            m_OnClick.RemoveAllListeners();
            m_OnClick.AddListener(ev);
        }
        /// <summary>
        /// Replaces the whole event object, so this component stops firing its earlier listeners of
        /// both kinds; ev must not be null, because OnPointerClick invokes it unchecked.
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

        /// <summary>
        /// Inspector-set click listeners survive, because UnityEvent.RemoveAllListeners only
        /// removes runtime ones.
        /// </summary>
        public void ResetClick()
        {
            m_OnClick.RemoveAllListeners();
        }

        public ExpanderButtonEvent OnEnterEvent
        {
            get { return m_OnEnter; }
        }

        public ExpanderButtonEvent OnExitEvent
        {
            get { return m_OnExit; }
        }

        public ExpanderButtonEvent OnSelectEvent
        {
            get { return m_OnSelect; }
        }

        public ExpanderButtonEvent OnDeselectEvent
        {
            get { return m_OnDeselect; }
        }

        public ExpanderButtonEvent OnSubmitEvent
        {
            get { return m_OnSubmit; }
        }

        public ExpanderData expanderData
        {
			// Fetches ExpanderData from this GameObject on first read and stores it in
			// _expanderData for later reads.
			get { return _expanderData = _expanderData ?? GetComponent<ExpanderData>(); }
        }

        public bool enableClick
        {
            get { return m_enableClick; }
            // Also passes the new value to SetLabel: false tints the label and icon with
            // m_LabelColor, and true restores white.
            set {
                m_enableClick = value;
                SetLabel(m_enableClick);
            }
        }

        public bool enableEnter
        {
            get { return m_enableEnter; }
            set { m_enableEnter = value; }
        }

        public bool enableExit
        {
            get { return m_enableExit; }
            set { m_enableExit = value; }
        }

        public bool enableSelect
        {
            get { return m_enableSelect; }
            set { m_enableSelect = value; }
        }

        public bool enableSubmit
        {
            get { return m_enableSubmit; }
            set { m_enableSubmit = value; }
        }

        public bool ButtonEnabled
        {
            get { return enabled; }
            // Switches this component and the Selectable together; the getter reports only this
            // component's enabled flag.
            set
            {
                enabled = value;
                m_ButtonTarget.enabled = enabled;
            }
        }

        public bool interactable
        {
            set{ m_ButtonTarget.interactable = value; }
            get{ return m_ButtonTarget.interactable; }
        }

        /// <summary>
        /// true paints the Text label and the Icon image white, and false tints both with
        /// m_LabelColor. A null reference is skipped, and m_MLabelTarget is left as it is.
        /// </summary>
        public void SetLabel(bool b)
        {
            if(m_LabelTarget!=null)
            {
                if (b == true)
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
                if (b == true)
                {
                    m_IconTarget.color = Color.white;
                }
                else
                {
                    m_IconTarget.color = m_LabelColor;
                }
            }

        }

        public virtual void ResetControlComponents()
        {
           
        }

        /// <summary>
        /// Fills only references that are still null: the T on this GameObject, the first Text and
        /// the first TextMeshProUGUI on this object or its children, the Image on a child named
        /// Icon, and the GameObject of a child named Check. Assignments made in the inspector are
        /// kept.
        /// </summary>
        public virtual void SetControlComponents()
        {
            if (m_ButtonTarget == null)
            {
                m_ButtonTarget = GetComponent<T>();
            }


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
                Transform nt = transform.Find("Icon");
                if (nt != null)
                {
                    m_IconTarget = nt.GetComponent<Image>();
                }
            }

            if (m_CheckTarget == null)
            {
                Transform nt = transform.Find("Check");
                if (nt != null)
                {
                    m_CheckTarget = nt.gameObject;
                }
            }


        }

        protected override void Awake()
        {
            base.Awake();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
		}


        /// <summary>
        /// Returns at the first failing check, in this order: a drag, the first tap of double-tap
        /// mode, a right button with no touches, a middle button without inspector-set middle
        /// listeners, IsActiveButton, and the two enable flags. Only after these does it release
        /// the modal lock, play ClickSound and fire one event.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // A pointer release that ends a drag is not treated as a click.
            if (eventData.dragging)
                return;


            // Input.touchCount == 1 limits this to single-finger touch; mouse clicks report zero
            // touches and skip the block.
            if ( m_DoubleTap && Input.touchCount == 1)
            {
               
                // On a first tap, or after another object took the slot, the tap records this
                // object, selects it instead of clicking, and stops. A tap with m_DoubleTapTarget
                // already equal to this object falls through to the click path.
                if (m_DoubleTapTarget == null || m_DoubleTapTarget != gameObject)
                {
                    m_DoubleTapTarget = gameObject;
                    OnSelect(eventData);
                    return;
                }
            }



            // Right mouse clicks are dropped; while a touch is down, the button value is not
            // checked here.
            if (Input.touchCount == 0 && eventData.button == PointerEventData.InputButton.Right)
            {
                return;
            }

            // GetPersistentEventCount counts only inspector-set listeners, so a middle click is
            // dropped even when runtime listeners were added to m_OnMiddleClick.
            if(m_OnMiddleClick.GetPersistentEventCount() == 0 && eventData.button == PointerEventData.InputButton.Middle)
            {
                return;
            }


            if (IsActiveButton)
            {
                return;
            }
            if (!m_enableClick || !enabledEvent)
                return;

            if (ClickLock)
            {
                CoreModalControl.Instance.SetLock(false);
            }
     

            if (ClickSound != null)
            {
                if (SoundManager5.Instance != null)
                {
                    SoundManager5.Instance.PlaySystem(ClickSound);

                }
            }


			// Exactly one event fires, chosen in this order: middle button, then clickCount 2,
			// then m_OnTaping when it has inspector-set listeners and the touch count equals
			// m_touchCount, else m_OnClick. Example: for a mouse double click, the first click has
			// clickCount 1 and runs m_OnClick, and the second runs only m_OnDoubleClick.
			if (eventData.button == PointerEventData.InputButton.Middle)
            {
                m_OnMiddleClick.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex,new[] { expanderData }));
		 	}
			else if (eventData.clickCount == 2)
			{
				m_OnDoubleClick.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex,new[] { expanderData }));
			}
			else if (m_OnTaping.GetPersistentEventCount() > 0 && Input.touchCount == m_touchCount)
            {
                m_OnTaping.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex,new[] { expanderData }));
		 	}
		 	else
		 	{
				m_OnClick.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex,new[] { expanderData }));
		 	}
        }

        /// <summary>
        /// Builds a left-button PointerEventData, because submit carries no pointer. With submit
        /// listeners (IsEvent), it invokes m_OnSubmit with a null data array. Otherwise it replays
        /// the press through OnPointerClick, so the same gates, sound and dispatch apply. The
        /// synthesized data has clickCount 0 and is not dragging, so it never takes the middle or
        /// double-click branch.
        /// </summary>
        public void OnSubmit(BaseEventData eventData)
        {
            if (!enabledEvent)
                return;
            if (!this.m_enableSubmit)
                return;

            var pointerData = new PointerEventData(EventSystem.current);
            pointerData.button = PointerEventData.InputButton.Left;
            if (m_OnSubmit.IsEvent)
            {
                m_OnSubmit.Invoke(new ButtonEventData(gameObject, null, pointerData, buttonIndex, null));
            }
            else
            {
                OnPointerClick(pointerData);
            }
        }

        /// <summary>
        /// When m_SingleMode is false, hovering makes this the EventSystem's selected object, which
        /// deselects the previous one and calls OnSelect here. This runs before IsActiveButton and
        /// the enable flags, so it happens even when the enter event is suppressed.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            if (!m_SingleMode)
            {
                EventSystem.current.SetSelectedGameObject(this.gameObject);		 		 
 	        }
            if (IsActiveButton)
            {
                return;
            }


            if (!m_enableEnter || !enabledEvent )
                return;


            
            if (EnterSound != null)
            {
                if (SoundManager5.Instance != null)
                {
                    SoundManager5.Instance.PlaySystem(EnterSound);
                }
            }

                if (m_OnEnter.IsEvent)
            {
                m_OnEnter.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex,new[] { expanderData }));
            }
        }

        /// <summary>
        /// Same order as OnPointerEnter without the selection step: the gates, then ExitSound, then
        /// m_OnExit only when it reports IsEvent.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            if (IsActiveButton)
            {
                return;
            }
            if (!m_enableExit || !enabledEvent )
                return;




            if (ExitSound != null)
            {
                if (SoundManager5.Instance != null)
                {
                    SoundManager5.Instance.PlaySystem(ExitSound);
                }
            }

            if (m_OnExit.IsEvent)
            {
                m_OnExit.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex, new[] { expanderData }));
            }
        }

        //==================================================================================================
        //
        //　表示切り替え
        //
        //==================================================================================================

		public static void buttonAllOverride(Transform tr)
		{
            // Clears overrideSprite on every Image on tr and its children so each shows its own
            // sprite again; GetComponentsInChildren without includeInactive skips inactive
            // objects.
            Image[] images = tr.GetComponentsInChildren<Image>();
            foreach(Image image in images)
            {
                image.overrideSprite = null;
            }
		}

        /// <summary>
        /// Same effect as SetButtonState(SelectionState.Normal).
        /// </summary>
        public void SetButtonStateReset()
        {
            m_ButtonTarget.image.overrideSprite = null;
        }

        public void SetButtonDisable()
        {
            SetButtonDisable(SelectionState.Normal);
        }

        /// <summary>
        /// Shows the sprite for st, then disables the Selectable component itself rather than its
        /// interactable flag; SetButtonEnable reverses this and restores the Normal look.
        /// </summary>
        public void SetButtonDisable(SelectionState st)
        {
            SetButtonState(st);
            m_ButtonTarget.enabled = false;
        }

        public void SetButtonEnable()
        {
            SetButtonState(SelectionState.Normal);
            m_ButtonTarget.enabled = true;
        }

        /// <summary>
        /// Forces a look by setting overrideSprite from the Selectable's spriteState. Normal clears
        /// the override so the base sprite shows, and any other value leaves the current override
        /// unchanged. m_ButtonTarget must have an Image.
        /// </summary>
        public void SetButtonState(SelectionState st)
        {
            switch(st)
            {
                case SelectionState.Normal:
                    m_ButtonTarget.image.overrideSprite = null;
                    break;
                case SelectionState.Highlighted:
                    m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.highlightedSprite;
                    break;
                case SelectionState.Pressed:
                    m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.pressedSprite;
                    break;
                case SelectionState.Disabled:
                    m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.disabledSprite;
                    break;
            }
        }

        /// <summary>
        /// With m_DrugLock set and the left or middle mouse button held, only selectTarget and
        /// backupSelectTarget are updated, with no sound or m_OnSelect; this branch runs before the
        /// enabledEvent check. backupSelectTarget is written only when Defocus is false and this
        /// GameObject is activeSelf.
        /// </summary>
        public virtual void OnSelect(BaseEventData eventData)
        {
            if (m_DrugLock)
            {
                if(Input.GetMouseButton(0) || Input.GetMouseButton(2))
                {
                    selectTarget = this.gameObject;
                    if(!Defocus)
                    {
                        if(gameObject.activeSelf)
                        {
                            backupSelectTarget = this.gameObject;
                        }
                    }

                    return;
                }
            }


            if (!enabledEvent)
                return;

            if (SelectSound != null)
            {
                if (SoundManager5.Instance != null)
                {
                    SoundManager5.Instance.PlaySystem(SelectSound);
                }
            }

            // Listeners run before selectTarget is set, so during the call they still see the
            // previous selection.
            m_OnSelect.Invoke(new ButtonEventData(gameObject, null, new PointerEventData(EventSystem.current), buttonIndex, null));
            selectTarget = this.gameObject;
            if (!Defocus)
            {
                if (gameObject.activeSelf)
                {
                    backupSelectTarget = this.gameObject;
                }
            }
        }


        /// <summary>
        /// With m_DrugLock set, deselection is skipped only while the left button is held.
        /// enabledEvent does not gate m_OnDeselect.
        /// </summary>
        public virtual void OnDeselect(BaseEventData eventData)
        {
            if (m_DrugLock)
            {
                if (Input.GetMouseButton(0))
                {
                    return;

                }
            }
            m_OnDeselect.Invoke(new ButtonEventData(gameObject, null, new PointerEventData(EventSystem.current), buttonIndex, null));
        }

        /// <summary>
        /// TriggerEvent and ExecuteClick both route a click for this GameObject through
        /// CoreModalControl.ExecuteEventClick instead of calling OnPointerClick directly.
        /// </summary>
        public void TriggerEvent()
        {
            CoreModalControl.ExecuteEventClick(gameObject);
        }

        public void ExecuteClick()
        {
            CoreModalControl.ExecuteEventClick(gameObject);
        }

        /// <summary>
        /// Enter, select and submit are likewise routed through CoreModalControl for this
        /// GameObject.
        /// </summary>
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

        /// <summary>
        /// Tints the Selectable's targetGraphic; a null graphic throws.
        /// </summary>
        public void SetBaseColor(Color c)
        {
            m_ButtonTarget.targetGraphic.color = c;
        }
    }
}
