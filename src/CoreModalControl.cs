/*
 * Coordinates a stack of modal UI panels: it finds GameObjects carrying ICoreModalControl, keeps
 * them in _controlList, and opens or closes them by pushing and popping _modalStack. Requests do
 * not run directly. ActiveModal, RestorModal, switchModal and LoadScene enqueue coroutines in
 * _modalCue, and ModalUpdaterEvent runs these one at a time, starting the next only when
 * ModalState is back at Standby. The top of the stack is mirrored in avtiveGameObject, whose
 * control gets click, right-click and key input from Update. StartModal must be called to start
 * the loop. Clearing _startCue ends it, clears the lists, unmounts pre-mounted bundles and hands
 * off to a scene load or a RootManager node change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// CoreModal管理システム
/// </summary>
public class CoreModalControl : MonoBehaviour
{
	/// <summary>
	/// CoreModalControl内ステート
	/// </summary>
	public enum State
	{
		Start,
		Setting,
		Standby,

		modeling,

		Open,
		Close,
		OpenClose,
		Execute,
		PreOpen,
		
		CloseAdd,

		Action,

		LoadScene,
		LoadSceneAdd,
		UnLoadScene,

		Quit,

		Dequeue,

		GoNode,
		GoToNode,
		GoToNodeName,
		GoToTitle,

		End,
		Null
	}

	/// <summary>
	/// コマキュー情報
	/// </summary>
	public class CueModals
    {
		// id
		public string id;
		/// <summary>
		/// gameObject
		/// </summary>
		public GameObject obj;
		/// <summary>
		/// IEnumeratorイベント
		/// </summary>
		public IEnumerator action;

        /// <summary>
        /// Every call in this class passes string.Empty as i, so each queued entry gets a fresh
        /// GUID string as id; only a non-empty i is kept as given.
        /// </summary>
        public CueModals(GameObject o, IEnumerator a, string i)
        {
			obj = o;
			action = a;
			if (string.IsNullOrEmpty(i)) id = System.Guid.NewGuid().ToString();
            else id = i;
		}

    }

	/// <summary>
	/// シーンインスタンス取得
	/// </summary>
	static public CoreModalControl Instance
    {
		// Looks the object up by name on every read instead of caching it. GameObject.Find sees
		// only active objects, so this returns null when no active CoreSystem exists or it lacks
		// this component, and callers must check for null.
		get
        {
			CoreModalControl instans = null;
			var go = GameObject.Find("CoreSystem");
			if (go != null) instans = go.GetComponent<CoreModalControl>();
			return instans;
        }
    }

	/// <summary>
	/// CoreModalControl 状態ステート
	/// </summary>
	private State _State;
	/// <summary>
	/// Every assignment through this property writes a log line; RestorModal assigns _State
	/// directly and so leaves no log entry.
	/// </summary>
	public State ModalState
	{ get { return _State; } set { _State = value; Debug.Log(StringExtensions.Monitor("ModalState = {0}", _State.ToString())); } }

	/// <summary>
	/// EgentSystemTarget
	/// </summary>
	[SerializeField]
	private EventSystem _EventSystemTarget;
	public EventSystem EventSystemTarget
	{ get { return _EventSystemTarget; } }

	/// <summary>
	/// Active(最前面)モーダルGameObject
	/// </summary>
	[SerializeField]
	private GameObject _avtiveGameObject;
	/// <summary>
	/// Setting a non-null object also caches its ICoreModalControl in _avtiveControlBase, which is
	/// null when the object has none; setting null clears both. Input dispatch and the Exec
	/// coroutines go through that cached control, so the two fields must change together through
	/// this setter.
	/// </summary>
	public GameObject avtiveGameObject { get { return _avtiveGameObject; } set { if (value != null) { _avtiveGameObject = value; _avtiveControlBase = avtiveGameObject.GetComponent<ICoreModalControl>(); } else { _avtiveGameObject = null; _avtiveControlBase = null; } } }

	/// <summary>
	/// Active(最前面)モーダルのコントロール
	/// </summary>
	private ICoreModalControl _avtiveControlBase;

	public string startGameObject;
	public string[] addSceneList;

	[SerializeField]
	private GameObject _defaultHelpPrefab;
	public GameObject HelpObject;

	/// <summary>
	/// Keeps ModalUpdaterEvent looping. MainLoop sets it, and EndModalEvent, ModalLoadScene and
	/// ModalGoNode clear it, which makes the loop exit at its next check and run the scene-change
	/// switch.
	/// </summary>
	private bool _startCue;
	/// <summary>
	/// These three hold the destination chosen by the RestorModalGo* and Modal* calls until the
	/// updater loop exits and reads them.
	/// </summary>
	private int _nextNode;
	private string _nextScene = string.Empty;
	private string _nextNodeName = string.Empty;
	/// <summary>
	/// Holds the running ModalUpdaterEvent coroutine so StartModal and OnDestroy can stop it.
	/// </summary>
	private Coroutine _task;
	private Coroutine _taskcue;

	/// <summary>
	/// モーダルGameObjectリスト
	/// 初期ロード時に選択されたモーダルを格納する
	/// </summary>
	List<GameObject> _controlList = new List<GameObject>();
	/// <summary>
	/// ToArray returns a copy, so changes to the returned array do not alter the list.
	/// </summary>
	public GameObject[] controlList { get { return _controlList.ToArray(); } }

	/// <summary>
	/// モーダルスタック
	/// ActiveにしたgameObjectを格納する
	/// </summary>
	Stack<GameObject> _modalStack = new Stack<GameObject>();
	/// <summary>
	/// Stack.ToArray lists items in pop order, so index 0 is the modal currently in front.
	/// </summary>
	public GameObject[] modalStack { get { return _modalStack.ToArray(); } }

    /// <summary>
    /// 使用しない
    /// </summary>
    Stack<GameObject> _modalButton = new Stack<GameObject>();
    public GameObject[] modalButton { get { return _modalButton.ToArray(); } }

    /// <summary>
    /// モーダルイベントをキューにもち時系列の扱いを保証する
    /// </summary>
    Queue<CueModals> _modalCue = new Queue<CueModals>();
    /// <summary>
    /// Queue order is execution order: index 0 is the next entry the updater will run.
    /// </summary>
    public CueModals[] modalCue { get { return _modalCue.ToArray(); } }
    

    [SerializeField]
    private Vector2 m_ScreenSize = new Vector2(1280.0f, 720.0f);
    /// <summary>
    /// Switches every active CanvasScaler to scale with screen size against m_ScreenSize. Expand
    /// mode uses the smaller of the width and height ratios, so the whole reference area stays
    /// visible. For example, a 2560x1080 screen against 1280x720 gives ratios 2.0 and 1.5, and 1.5
    /// is used.
    /// </summary>
    private void SetCanvasScaler()
    {
        UnityEngine.UI.CanvasScaler[] CanvasScaler = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.CanvasScaler>();
        for (int i = 0; i < CanvasScaler.Length; i++)
        {
            CanvasScaler[i].uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
            CanvasScaler[i].referenceResolution = m_ScreenSize;
            CanvasScaler[i].screenMatchMode = UnityEngine.UI.CanvasScaler.ScreenMatchMode.Expand;
        }
    }

    /// <summary>
    /// 開始時にロックを行うかどうか
    /// </summary>
    public bool startLockInput = true;
    /// <summary>
    /// モーダルイベントによってロックを受け付けるかどうか
    /// </summary>
    private bool _masterLockInput = false;

    /// <summary>
    /// ロックかどうか
    /// </summary>
    private bool _LockInput = false;
    public bool isLockInput { get { return _LockInput; } }
    
    /// <summary>
    /// マウスホイールによってロックを開放しないかどうか
    /// </summary>
    private bool _InputLockInput = false;
    public bool isInputLockInput { get { return _InputLockInput; } }
	
    /// <summary>
    /// ロックを強制解除する
    /// </summary>
    private bool _UnLockInputCancel = false;
   
    /// <summary>
    /// マルチタッチの有効化
    /// </summary>
	[SerializeField]
    private bool _multiTouchEnabled = false;
	public bool focusActive = true;

    /// <summary>
    /// EventSystem最後に選択されていたGameObject
    /// </summary>
    public GameObject backupSelectTarget { get { return CoreSystem.Expander.ExpanderEventBase.backupSelectTarget; } }

    private void Awake()
    {
        // Awake leaves the controller in a held start state: the input lock follows
        // startLockInput, the stack is emptied, and nothing runs from the queue until StartModal.
        Input.multiTouchEnabled = _multiTouchEnabled;

        ModalState = State.Start;
        Debug.Log("CoreModalControl.Awake".Cyan());

        _LockInput = startLockInput;
        _modalStack.Clear();
      
        // With navigation events off, the EventSystem does not send move, submit or cancel events
        // on its own.
        EventSystemTarget.sendNavigationEvents = false;
        WaitForSecondsSkip.ResetWaitForSecondsCounter();

        // Every IModalStartDelay component stays disabled from here until MainLoop has started the
        // updater.
        EnabledDelayList(false);
    }

    private void OnDestroy()
    {
        if (_task != null) StopCoroutine(_task);
        Debug.Log("OnDestroy".Red());
    }

    private bool ContainsScene(string sceneName)
    {
        // Checks every currently loaded scene, additive ones included; a name that is in the build
        // but not loaded returns false.
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == sceneName) return true;
        }
        return false;
    }

    private void Start()
    {
    }

    /// <summary>
    /// ModalPopupを開始する
    /// searchTargets にあるコンポーネントGameObjectに ICoreModalControl の取得を試行する
    /// </summary>
    public void StartModal()
    {
        // Rebuilding the list also calls SetRaycastEnabled(false) on each newly found modal.
        _controlList.Clear();
        FindObjectOfInterfacesGameObjects(_controlList);

        // The previous updater is stopped first so a repeated call does not leave it running
        // beside the new one; the new loop is stored into _task from inside MainLoop.
        if (_task != null) StopCoroutine(_task);
        StartCoroutine(MainLoop());
    }

    private IEnumerator MainLoop()
    {
        ModalState = State.Setting;
        Debug.Log("CoreModalControl.Start".Cyan());

        // BGM setup comes first. If the setting asks for a stop, the BGM fades out and the
        // coroutine waits the full fade time; otherwise a non-empty bgmMain is mounted, loaded and
        // played.
        if (CoreSystem.RootManager.RootManager.Instance != null)
        {
            var bg = CoreSystem.RootManager.RootManager.Instance.GetBgmSetting();
            if (bg.bgmStop)
            {
                CoreSystem.SoundManager.SoundManager5.Instance.StopBgm(bg.bgmFadeOut);
				yield return new WaitForSeconds(bg.bgmFadeOut);
			}
            else if (!string.IsNullOrEmpty(bg.bgmMain))
            {
                yield return CoreSystem.AssetLoad.AssetBundleMount(bg.bgmMain);
                var bgmAudioClip = CoreSystem.AssetLoad.LoadToUnMount<AudioClip>(bg.bgmMain);
                if (bgmAudioClip != null) CoreSystem.SoundManager.SoundManager5.Instance.PlayBgm(bgmAudioClip, bg.bgmMain, bg.bgmRestor ? CoreSystem.MixerAudioSource.PlayMode.ONCE : CoreSystem.MixerAudioSource.PlayMode.NONE, bg.bgmFadeOut);
            }
            // bgmStop is reset after either branch, so a stop request applies to one start only.
            bg.bgmStop = false;
        }

        Debug.Log("CoreModalControl.Stanby");
        // From here Update dispatches input, and the updater will also run entries that were
        // queued before StartModal.
        IsStartInput = true;
        _startCue = true;

        // The updater starts only after this frame has finished rendering.
        yield return new WaitForEndOfFrame();  

		_task = StartCoroutine(ModalUpdaterEvent());

        // Components held back in Awake are enabled only after the updater loop exists.
        EnabledDelayList(true);
    }

    /// <summary>
    /// キューにあるコマを実行する
    /// MonoBehaviour.Updateイベントを使用 
    /// </summary>
    public void ModalUpdater()
    {
        // Frame-driven alternative to ModalUpdaterEvent. StartCoroutine launches the dequeued
        // action without waiting for it, so serialisation relies on the action moving the state
        // away from Standby and setting Standby again when done.
        if (_startCue)
        {
            if (_modalCue.Count > 0 && ModalState == State.Standby)
            {
                ModalState = State.Dequeue;

                Debug.Log(StringExtensions.Params("CoreModalControl.ModalUpdater = {0}", _modalCue.Count).Magenta());
                StartCoroutine(_modalCue.Dequeue().action);
            }
        }
    }

	/// <summary>
	/// キューにあるコマを実行する
	/// MonoBehaviour.Coroutineイベントを使用 
	/// </summary>
	public IEnumerator  ModalUpdaterEvent() {
		// ModalState doubles as the queue gate: only Standby lets an entry run, and each Exec
		// coroutine sets Standby as its last step. An action that never sets Standby holds back
		// every later entry until something such as SetStandby or ActiveModal sets it.
		while (_startCue) {
			if (_modalCue.Count > 0 && ModalState == State.Standby) {
				ModalState = State.Dequeue;

				Debug.Log(StringExtensions.Params("CoreModalControl.ModalUpdater = {0}", _modalCue.Count).Magenta());
				// Yielding the IEnumerator runs it as a nested coroutine, so this loop resumes
				// only after the action finishes, and it runs one action at a time.
				yield return _modalCue.Dequeue().action;
			}
			else {
				yield return null;
			}
		}

        // Reached only after _startCue is cleared. Entries still in _modalCue are not run and
        // remain in the queue.
        _modalStack.Clear();
        _controlList.Clear();

		yield return PreMountUnLoad();

        Debug.LogFormat("_prevScene = {0} -> _nextScene = {1}",_prevScene, _nextScene);
        // The branch is chosen from ModalState as left by whichever call cleared _startCue. For
        // example, after RestorModalGoToTitle it is GoToTitle; any other value, such as Standby,
        // falls to default and no scene change happens.
        switch (ModalState)
        {
            case State.LoadScene:

                Debug.Log("LoadSceneEvent = " + _modalStack.Count);
                // LoadScene without a mode loads in single mode, which unloads every loaded scene,
                // including scenes added with this class's LoadScene.
                SceneManager.LoadScene(_nextScene);
                break;
            case State.GoNode:
                Debug.Log("GoNodeEvent = " + _modalStack.Count);
                CoreSystem.RootManager.RootManager.GoNode(_nextScene);
                break;
            case State.GoToNode:
                Debug.Log("GoToNodeEvent = " + _modalStack.Count);
                CoreSystem.RootManager.RootManager.GoToNode(_nextNode , _nextScene);
                break;
            case State.GoToNodeName:
                Debug.Log("GoToNodeNameEvent = " + _modalStack.Count);
                CoreSystem.RootManager.RootManager.GoToNode(_nextNodeName, _nextScene);
                break;
            case State.GoToTitle:
                Debug.Log("GoToTitleEvent = " + _modalStack.Count);
                CoreSystem.RootManager.RootManager.GoToTitle();
                break;
            default:
                break;
        }
        // End marks the loop as finished; only another StartModal call starts a new one.
        ModalState = State.End;
    }

    /// <summary>
    /// 型一致を取得する
    /// 
    /// //type to the generics
    /// MonoBehaviour findObject = (type)target as item;
    /// target.GetComponent((Type)type)
    /// </summary>
    public T[] FindObjectOfInterfaces<T>() where T : class
    {
        // Scans every active Component and keeps those implementing T, so a GameObject with two
        // matching components yields two entries.
        var searchList = new List<T>();
        foreach (Component item in FindObjectsOfType<Component>())
        {
            T item2 = item as T;
            if (item2 != null)
            {
                searchList.Add(item2);
            }
        }
        return searchList.ToArray();
    }
    /// <summary>
    /// UnityのFindObjectOfInterfaces的なメソッド
    /// 以下で探したいInterfaceを指定して引っ掛からなければnullを返す。見付かった
    /// IQuestionHolder questionHolder = (IQuestionHolder)target as IQuestionHolder;
    /// target.GetComponent(typeof(IQuestionHolder))
    /// </summary>
    public T[] FindObjectOfInterfaces2<T>() where T : class
    {
        // Same scan restricted to MonoBehaviours; implementers that derive from Component but not
        // from MonoBehaviour are not found here.
        var searchList = new List<T>();
        foreach (MonoBehaviour item in FindObjectsOfType<MonoBehaviour>())
        {
            T item2 = item as T;
            if (item2 != null)
            {
                searchList.Add(item2);
            }
        }
        return searchList.ToArray();
    }

	/// <summary>
	/// Unlike the two scans above, GetComponent returns only the first matching component per
	/// GameObject, so each object adds at most one entry.
	/// </summary>
	public T[] FindObjectOfInterfacesCore<T>() where T : class {
		var searchList = new List<T>();
		foreach (GameObject item in FindObjectsOfType(typeof(GameObject))) {
			var item2 = item.GetComponent<T>();
			if (item2 != null) {
				searchList.Add(item2);
			}
		}
		return searchList.ToArray();
	}

	/// <summary>
	/// Collects each active GameObject of the active scene that has an ICoreModalControl, skipping
	/// ones already in list. It calls SetRaycastEnabled(false) on each new one; SetLock later
	/// passes the lock flag to whichever of them is active.
	/// </summary>
	public void FindObjectOfInterfacesGameObjects(List<GameObject> list) {

        var objs = FindObjectsOfType(typeof(GameObject));
        foreach (GameObject item in objs) {
            // Objects from additively loaded scenes are excluded here;
            // AddFindObjectOfInterfacesGameObjects covers those by scene name.
            if (item.scene == SceneManager.GetActiveScene()) {
                var item2 = item.GetComponent<ICoreModalControl>();
                if (item2 != null) {
                    if (!list.Contains(item)) {
                        list.Add(item);
                        item2.SetRaycastEnabled(false);
                        Debug.Log(StringExtensions.Params("ICoreModalControl = {0}", item.name).Yellow());
                    }
                }
            }
        }
	}

    public void AddFindObjectOfInterfacesGameObjects(List<GameObject> list , string sc)
    {
        // Same collection as above, but it matches the scene by name, so modals in an additively
        // loaded scene can be registered.
        foreach (GameObject item in FindObjectsOfType(typeof(GameObject)))
        {
            if (item.scene.name == sc)
            {
                var item2 = item.GetComponent<ICoreModalControl>();
                if (item2 != null)
                {
                    if (!list.Contains(item))
                    {
                        list.Add(item);
                        item2.SetRaycastEnabled(false);
                        Debug.Log(StringExtensions.Params("ICoreModalControl = {0}", item.name).Yellow());
                    }
                }
            }
        }
    }

    /// <summary>
    /// PointerEventData指定のイベントを取る
    /// </summary>
    public static PointerEventData GetPointerEventData()
    {
        // -1 matches no case below, so the button stays at its PointerEventData default.
        return GetPointerEventData(-1);
    }

	/// <summary>
	/// PointerEventData指定のイベントを取る
	/// </summary>
	/// <param name="n">どのキーイベントを実行するか</param>
	/// <returns>渡されたキーの情報</returns>
	public static PointerEventData GetPointerEventData(int n)
	{
		// Built on EventSystem.current, not _EventSystemTarget, so these static helpers work
		// without an instance. An n of 0, 1 or 2 maps to left, right or middle; any other n leaves
		// the button unset.
		PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
		switch (n)
		{
			case 0:
				pointerEventData.button = PointerEventData.InputButton.Left;
				break;
			case 1:
				pointerEventData.button = PointerEventData.InputButton.Right;
				break;
			case 2:
				pointerEventData.button = PointerEventData.InputButton.Middle;
				break;
		}
		return pointerEventData;
	}

    // 左
	public static PointerEventData GetPointerEventDataLeft()
	{
		// Same result as GetPointerEventData(0).
		PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        pointerEventData.button = PointerEventData.InputButton.Left;
        return pointerEventData;
	}

    /// <summary>
    /// GameObjectにクリック実行
    /// </summary>
    public void ExecuteClick(GameObject o)
    {
        ExecuteEventClick(o);
    }

    public void ExecuteEnter(GameObject o)
    {
        ExecuteEventEnter(o);
    }

    public void EventSubmit(GameObject o)
    {
        ExecuteEventSubmit(o);
    }

    public static bool ExecuteEventClick(string s)
    {
        // GameObject.Find only finds active objects, so an inactive or misnamed target makes the
        // call return false.
        return ExecuteEventClick(GameObject.Find(s), 0);
    }

    public static bool ExecuteEventClick(string s, int n)
    {
        return ExecuteEventClick(GameObject.Find(s), n);
    }

    public static bool ExecuteEventClick(GameObject s)
    {
        return ExecuteEventClick(s, 0);
    }

    /// <summary>
    /// Each ExecuteEvent helper returns false for a null target. Otherwise it returns the result of
    /// ExecuteEvents.Execute, which is true only when a handler on g itself received the event;
    /// parents are not searched.
    /// </summary>
    public static bool ExecuteEventClick(GameObject g, int n)
    {
        bool result = false;
        if (g != null)
        {
            result = ExecuteEvents.Execute(g, GetPointerEventData(n), ExecuteEvents.pointerClickHandler);
        }
        return result;
    }

    public static bool ExecuteEventEnter(GameObject g)
    {
        bool result = false;
        if (g != null)
        {
            result = ExecuteEvents.Execute(g, GetPointerEventData(0), ExecuteEvents.pointerEnterHandler);
        }
        return result;
    }

    public static bool ExecuteEventSelect(GameObject g)
    {
        bool result = false;
        if (g != null)
        {
            result = ExecuteEvents.Execute(g, GetPointerEventData(0), ExecuteEvents.selectHandler);
        }
        return result;
    }

    public static bool ExecuteEventSubmit(GameObject g)
    {
        bool result = false;
        if (g != null)
        {
            // Submit handlers receive null as their event data, so they must not read it.
            result = ExecuteEvents.Execute(g, null, ExecuteEvents.submitHandler);
        }
        return result;
    }

    /// <summary>
    /// EventSystem指定のgame objectを選択する
    /// </summary>
    /// <param name="s">選択指定するgameObject名</param>
    public void SetSelectFind(string s)
    {
        // The name is resolved with GameObject.Find across all active objects; an unknown or
        // inactive name changes nothing.
        var g = GameObject.Find(s);
        if (g)
        {
            SetSelect(g);
        }
    }
    /// <summary>
    /// EventSystem指定のgame objectの選択を解除する
    /// </summary>
    public void ClearSelect()
    {
        _EventSystemTarget.SetSelectedGameObject(null, null);
    }
    /// <summary>
    /// EventSystem指定のgame objectを選択する
    /// </summary>
    /// <param name="obj">選択指定するgameObject</param>
    public void SetSelect(GameObject obj)
    {
        // Does nothing for null or destroyed objects, through Unity's bool conversion, and nothing
        // when obj is already selected.
        if (obj)
        {
            if (_EventSystemTarget.currentSelectedGameObject != obj)
            {
                _EventSystemTarget.SetSelectedGameObject(obj);
            }
        }
    }
    public void SetSelectString(string str)
    {
        GameObject obj = GameObject.Find(str);
        SetSelect(obj);
    }
    /// <summary>
    /// 現在の選択されているG.O.を返す
    /// </summary>
    public GameObject GetSelected()
    {
        return _EventSystemTarget.currentSelectedGameObject;
    }

    /// <summary>
    /// 指定したG.O.は選択されているか？
    /// </summary>
    public bool IsSelected(GameObject g)
    {
        return _EventSystemTarget.currentSelectedGameObject == g;
    }

    /// <summary>
    /// EgentSystemで選択されているGameObject
    /// </summary>
    public GameObject SelectedGameObject
    {
        get
        {
            return _EventSystemTarget.currentSelectedGameObject;
        }
    }

    /// <summary>
    /// Master switch for Update. MainLoop sets it once the updater starts, and RestorModal clears
    /// it when the stack is emptied, so no input reaches any modal after the last one closes.
    /// </summary>
    public bool IsStartInput;

	void Update()
	{
		if (IsStartInput)
		{
            // Only the first touch is checked, and only in the frame it begins.
            bool isTouch = (Input.touchCount > 0) && ( Input.GetTouch(0).phase == TouchPhase.Began);

			// anyKeyDown also counts mouse buttons, and a negative vertical scroll is treated like
			// a press. Each one sends OnClick to the active modal and resets the
			// WaitForSecondsSkip counter, unless SetInputLockInput(true) is in effect.
			if (Input.anyKeyDown || Input.mouseScrollDelta.y < 0 || isTouch)
			{
				if (!_InputLockInput)
				{
					CallClick();

                    WaitForSecondsSkip.ResetWaitForSecondsCounter();
                }
			}

			// This block runs in the same frame as the one above, so an Escape or right-button
			// press may already have produced a CallClick before it is handled here.
			if (this._LockInput)
			{
                if(ModalState == State.Standby)
                {
                    // Escape opens the quit dialog only when no Ctrl key and no mouse button is
                    // held. For example, Ctrl+Escape falls through to the later branches.
                    if (Input.GetKeyDown(KeyCode.Escape) && (!Input.GetKey(KeyCode.LeftControl)) && (!Input.GetKey(KeyCode.RightControl))
                        && (!Input.GetMouseButton(0)) && (!Input.GetMouseButton(1)) && (!Input.GetMouseButton(2)) )
                    {
                        DialogControl.QuitDialog();
                    }
                    else if (Input.GetMouseButton(0) == false && Input.GetMouseButtonDown(1) == true && Input.GetMouseButton(2) == false)
                    {
                        CallRightClick();
                    }
                    else if (!_InputLockInput)
                    {
                        CallKeyUpdate();
                    }
                }
			}
		}
	}

    bool _paused = false;

    void OnApplicationFocus(bool focusStatus)
    {
        // Stores the inverse of the focus flag Unity passes in.
        _paused = !focusStatus;
    }

	/// <summary>
	/// Altを切るLock
	/// </summary>
	public void SetLockAlt()
	{
		// Disables the EventSystem before unlocking. SetLock(false) does not turn it back on, so
		// UI events stay off until a later SetLock(true).
		EventSystemTarget.enabled = false;
		SetLock(false);
	}

    /// <summary>
    /// ロック設定
    /// </summary>
    /// <param name="b">True:ロック/False:アンロック</param>
    public void SetLock(bool b)
    {
        // While _UnLockInputCancel is set, the next lock request is ignored and clears the flag;
        // an unlock passes and leaves the flag armed. For example, after SetUnLockInputCancel,
        // SetLock(false) unlocks, SetLock(true) is ignored, and the following SetLock(true) locks.
        if (_UnLockInputCancel)
        {
            if(b)
            {
                _UnLockInputCancel = false;
                return;
            }
        }
        _LockInput = b;

        // The lock flag is passed to the active modal's SetRaycastEnabled; with no active modal
        // only the flag changes.
        if (_avtiveControlBase != null) _avtiveControlBase.SetRaycastEnabled(_LockInput);

        // Locking re-enables the EventSystem; unlocking leaves its enabled state as it is.
        if (_LockInput)
        {
            EventSystemTarget.enabled = true;
        }
    }

    /// <summary>
    /// ロック設定及び指定G.O.にFocusを当てる
    /// </summary>
    /// <param name="b">True:ロック/False:アンロック</param>
    /// <param name="obj">選択するGameObject</param>
    public void SetLock(bool b, GameObject obj)
    {
        // The same check is repeated here so an ignored lock also skips the selection. When this
        // check passes, the inner SetLock(b) cannot be ignored either.
        if (_UnLockInputCancel)
        {
            if (b)
            {
                _UnLockInputCancel = false;
                return;
            }
        }
        SetLock(b);
        if (obj != null) SetSelect(obj);
    }

	/// <summary>
	/// ロック設定及び指定G.O.にFocusを当てる
	/// </summary>
	/// <param name="b">True:ロック/False:アンロック</param>
	/// <param name="str">選択するGameObject名</param>
	public void setLock(bool b, string str)
    {
        if (_UnLockInputCancel)
        {
            if (b)
            {
                _UnLockInputCancel = false;
                return;
            }
        }
        SetLock(b);
        // An empty or null name only changes the lock.
        if (!string.IsNullOrEmpty(str)) SetSelectFind(str);
    }

    /// <summary>
    /// ロック状態を取得
    /// </summary>
    public bool GetLock()
    {
        return _LockInput;
    }


    /// <summary>
    /// モーダル操作のLock操作をするかどうかを設定
    /// </summary>
    public void SetMasterLock(bool b)
    {
        _masterLockInput = b;
    }

    /// <summary>
    /// モーダル操作のLock操作をするかどうかを取得
    /// </summary>
    public bool GetMasterLock()
    {
        return _masterLockInput;
    }

    /// <summary>
    /// Mouseのインプット無効化
    /// </summary>
    public void SetInputLockInput(bool b)
    {
        // true blocks both the any-key click and the key update in Update, but Escape and
        // right-click are still handled.
        _InputLockInput = b;
    }

    /// <summary>
    /// unlockを無視する
    /// </summary>
    public void SetUnLockInputCancel()
    {
        // Arms a one-shot skip of the next SetLock(true); RestorModal(obj, true) sets it before
        // closing.
        _UnLockInputCancel = true;
    }

    /// <summary>
    /// オブジェクトをアクティブ指定する
    /// </summary>
    /// <param name="obj">アクティブにしたいオブジェクトを指定する</param>
    /// <returns>True:アクティブ/False:アクティブを外れている</returns>
    public bool IsActive(GameObject obj)
    {
        // Compares by reference with the front modal; the string overload compares by name.
        return avtiveGameObject == obj;
    }

    /// <summary>
    /// オブジェクトをアクティブ指定し、かLock設定をしているかどうか
    /// </summary>
    /// <param name="obj">アクティブにしたいオブジェクト</param>
    /// <returns>True:アクティブ/False:アクティブを外れている＆ロックを解除している</returns>
    public bool IsActiveInput(GameObject obj)
    {
        // True only when obj is in front and input is locked.
        return avtiveGameObject == obj && _LockInput;
    }

    /// <summary>
    /// 指定文字列のオブジェクトがアクティブであるかどうかを取得する
    /// </summary>
    /// <param name="str">指定文字列</param>
    /// <returns>True:アクティブ/False:アクティブを外れている</returns>
    public bool IsActive(string str)
    {
        // Names are compared, not references, so two registered modals with the same name cannot
        // be told apart. A name not in _controlList returns false.
        GameObject obj = _controlList.FirstOrDefault<GameObject>(a => a.name == str);
        return obj != null && avtiveGameObject != null && avtiveGameObject.name == obj.name;
    }

    /// <summary>
    /// オブジェクト指定でモーダルをアクティブにする
    /// </summary>
    /// <param name="obj">アクティブにしたいオブジェクト</param>
    public void ActiveModal(GameObject obj)
    {
        ActiveModal(obj, (GameObject)null);
    }

    /// <summary>
    /// 文字列指定でモーダルをアクティブにする
    /// </summary>
    /// <param name="s">アクティブにしたいオブジェクトを指定する</param>
    public void ActiveModal(string s)
    {
        // GetModal returns null for an unknown name. ActiveModal then enqueues nothing, but it
        // still sets Standby.
        ActiveModal(GetModal(s), (GameObject)null);
    }

	/// <summary>
	/// オブジェクトと文字列指定でモーダルをアクティブにする
	/// </summary>
	/// <param name="s">アクティブにしたいオブジェクトを指定する</param>
	/// <param name="o">前に選択していたオブジェクトを指定する</param>
	public void ActiveModal(string s , GameObject o)
    {
        ActiveModal(GetModal(s), o);
    }

	/// <summary>
	/// 文字列指定でモーダルをアクティブにする
	/// </summary>
	/// <param name="s">アクティブにしたいオブジェクトを指定する</param>
	/// <param name="o">前に選択していたオブジェクトを指定する</param>
	public void ActiveModal(string s, string o)
	{
		ActiveModal(GetModal(s), GetModal(o));
	}

	/// <summary>
	/// オブジェクトと文字列指定でモーダルをアクティブにする
	/// </summary>
	/// <param name="obj">アクティブにしたいオブジェクト</param>
	/// <param name="robj">前に選択していたオブジェクト</param>
	public void ActiveModal(GameObject obj, GameObject robj)
	{
		// A modal already waiting in the queue is not queued again, and only registered modals are
		// accepted. For example, calling ActiveModal(x) twice before the updater runs queues one
		// open of x.
		if (!IsModalCueAny(obj))
		{
			if (_controlList.Contains(obj))
			{
				// Input is unlocked at request time, before the queued open runs.
				SetLock(false);
				_modalCue.Enqueue(new CueModals(obj, ActiveModalExec(obj, robj), string.Empty));
			}
		}
        // Standby is set whether or not anything was queued.
        ModalState = State.Standby;
	}

    public bool IsModalCueAny(GameObject obj)
    {
        foreach (var item in _modalCue)
        {
            if (item.obj == obj) return true;
        }
        return false;
    }

    private IEnumerator ActiveModalExec(GameObject obj, GameObject robj)
    {
        ModalState = State.Open;

		Debug.Log(StringExtensions.Params("ActiveModal.start = {0}",_modalStack.Count).Cyan());
		// The pushed object becomes avtiveGameObject in the same step, which also refreshes the
		// _avtiveControlBase used below.
		_modalStack.Push(avtiveGameObject = obj);

		yield return new WaitForEndOfFrame();
		
		// ResetInputAxes clears all input state for the rest of the frame, so the press that led
		// to this open is not read again in that frame.
		Input.ResetInputAxes();
		
		Debug.Log(StringExtensions.Params("ActiveModal.Opened.start = {0}", _avtiveControlBase).Yellow());
		// OnOpen runs as a nested coroutine, so Standby, and with it the next queued entry, waits
		// until it finishes. The opened object must carry ICoreModalControl, or _avtiveControlBase
		// is null here.
		yield return _avtiveControlBase.OnOpen();

		Debug.Log(StringExtensions.Params("ActiveModal.Opened = {0}", _avtiveControlBase).Yellow());
        ModalState = State.Standby;
    }

    /// <summary>
    /// Static, so the previous scene name survives the scene loads this class triggers and is
    /// shared by all instances.
    /// </summary>
    static string _prevScene = string.Empty;
    /// <summary>
    /// モーダル終了でScene切替
    /// </summary>
    public void RestorModalGoSceneReturn()
    {
        // Swaps the roles of the two names. For example, after RestorModalGoScene("B") from scene
        // A has stored A, calling this in B sets _nextScene to A and _prevScene to B, so a second
        // call goes back to B.
        _nextScene = _prevScene;
        _prevScene = SceneManager.GetActiveScene().name;
        // RestorModal(null, …) queues a close for every open modal and then EndModalEvent last, so
        // the scene change comes after all closes have finished.
        RestorModal(null, EndModalEvent(State.LoadScene));
    }

	/// <summary>
	/// モーダル終了でScene切替
	/// </summary>
	/// <param name="scene"></param>
	public void RestorModalGoScene(string scene)
    {
        _prevScene = SceneManager.GetActiveScene().name;
        _nextScene = scene;
        RestorModal(null, EndModalEvent(State.LoadScene));
    }

    /// <summary>
    /// モーダル終了でTitleをNodeNumber:0に戻る
    /// </summary>
    /// <param name="scene"></param>
    public void RestorModalGoNode(string scene = "next")
    {
        _prevScene = SceneManager.GetActiveScene().name;
        _nextScene = scene;

        // The scene argument, "next" by default, is passed unchanged to RootManager.GoNode once
        // the updater loop ends.
        RestorModal(null, EndModalEvent(State.GoNode));
    }

    /// <summary>
    /// モーダル終了でTitleをNodeNumber:0に戻る
    /// </summary>
    public void RestorModalGoToNode(int node , string file)
    {
        _prevScene = SceneManager.GetActiveScene().name;
        _nextNode = node;
        _nextScene = file;

        RestorModal(null, EndModalEvent(State.GoToNode));
    }

    /// <summary>
    /// モーダル終了でTitleをNodeNumber:0に戻る
    /// </summary>
    public void RestorModalGoToNodeName(string node, string file)
    {
        _nextNodeName = node;
        _nextScene = file;

        RestorModal(null, EndModalEvent(State.GoToNodeName));
    }

    /// <summary>
    /// モーダル終了でTitleに戻る
    /// </summary>
    public void RestorModalGoToTitle()
    {
        RestorModal(null, EndModalEvent(State.GoToTitle));
    }

    private IEnumerator EndModalEvent(State stat)
    {
        // Runs as the last entry queued by RestorModal(null, …), which has normally emptied
        // _modalStack at enqueue time, so this loop only handles modals pushed after that. It then
        // sets stat and clears _startCue, after which the updater exits without starting any
        // further entries.
        var debug = this;
        while (debug._modalStack.Count > 0)
        {
            var closemodal = debug._modalStack.Pop();
            var activemodal = debug._modalStack.Count <= 0 ? null : debug._modalStack.Peek();
            debug._modalCue.Enqueue(new CueModals(closemodal, debug.RestorModalExec(closemodal, activemodal), string.Empty));
            // The break fires only when the popped modal also sits directly below itself, meaning
            // the same object was pushed twice in a row.
            if (debug._modalStack.Count > 0 && closemodal == debug._modalStack.Peek())
            {
                debug._modalCue.Enqueue(new CueModals(debug.avtiveGameObject, debug.ReactiveModalExec(debug.avtiveGameObject, null), string.Empty));
                Debug.Log("restorModalExec = " + _modalStack.Count);
                break;
            }
        }

        // ModalState is left at stat rather than Standby, and the switch after the updater loop
        // reads it from there.
        ModalState = stat;
        _startCue = false;
        yield break;
    }

	/// <summary>
	/// モーダル終了でScene切替
	/// </summary>
	/// <param name="scene"></param>
	public void ModalLoadScene(string scene)
	{
        // Unlike RestorModalGoScene, nothing is closed. The updater exits at its next check, after
        // any entry it is running has finished, and open modals get no OnClose before the scene
        // load.
        _prevScene = SceneManager.GetActiveScene().name;
        _nextScene = scene;
		ModalState = State.LoadScene;
		_startCue = false;
    }

    /// <summary>
    /// モーダル終了でTitleをNodeNumber:0に戻る
    /// </summary>
    /// <param name="scene"></param>
    public void ModalGoNode(string scene = "next")
    {
        _prevScene = SceneManager.GetActiveScene().name;
        _nextScene = scene;
        ModalState = State.GoNode;
		_startCue = false;
    }

    /// <summary>
    /// モーダル終了でTitleをNodeNumber:0に戻る
    /// </summary>
    public void ModalGoNode(int node, string file)
    {
        // Same immediate exit as ModalLoadScene, ending in RootManager.GoToNode(node, file).
        _nextNode = node;
        _nextScene = file;
        ModalState = State.GoToNode;
		_startCue = false;
    }

    /// <summary>
    /// 現在のモーダルを終了させる
    /// </summary>
    public void RestorModal()
    {
        // Closes the front modal and reopens the one beneath it. With nothing in front, obj is
        // null, and every modal still on the stack is closed.
        RestorModal(avtiveGameObject, false);
    }

    /// <summary>
    /// 指定文字列で指定されたモーダルを終了させる
    /// </summary>
    /// <param name="s"></param>
    public void RestorModal(string s)
    {
        // GameObject.Find searches the whole active hierarchy, not _controlList. A name that finds
        // nothing gives null, which closes every open modal.
        GameObject obj = GameObject.Find(s);
        RestorModal(obj, false);
    }

    /// <summary>
    /// 指定のモーダルを終了させる
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="b"></param>
    public void RestorModal(GameObject obj , bool b = false)
    {
        // b arms the one-shot lock skip, so the first SetLock(true) after this call is ignored.
        if (b) SetUnLockInputCancel();
        RestorModal(obj, (IEnumerator)null);
    }
    public void RestorModal(GameObject obj,IEnumerator enu)
    {
        // Input is unlocked at request time, and each queued close unlocks again when it runs.
        SetLock(false);
        // && binds tighter than ||, so this reads as (registered and on the stack) or null; a null
        // obj bypasses both checks and closes everything.
        if (_controlList.Contains(obj) && _modalStack.Contains(obj) || obj == null)
        {
            // Pops down to and including obj, queueing a close for each popped modal with the
            // modal below it as robj. For example, stack A,B,C with C in front and obj B queues
            // close C, close B, then a reopen of A. If obj is the bottom modal, the stack empties
            // and no reopen is queued.
            while (_modalStack.Count > 0)
            {
                GameObject obj2 = _modalStack.Pop();
                GameObject obj3 = ((_modalStack.Count <= 0) ? null : _modalStack.Peek());
                _modalCue.Enqueue(new CueModals(obj2, RestorModalExec(obj2, obj3), string.Empty));
                if (_modalStack.Count > 0 && obj2 == obj)
                {
                    _modalCue.Enqueue(new CueModals(obj3, ReactiveModalExec(obj3, null), string.Empty));
                    Debug.Log("restorModal.add = " + _modalStack.Count);
                    break;
                }
            }
            // enu runs after all closes and any reopen, as an entry with no GameObject;
            // EndModalEvent and UnloadSceneEnum are passed in this way.
            if (enu != null)
            {
                _modalCue.Enqueue(new CueModals(null, enu, string.Empty));
            }
            // An empty stack stops Update from dispatching input until IsStartInput is set again,
            // as MainLoop does.
            if (_modalStack.Count == 0)
            {
                IsStartInput = false;
            }
        }
        // Written to the backing field, so no log line is produced; the state becomes Standby even
        // when nothing was queued.
        _State = State.Standby;
    }

    private IEnumerator ReleaseExec()
    {
        _modalStack.Clear();
        _controlList.Clear();
        Debug.Log("ReleaseExec.end".Red());
        yield break;
    }

    private IEnumerator RestorModalExec(GameObject obj, GameObject robj)
    {
        // robj, the modal that will be in front after this close, receives OnPreOpen with the
        // closing obj before the close starts; it must carry ICoreModalControl.
        ModalState = State.Close;
        SetLock(false);
        Debug.Log("RestorModalExec.start= " + obj.name);
        if (robj != null)
        {
            robj.GetComponent<ICoreModalControl>().OnPreOpen(obj);
        }
        // avtiveGameObject is set to the closing modal so that OnClose goes to its control. When
        // no reopen follows because the stack is empty, it stays set to this closed modal.
        avtiveGameObject = obj;
        if (_avtiveControlBase != null)
        {
            yield return _avtiveControlBase.OnClose();
        }
        // One more frame passes after OnClose before Standby lets the next entry start.
        yield return new WaitForEndOfFrame();
        Debug.Log(StringExtensions.Params("restorModalExec.end = {0}", _avtiveControlBase));
        ModalState = State.Standby;
    }

    private IEnumerator ReactiveModalExec(GameObject obj, GameObject robj)
    {
        // Reopens a modal that is already on the stack, without pushing it; robj is only logged.
        ModalState = State.Open;
        Debug.Log(StringExtensions.Params("ReactiveModalExec.start = {0}/{1} = {2}" , obj.name , robj , _modalStack.Count).Cyan());
        avtiveGameObject = obj;
        yield return _avtiveControlBase.OnOpen();
        Debug.Log("reactiveModalExec.end= " + avtiveGameObject.name + " =" + _modalStack.Count);
        ModalState = State.Standby;
    }

    public void switchModal(string s)
    {
        GameObject obj = GameObject.Find(s);
        switchModal(obj, (GameObject)null);
    }

    public void switchModal(GameObject obj)
    {
        switchModal(obj, (GameObject)null);
    }

    public void switchModal(GameObject obj, GameObject robj)
    {
        // Replaces the front modal by queueing its close, with the one below as robj, and then an
        // open that pushes obj. Stack.Pop throws InvalidOperationException when no modal is open.
        // Unlike ActiveModal, this does not check the queue for a pending entry for obj and does
        // not touch ModalState.
        if (_controlList.Contains(obj))
        {
            GameObject obj2 = _modalStack.Pop();
            GameObject obj3 = ((_modalStack.Count <= 0) ? null : _modalStack.Peek());
            _modalCue.Enqueue(new CueModals(obj2, RestorModalExec(obj2, obj3), string.Empty));
            _modalCue.Enqueue(new CueModals(obj, ActiveModalExec(obj, robj), string.Empty));
        }
    }

    /// <summary>
    /// 有効
    /// </summary>
    public void SetStandby()
    {
        // Sets the gate to Standby regardless of the current state, so the updater starts the next
        // queued entry at its next check.
        ModalState = State.Standby;
        Debug.Log("SendWaitUnlocked= " + _State);
    }
    public bool IsStandby
    {
        get
        {
            return ModalState == State.Standby;
        }
    }

    public void resetModal()
    {
        // Clears only the stack; avtiveGameObject and the queue keep their contents.
        _modalStack.Clear();
        Debug.Log("resetModal= " + _modalStack.Count);
    }

    /// <summary>
    /// ControlListにGameObject追加
    /// </summary>
    /// <param name="obj">追加するGameObject</param>
    public void addModal(GameObject obj)
    {
        // Registers obj without a scene check. obj must have a GraphicRaycaster on itself, which
        // is disabled here; the scene scans call SetRaycastEnabled(false) instead.
        if (!_controlList.Contains(obj))
        {
            _controlList.Add(obj);
            var grap = obj.GetComponent<GraphicRaycaster>();
            grap.enabled = false;

            Debug.Log("addModal(" + obj + ")= " + _controlList.Count);
        }
    }

    /// <summary>
    /// ControlListよりGameObject削除
    /// </summary>
    /// <param name="obj"></param>
    public void delModal(GameObject obj)
    {
        if (_controlList.Contains(obj))
        {
            // Only unregisters; if obj is open it stays on _modalStack.
            _controlList.Remove(obj);

            Debug.Log("addModal(" + obj + ")= " + _controlList.Count);
        }
    }

    /// <summary>
    /// 文字列指定でGameObjectを取得
    /// </summary>
    public GameObject GetModal(string str)
    {
        // List.Find returns the first exact, case-sensitive name match, or null.
        var dd = _controlList.Find(a => a.name.Equals(str));
        Debug.Log( "GetModal= " + str + "=>" + dd);
        return dd;
    }

    /// <summary>
    /// 文字列指定でGameObjectを取得
    /// </summary>
    public T GetModal<T>(string str)
    {
        // Returns default(T) when the name is not registered; otherwise it returns GetComponent on
        // the first match, which can itself be null.
        var item2 = _controlList.FirstOrDefault(a => a.name.Equals(str));
        T item3 = default(T);
        Debug.Log( "GetModal= " + str + "=>" + item2 );
        if (item2 != null) item3 = item2.GetComponent<T>();
        return item3;
    }

    /// <summary>
    /// モーダルをアクティブにする
    /// </summary>
    /// <param name="str">アクティブにするモーダル名</param>
    public void CallOpen(string str)
    {
        // Unknown names are ignored without a message.
        GameObject gameObject = _controlList.FirstOrDefault(a => a.name.Equals(str));
        if (gameObject != null)
        {
            ActiveModal(gameObject);
            Debug.Log("callOpen= " + gameObject);
        }
    }

    /// <summary>
    ///　モーダルを終了させる
    /// </summary>
    /// <param name="str">終了させるモーダル名</param>
    public void CallClose(string str)
    {
        // Closing goes through RestorModal(obj, false), so obj must also be on the stack; a
        // registered but unopened name queues nothing.
        GameObject gameObject = _controlList.FirstOrDefault(a => a.name.Equals(str));
        if (gameObject != null)
        {
            RestorModal(gameObject , false);
            Debug.Log("callClose= " + gameObject);
        }
    }

    /// <summary>
    /// 現在のモーダルにキー入力処理を行う
    /// </summary>
    private void CallKeyUpdate()
    {
        // The three dispatchers below are called only from Update and do nothing when no modal is
        // active.
        if (_avtiveControlBase != null)
        {
            _avtiveControlBase.OnKeyUpdate();
        }
    }

    /// <summary>
    /// 現在のモーダルに右クリック入力を行う
    /// </summary>
    private void CallRightClick()
    {
        if (_avtiveControlBase != null)
        {
            _avtiveControlBase.OnRightClick();
        }
        Debug.Log("callRightClick= " + _modalStack.Count);
    }

    /// <summary>
    /// 現在のモーダルにクリック入力を行う
    /// </summary>
    private void CallClick()
    {
        if (_avtiveControlBase != null)
        {
            _avtiveControlBase.OnClick();
        }
    }

    /// <summary>
    /// 現在のAvtiveControlを取得する
    /// </summary>
    public ICoreModalControl GetAvtiveControl()
    {
        return _avtiveControlBase;
    }

    /// <summary>
    /// Rend.メソッドで処理を行う
    /// </summary>
    public void CallUpdateDrawEvent()
    {
        // Forwards to the front modal's control; nothing happens when no modal is active.
        ICoreModalControl avtiveControl = GetAvtiveControl();
        if (avtiveControl != null) avtiveControl.CallUpdateDrawEvent();
    }

    public static void CheckPause(){ CheckPause(string.Empty); }

    public static void CheckPause(string s)
    {
    
    }

    /// <summary>
    /// DelayManager遅延リストの全オブジェクトを有効にする
    /// </summary>
    public void EnabledDelayList(bool b) 
    {
        // FindObjectsOfType skips inactive GameObjects, so IModalStartDelay components on them are
        // left as they are. Each implementer must be a MonoBehaviour, or the cast throws
        // InvalidCastException.
        var gos = GameObject.FindObjectsOfType<GameObject>();
        foreach (var go in gos)
        {
            IModalStartDelay[] gms = go.GetComponents<IModalStartDelay>();
            foreach (var delay in gms)
            {
                var gm = (MonoBehaviour)delay;
                gm.enabled = b;
				Debug.Log(StringExtensions.Params("CoreModalControl.EnabledDelayList({0})= {1}",gm.GetType().Name, gm.enabled).Cyan());
            }
        }
    }

    /// <summary>
    /// DelayManager遅延リストの全オブジェクトを有効にする
    /// </summary>
    public void EnabledDelayList()
    {
        Debug.Log("CoreModalControl.EnabledDelayList.Start".Magenta());
        EnabledDelayList(true);
    }

    /// <summary>
    /// LoadScene指定でScene切り替え　unload ->　loadscene
    /// </summary>
    /// <param name="nm"></param>
    public void LoadScene(string nm)
    {
        Debug.Log(StringExtensions.Params("LoadScene = {0}",nm).Cyan());
        // Queued as an entry without a GameObject, so it waits its turn behind earlier opens and
        // closes.
        _modalCue.Enqueue(new CueModals(null, AddLoadSceneEnum(nm), string.Empty));
    }

    /// <summary>
    /// LoadScene指定でScene切り替え　unload ->　loadscene
    /// </summary>
    /// <param name="nm"></param>
    private IEnumerator AddLoadSceneEnum(string nm)
    {
        ModalState = State.LoadSceneAdd;
        // An additive load keeps the current scene and its modals, and the coroutine resumes once
        // the load operation completes.
        yield return SceneManager.LoadSceneAsync(nm, LoadSceneMode.Additive);

        // The loaded scene must contain an active object named exactly like the scene, with an
        // ICoreModalControl. It is added to _controlList without a duplicate check and queued to
        // open after this entry.
        GameObject obj = GameObject.Find(nm);
        if (obj != null)
        {
            _controlList.Add(obj);
            obj.GetComponent<ICoreModalControl>().SetRaycastEnabled(false);
            Debug.Log("LoadOptionSceneEnum.activeModal = " + nm);
            _modalCue.Enqueue(new CueModals(obj, ActiveModalExec(obj, null), string.Empty));
        }
        ModalState = State.Standby;
    }

    /// <summary>
    /// Scene一つのオブジェクトのルートを削除する
    /// </summary>
    /// <param name="nm"></param>
    public IEnumerator UnloadSceneEnum(string nm)
    {
        // The object named nm is unregistered and the scene named nm unloaded; if no active object
        // has that name, nothing is unloaded.
        ModalState = State.UnLoadScene;

        GameObject obj = GameObject.Find(nm);
        if (obj != null)
        {
            Debug.Log(StringExtensions.Params("UnloadScene = {0}" , obj.name).Cyan());
            _controlList.Remove(obj);
            yield return SceneManager.UnloadSceneAsync(nm);
        }    
       ModalState = State.Standby;

    }

    public void RestorModalUnloadScene(GameObject obj, string nm)
    {
        // Closes obj and every modal above it first; the unload entry is queued after those closes
        // and any reopen.
        RestorModal(obj, UnloadSceneEnum(nm));
    }

    public IEnumerator  TitleGoback()
    {
		// Waits for the FrontView close motion when CoreSystem/FrontView exists, then calls
		// GoToTitle directly, without the queue or the modal stack.
		GameObject obj = GameObject.Find("CoreSystem/FrontView");
        if (obj != null)
        {
			var fv = obj.GetComponent<FrontView>();
			yield return fv.CloseMotion(0.4f, 0.0f);
        }
		CoreSystem.RootManager.RootManager.GoToTitle();
    }

    public IEnumerator PreMountLoad() {
		// Requires an AssetBundlePreMountObject asset named AssetBundlePreMount under a Resources
		// folder. The bundles in mount are mounted in order, each one waiting for the previous
		// mount to finish.
		Debug.Log("CoreModalControl.PreMountLoad".Yellow());
		//専用 AssetBundlePreMountObject参照ステップ
		AssetBundlePreMountObject abp = Resources.Load<AssetBundlePreMountObject>("AssetBundlePreMount");
		for (var i = 0; i < abp.mount.Length; i++) {
			yield return CoreSystem.AssetLoad.AssetBundleMount(abp.mount[i]);
		}
    }
   
    public IEnumerator PreMountUnLoad() {
		// Unmounts the same list without waiting. The updater calls this after its loop exits and
		// before the scene switch.
		Debug.Log("CoreModalControl.PreMountUnLoad".Yellow());
		//専用 AssetBundlePreMountObject参照ステップ
		AssetBundlePreMountObject abp = Resources.Load<AssetBundlePreMountObject>("AssetBundlePreMount");
		for (var i = 0; i < abp.mount.Length; i++) {
			CoreSystem.AssetLoad.AssetBundleUnMount(abp.mount[i], false);
		}
		yield break;
    }

}
