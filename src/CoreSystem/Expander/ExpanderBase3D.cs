/*
 * Gives a 3D object with a BoxCollider button behaviour. EventSystem click, submit, enter, exit,
 * select and deselect callbacks go to serialized ExpanderButtonEvent lists, each invoked with a
 * ButtonEventData carrying this GameObject, buttonIndex and a null data array. The collider is the
 * on/off control: enabledEvent, interactable and ButtonEnabled all write its enabled flag.
 * Selection is tracked in static fields shared by every instance. OnSubmit falls back to
 * OnPointerClick when there are no submit listeners. There are no sounds, no IsActiveButton check
 * and no double-click event, and clicks dispatch only while m_OnClick reports IsEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using CoreSystem.SoundManager;

namespace CoreSystem.Expander
{
    /// <summary>
    /// 継承基底用ボタンコンポーネント
    /// </summary>
    public class ExpanderBase3D : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, ISubmitHandler, ISelectHandler, IDeselectHandler, ICallButtonEvent
    {
		/// <summary>
		/// Static, so every ExpanderBase3D writes to the same last-selected object; OnSelect sets
		/// it on each selection that passes or hits the drag lock.
		/// </summary>
		public static GameObject selectTarget;
		public static GameObject selectTargetDrop;
        /// <summary>
        /// Last selected object that had Defocus off and was activeSelf at selection time.
        /// </summary>
        public static GameObject backupSelectTarget;
        /// <summary>
        /// When false, pointer enter also makes this object the EventSystem selection.
        /// </summary>
        [SerializeField]
        bool m_SingleMode = true;

        /// <summary>
        /// Copied unchanged into every ButtonEventData this component sends.
        /// </summary>
        public int buttonIndex;

        /// <summary>
        /// ButtonComponentのキャッシュ.
        /// </summary>
        [SerializeField]
        private BoxCollider m_ButtonTarget;

 		/// <summary>
 		/// フォーカス外す.
 		/// </summary>
 		[SerializeField]
        private bool Defocus;

        /// <summary>
        /// クリック時・決定時の処理
        /// </summary>
        [SerializeField]
        private ExpanderButtonEvent m_OnClick;

        /// <summary>
        /// 中クリック時の処理
        /// </summary>
        [SerializeField]
        private ExpanderButtonEvent m_OnMiddleClick;

        /// <summary>
        /// タッチ時の処理
        /// </summary>
        [SerializeField]
        private ExpanderButtonEvent m_OnTaping;
        
        /// <summary>
        /// ポインタイン時の処理
        /// </summary>
        [SerializeField]
        private ExpanderButtonEvent m_OnEnter;

        /// <summary>
        /// ポインタアウト時の処理
        /// </summary>
        [SerializeField]
        private ExpanderButtonEvent m_OnExit;

        /// <summary>
        /// 選択時の処理
        /// </summary>
        [SerializeField]
        private ExpanderButtonEvent m_OnSelect;

        /// <summary>
        /// 選択解除時の処理
        /// </summary>
        [SerializeField]
        private ExpanderButtonEvent m_OnDeselect;

        /// <summary>
        /// 決定時の処理
        /// </summary>
        [SerializeField]
        private ExpanderButtonEvent m_OnSubmit;

        /// <summary>
        /// Checked by click, submit, enter, exit and select; the enabledEvent setter also switches
        /// the collider.
        /// </summary>
        [SerializeField]
        bool m_enabledEvent = true;

        /// <summary>
        /// A serialized bool left unset is false, so clicks are ignored until the inspector,
        /// enableClick or ResetControlComponents turns this on.
        /// </summary>
        [SerializeField]
        bool m_enableClick;

        /// <summary>
        /// ResetControlComponents forces this back to false.
        /// </summary>
        [SerializeField]
        bool m_enableEnter;

        [SerializeField]
        bool m_enableExit;

        [SerializeField]
        bool m_enableSelect;

        [SerializeField]
        bool m_enableSubmit;

        /// <summary>
        /// When true, each click that passes the gates calls
        /// CoreModalControl.Instance.SetLock(false) before dispatch.
        /// </summary>
        public bool ClickLock = false;
        /// <summary>
        /// Turns on tap-to-select: with one touch, the first tap only selects, and the next tap on
        /// the same object clicks.
        /// </summary>
        [SerializeField]
        bool m_DoubleTap;
        /// <summary>
        /// Belongs to ExpanderBase3D alone and is separate from the static in ExpanderBase, so UI
        /// taps and 3D taps track their double-tap state independently.
        /// </summary>
        public static GameObject m_DoubleTapTarget;
        int m_pointerId = 0;
        /// <summary>
        /// When true, OnSelect and OnDeselect skip their events while mouse buttons are held.
        /// </summary>
        [SerializeField]
        bool m_DrugLock;
        [SerializeField]
        bool m_longtap = false;
        float m_longtapCount = 1f;
        /// <summary>
        /// Exact live touch count that sends a click to m_OnTaping instead of m_OnClick.
        /// </summary>
        [SerializeField]
        int m_touchCount = 1;


        public BoxCollider ButtonTarget
        {
            get { return m_ButtonTarget; }
        }

        //---タップイベント管理フィールド ここから

        /// <summary>
        /// タップイベントの有効無効切り替え用プロパティ
        ///  Collider(ボタン)を有効無効にすることで対応
        /// </summary>
        public bool enabledEvent
        {
            get { return m_enabledEvent; }
            // Also enables or disables m_ButtonTarget, so a disabled collider is no longer hit by
            // physics raycasts; a missing collider skips only that step.
            set
            {
                m_enabledEvent = value;
                if (m_ButtonTarget != null)
                {
                    m_ButtonTarget.enabled = m_enabledEvent;
                }
            }
        }


        public void AddClick(UnityAction<ButtonEventData> ev)
        {
            m_OnClick.AddListener(ev);
        }

        /// <summary>
        /// Only runtime listeners are removed; inspector-set click listeners keep firing next to
        /// ev.
        /// </summary>
        public void SetClick(UnityAction<ButtonEventData> ev)
        {
            m_OnClick.RemoveAllListeners();
            m_OnClick.AddListener(ev);
        }

        /// <summary>
        /// Replaces the event object; ev must not be null, because OnPointerClick reads it
        /// unchecked.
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
        /// Swaps in a new empty event instead of clearing listeners, so both inspector-set and
        /// runtime listeners stop firing; ResetEnter, ResetExit and ResetSelect work the same way.
        /// </summary>
        public void ResetClick()
        {
            m_OnClick = new ExpanderButtonEvent();
        }

        //onEnter
        public void AddEnter(UnityAction<ButtonEventData> ev)
        {
            m_OnEnter.AddListener(ev);
        }
        public void RemoveEnter(UnityAction<ButtonEventData> ev)
        {
            m_OnEnter.RemoveListener(ev);
        }

        public void SetEnter(ExpanderButtonEvent ev)
        {
            m_OnEnter = ev;
        }

        public void ResetEnter()
        {
            m_OnEnter = new ExpanderButtonEvent();
        }

        //onExit
        public void AddExit(UnityAction<ButtonEventData> ev)
        {
            m_OnExit.AddListener(ev);
        }
        public void RemoveExit(UnityAction<ButtonEventData> ev)
        {
            m_OnExit.RemoveListener(ev);
        }

        public void SetExit(ExpanderButtonEvent ev)
        {
            m_OnExit = ev;
        }

        public void ResetExit()
        {
            m_OnExit = new ExpanderButtonEvent();
        }

        //onSelect
        public void AddOnSelect( UnityAction<ButtonEventData> ev)
        {
            m_OnSelect.AddListener(ev);
        }

        /// <summary>
        /// Drops runtime select listeners and then adds ev; inspector-set ones stay.
        /// </summary>
        public void SetOnSelect(UnityAction<ButtonEventData> ev)
        {
            m_OnSelect.RemoveAllListeners();
            m_OnSelect.AddListener(ev);
        }



        public void SetOnSelect(ExpanderButtonEvent ev)
        {
            m_OnSelect = ev;
        }
        public void RemoveOnSelect( UnityAction<ButtonEventData> ev)
        {
            m_OnSelect.RemoveListener(ev);
        }

        public void ResetSelect()
        {
            m_OnSelect = new ExpanderButtonEvent();
        }

        public ExpanderButtonEvent GetOnSelect()
        {
            return m_OnSelect;
        }
        //onSubmit
        public void AddOnSubmit( UnityAction<ButtonEventData> ev)
        {
            m_OnSubmit.AddListener(ev);
        }

        /// <summary>
        /// Drops runtime submit listeners and then adds ev; inspector-set ones stay.
        /// </summary>
        public void SetOnSubmit(UnityAction<ButtonEventData> ev)
        {
            m_OnSubmit.RemoveAllListeners();
            m_OnSubmit.AddListener(ev);
        }

        public void SetOnSubmit(ExpanderButtonEvent ev)
        {
            m_OnSubmit = ev;
        }
        public void RemoveOnSubmit(UnityAction<ButtonEventData> ev)
        {
            m_OnSubmit.RemoveListener(ev);
        }

        public ExpanderButtonEvent GetOnSubmit()
        {
            return m_OnSubmit;
        }

        /// <summary>
        /// onClick処理呼び出し許可切り替え用プロパティ
        /// </summary>
        public bool enableClick
        {
            get { return m_enableClick; }
            set
            {
                m_enableClick = value;
            }
        }

        /// <summary>
        /// onEnter処理呼び出し許可切り替え用プロパティ
        /// </summary>
        public bool enableEnter
        {
            get { return m_enableEnter; }
            set { m_enableEnter = value; }
        }

        /// <summary>
        /// onExit処理呼び出し許可切り替え用プロパティ
        /// </summary>
        public bool enableExit
        {
            get { return m_enableExit; }
            set { m_enableExit = value; }
        }

        /// <summary>
        /// onSelect処理呼び出し許可切り替え用プロパティ
        /// </summary>
        public bool enableSelect
        {
            get { return m_enableSelect; }
            set { m_enableSelect = value; }
        }

        /// <summary>
        /// onSubmit処理呼び出し許可切り替え用プロパティ
        /// </summary>
        public bool enableSubmit
        {
            get { return m_enableSubmit; }
            set { m_enableSubmit = value; }
        }
        //---タップイベント管理フィールド ここまで

        /// <summary>
        /// ボタンの有効無効を一時的に切り替えます
        /// </summary>
        /// <value><c>true</c> if button enabled; otherwise, <c>false</c>.</value>
        public bool ButtonEnabled
        {
            get { return enabled; }
            // Switches this component and the collider together; the getter reads only this
            // component.
            set
            {
                enabled = value;
                m_ButtonTarget.enabled = enabled;
            }
        }


        /// <summary>
        /// 有効/無効判別1.ボタン押せる
        /// </summary>
        public bool interactable
        {
            // Reads and writes the same collider flag as the enabledEvent setter, but leaves
            // m_enabledEvent unchanged.
            get { return m_ButtonTarget.enabled; }
            set { m_ButtonTarget.enabled = value; }
        }

        /// <summary>
        /// Restores click-only behaviour: click on, enter and exit off, with the select and submit
        /// flags left as they were.
        /// </summary>
        public virtual void ResetControlComponents()
        {
            m_enableClick = true;
            m_enableEnter = false;
            m_enableExit = false;
        }

        /// <summary>
        /// Takes the BoxCollider on this GameObject only when none is assigned; ButtonEnabled and
        /// interactable use m_ButtonTarget without a null check.
        /// </summary>
        public virtual void SetControlComponents()
        {
            if (m_ButtonTarget == null)
            {
                m_ButtonTarget = GetComponent<BoxCollider>();


            }


        }

        // Use this for initialization
        void Awake()
        {
		}
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }


        /// <summary>
        /// Same check order as the UI version, minus IsActiveButton and sound: drag, first
        /// double-tap, right button with no touches, middle button without inspector-set listeners,
        /// then the enable flags. After the modal lock is released, nothing fires unless m_OnClick
        /// reports IsEvent, so middle and tap listeners only run while m_OnClick reports IsEvent.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.dragging)
                return;


            if ( m_DoubleTap && Input.touchCount == 1)
            {
               
                // A first tap, or a tap after another object took the slot, records this object
                // and selects instead of clicking; the next tap on it falls through.
                if (m_DoubleTapTarget == null || m_DoubleTapTarget != gameObject)
                {
                    m_DoubleTapTarget = gameObject;
                    OnSelect(eventData);
                    return;
                }
            }

			if (Input.touchCount == 0 && eventData.button == PointerEventData.InputButton.Right)
			{
				return;
			}
			// GetPersistentEventCount ignores runtime listeners, so a middle click needs an
			// inspector-set listener to get past this point.
			if (m_OnMiddleClick.GetPersistentEventCount() == 0 && eventData.button == PointerEventData.InputButton.Middle)
			{
				return;
			}

          
            if (!m_enableClick || !enabledEvent)
                return;


            if(ClickLock)
            {
                CoreModalControl.Instance.SetLock(false);
            }

            // Example: with m_touchCount 2, two fingers down and an inspector-set tap listener,
            // the tap goes to m_OnTaping; with one finger, the same tap goes to m_OnClick.
            if (m_OnClick.IsEvent)
            {
                if(eventData.button == PointerEventData.InputButton.Middle)
                {
                    m_OnMiddleClick.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex, null));
                }
                else if (m_OnTaping.GetPersistentEventCount() > 0 && Input.touchCount == m_touchCount)
                {
                    m_OnTaping.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex, null));
                }
                else
                {
                 m_OnClick.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex, null));
                }

                
            }
        }

        /// <summary>
        /// m_enableSubmit is not checked here. With no submit listeners, the press replays through
        /// OnPointerClick as a left button with clickCount 0, so the middle branch is never taken.
        /// </summary>
        public void OnSubmit(BaseEventData eventData)
        {
            if (!enabledEvent)
                return;
            var pointerData = new PointerEventData(EventSystem.current);
            pointerData.button = PointerEventData.InputButton.Left;
            if(m_OnSubmit.IsEvent)
            {
                 m_OnSubmit.Invoke(new ButtonEventData(gameObject, null, pointerData, buttonIndex,null));
            }
            else
            {
                OnPointerClick(pointerData);
            }
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
			// When m_SingleMode is false, hover selects this object before the enable checks,
			// which calls OnSelect even when the enter event is off.
			if (!m_SingleMode)
            {
                EventSystem.current.SetSelectedGameObject(this.gameObject);

            }
            if (!m_enableEnter || !enabledEvent )
                return;

            if (m_OnEnter.IsEvent)
            {
                m_OnEnter.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex, null));
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Fires m_OnExit only when exit is enabled, events are on and the event reports
            // IsEvent; the selection is not touched.
            if (!m_enableExit|| !enabledEvent)
                return;

            if (m_OnExit.IsEvent)
            {
                m_OnExit.Invoke(new ButtonEventData(gameObject, null, eventData, buttonIndex, null));
            }
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            // With the left or middle mouse button held under m_DrugLock, only the shared
            // selection targets change, with no m_OnSelect, and this happens before the
            // enabledEvent check.
            if (m_DrugLock)
            {
                if (Input.GetMouseButton(0) || Input.GetMouseButton(2) )
                {
                    selectTarget = this.gameObject;
                    if (!Defocus)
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

            // Listeners run before selectTarget is updated, so they still see the previous
            // selection; backupSelectTarget changes only when Defocus is off and this object is
            // activeSelf.
            m_OnSelect.Invoke(new ButtonEventData(gameObject, null, new PointerEventData(EventSystem.current), buttonIndex, null));
            selectTarget = this.gameObject;
			if (!Defocus) {
				if (gameObject.activeSelf) {
					backupSelectTarget = this.gameObject;

				}
			}


        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            // Under m_DrugLock, deselection is skipped only while the left button is held;
            // enabledEvent does not gate m_OnDeselect.
            if (m_DrugLock)
            {
                if (Input.GetMouseButton(0) )
                {
                    return;

                }

            }
            m_OnDeselect.Invoke(new ButtonEventData(gameObject, null, new PointerEventData(EventSystem.current), buttonIndex, null));
        }

        /// <summary>
        /// TriggerEvent and ExecuteClick both send a click for this GameObject through
        /// CoreModalControl.ExecuteEventClick; the enter, select and submit variants below route
        /// the same way.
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
