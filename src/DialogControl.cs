/*
 * Queues modal dialogs and shows them one at a time. The static QueueDialog overloads push entries
 * and raise isDialog. Update dequeues the next entry whenever none is showing and calls
 * ShowDialog, which picks buttons and text by Mode, binds the entry's callback to the shared
 * callback event and asks CoreModalControl to activate this object. OnApply and OnCancel invoke
 * that event with true or false and then call Hide; OnClose later clears the listeners, the
 * current entry and the panel. Info dialogs have no buttons: infoCallback reports true, waits the
 * entry's time and hides itself.
 */
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;

//=============================================================
//=============================================================
//=============================================================
public class UnityEventDialog : UnityEvent<bool>
{
}

//=============================================================
//=============================================================
//=============================================================
public class DialogControl : ControlBase, IDialogControl {
    //-------------------------------------------------------------
    public enum Mode
    {
        /// <summary>
        /// ShowDialog labels and shows both buttons for YesNo and YesNoLock; the two modes differ
        /// only in Hide, where a true result with YesNoLock also unlocks input cancel.
        /// </summary>
        YesNo,
        /// <summary>
        /// Shows only the no button, labelled with the done text.
        /// </summary>
        Check,
        /// <summary>
        /// Uses its own quit callback and a fixed quit text, replacing the entry's callback, title
        /// and text.
        /// </summary>
        Quit,
        /// <summary>
        /// Shows no buttons and closes itself through infoCallback after the entry's time.
        /// </summary>
        Info,
        /// <summary>
        /// Shows only the yes button.
        /// </summary>
        Yes,
        YesNoLock,
    }

    /// <summary>
    /// One queued request. time is read only by infoCallback for Info entries, and freez makes
    /// OnApply call OnlockInput instead of Hide.
    /// </summary>
    public class DialogQueueData
    {
        public string title;
        public string text;
        public UnityAction<bool> callback;
        public Mode mode;
        public float time;
        public bool freez;
        public DialogQueueData()
        {
            title    = string.Empty;
            text     = string.Empty;
            callback = null;
            mode     = Mode.YesNo;
            time     = 0f;
            freez    = false;
        }
        public DialogQueueData(string l, string t, UnityAction<bool> c, Mode m, float o, bool k)
        {
            title    = l;
            text     = t;
            callback = c;
            mode     = m;
            time     = o;
            freez    = k;
        }
    }         

    //-------------------------------------------------------------
    [SerializeField]
    [SetComponent("Panel")]
    private GameObject    _Panel;
    [SerializeField]
    [SetComponent("Panel/Back")]
    private GameObject    _Back;
    [SerializeField]
    [SetComponent("Panel/Frame")]
    private GameObject    _Frame;
    [SerializeField]
    [SetComponent("Panel/Frame/Title")]
    private TextMeshProUGUI _Title;
    [SerializeField]                         
    [SetComponent("Panel/Frame/Text")]      
    private TextMeshProUGUI _Text;
    [SerializeField]                         
    [SetComponent("Panel/Frame/yesButton")] 
    private ButtonExpander    _yesButton;  
    [SerializeField]                         
    [SetComponent("Panel/Frame/noButton")]  
    private ButtonExpander    _noButton;   

    /// <summary>
    /// Shared event that the active entry's callback is attached to; ShowDialog removes all
    /// listeners before adding one, and OnClose removes them again.
    /// </summary>
    public UnityEventDialog callback = new UnityEventDialog();
    /// <summary>
    /// Set to true by the Quit-mode callback and by OnQuitDialogDone; set to false when the quit
    /// dialog is declined.
    /// </summary>
    public static bool Quiting = false;
    /// <summary>
    /// Resolved with GameObject.Find on every access and null when no CoreSystem/Dialog object
    /// exists. The static QueueDialog calls dereference it without a check, so that object must be
    /// in the scene.
    /// </summary>
    public static DialogControl Instance
    {
        get
        {
            DialogControl control = null;

            var control_object = GameObject.Find("CoreSystem/Dialog");
            if (control_object != null)
            {
                control = control_object.GetComponent<DialogControl>();
            }
            return control;
        }
    }

    //------------------------
    public DialogQueueData  execQueue;
    /// <summary>
    /// Pending entries in first-in, first-out order; Update takes one only while IsShow is false.
    /// </summary>
    private Queue<DialogQueueData> DialogQueue = new Queue<DialogQueueData>();
    /// <summary>
    /// Raised by every enqueue and cleared by Update or OnClose once the queue is empty; while it
    /// is false, Update only turns the backdrop off.
    /// </summary>
    public  static bool isDialog = false;

    //-------------------------------------------------------------
    void Awake()
    {
        _Back.SetActive(false);
        _Panel.SetActive(false);
        _Panel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;               //サイズ調整変化を戻す。
        _Back.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;               //サイズ調整変化を戻す。
        // isDialog is cleared here as well, so entries queued before Awake stay in the queue and
        // Update ignores them until the next enqueue raises the flag again.
        this.IsShow = false;
        isDialog = false;
    }

    void Start()
    {
    }

    private void OnDestroy()
    {
    }

    //-------------------------------------------------------------
    public bool CheckDialog()
    {
        // Returns false only when the queue is empty and no dialog is showing.
        return ((DialogQueue.Count > 0) || this.IsShow);
    }

    //-------------------------------------------------------------
    public static void QueueDialog(string title, string text, UnityAction<bool> callback, Mode mode)
    {
        isDialog = true;
        // If this overload is given Mode.Info, time is 0, so infoCallback reports true and hides
        // without waiting.
        Instance.DialogQueue.Enqueue(new DialogQueueData(title, text, callback, mode, 0f, false));
        Debug.Log("QueueDialog({0}) title= {1} text= {2} callback= {3} mode= {4}".Params(Instance.DialogQueue.Count, title, text, callback, mode));
    }

    /// <summary>
    /// freez set to true means a yes answer leaves the dialog up and locks input instead of hiding
    /// it.
    /// </summary>
    public static void QueueDialog(string title, string text, UnityAction<bool> callback, Mode mode, bool freez)
    {
        isDialog = true;
        Instance.DialogQueue.Enqueue(new DialogQueueData(title, text, callback, mode, 0f, freez));
        Debug.Log("QueueDialog({0}) title= {1} text= {2} callback= {3} mode= {4}".Params(Instance.DialogQueue.Count, title, text, callback, mode));
    }

    /// <summary>
    /// Always builds an Info entry; by default it stays up for 2 seconds of real time, unaffected
    /// by Time.timeScale.
    /// </summary>
    public static void QueueDialog(string title, string text, UnityAction<bool> callback, float time = 2f)
    {
        isDialog = true;
        Instance.DialogQueue.Enqueue(new DialogQueueData(title, text, callback, Mode.Info, time, false));
        Debug.Log("QueueDialog({0}) title= {1} text= {2} callback= {3} time= {4}".Params(Instance.DialogQueue.Count, title, text, callback, time));
    }

    //-------------------------------------------------------------
    private void ShowDialog(DialogQueueData eq)
    {
        _Panel.SetActive(true);
        execQueue = eq;
        // IsShow is also set here, so Update won't dequeue another entry while this one is up.
        IsShow = true;

        // Both buttons start hidden, so each mode turns on only the ones it uses.
        _yesButton.gameObject.SetActive(false);
        _noButton.gameObject.SetActive(false);
        switch (execQueue.mode)
        {
            case Mode.YesNoLock:
            case Mode.YesNo:
                _yesButton.MLabelTarget.text = TextResource.Get("system_system", "yes_label", false);
                _noButton.MLabelTarget.text = TextResource.Get("system_system", "no_label", false);
                _yesButton.gameObject.SetActive(true);
                _noButton.gameObject.SetActive(true);
                ShowTextSetter(execQueue.title, execQueue.text);
                break;
            case Mode.Yes:
                _yesButton.MLabelTarget.text = TextResource.Get("system_system", "yes_label", false);
                _yesButton.gameObject.SetActive(true);
                ShowTextSetter(execQueue.title, execQueue.text);
                break;
            case Mode.Check:
                _noButton.MLabelTarget.text = TextResource.Get("system_system", "done_label", false);
                _noButton.gameObject.SetActive(true);
                ShowTextSetter(execQueue.title, execQueue.text);
                break;
            case Mode.Info:
                ShowTextSetter(execQueue.title, execQueue.text);
                break;
            case Mode.Quit:
                _yesButton.gameObject.SetActive(true);
                _noButton.gameObject.SetActive(true);
                // Any callback passed with Mode.Quit, including the one from QuitDialog, is
                // replaced here and never bound. A true result sets Quiting and quits the
                // application.
                execQueue.callback = (bool b) =>
                {
                    if (b)
                    {
                        Quiting = true;
                        Application.Quit();
                    }
                    else
                    {
                        Quiting = false;
                    }
                };
                // Quit sets no button labels, so the buttons keep whatever text they last had.
                _Title.text = string.Empty;
                _Text.text = TextResource.Get("system_system", "dialog_quit", true);
                break;

        }
        // Clearing first stops a previous entry's callback from firing for this entry.
        callback.RemoveAllListeners();
        if (execQueue.callback != null)
        {
            callback.AddListener(execQueue.callback);
        }
        Debug.Log("showDialog( " + execQueue.text + "," + execQueue.callback + "," + execQueue.mode + " )");
        CoreModalControl.Instance.ActiveModal(this.gameObject);
    }

    public void Show()
    {
        CoreModalControl.Instance.ActiveModal(this.gameObject);
    }

    //-------------------------------------------------------------
    protected void ShowEnd()
    {
        // Only Info dialogs act here, by starting the self-closing coroutine.
        if (execQueue.mode == Mode.Info)
        {
            StartCoroutine(infoCallback());
        }
    }

    private IEnumerator infoCallback()
    {
        // Waits one frame before reporting true, then waits execQueue.time seconds of unscaled
        // time if that is positive. For example, with time 2 the callback fires on the next frame
        // and Hide(true) runs about 2 real seconds later.
        yield return null;
        callback.Invoke(true);
        if (execQueue.time > 0) yield return new WaitForSecondsRealtime(execQueue.time);
        Hide(true);
        yield return null;
    }

    public void Hide(bool b)
    {
        // Cancel input is unlocked when a YesNoLock dialog ends with b true or when more entries
        // are waiting; a plain YesNo dialog with an empty queue skips this.
        var lockInput = (b && (execQueue.mode == Mode.YesNoLock)) || (DialogQueue.Count > 0);
        if (lockInput)
        {
            CoreModalControl.Instance.SetUnLockInputCancel();
        }
        // Hands the object back to CoreModalControl; entry state is cleared separately in OnClose.
        CoreModalControl.Instance.RestorModal(this.gameObject, false);
       
    }
    private void ShowTextSetter(string t, string v)
    {
        // Trailing semicolons are dropped and the remaining ones become line breaks, so "A;B;"
        // becomes "A", a newline, then "B".
        _Title.text = t.TrimEnd(new char[] { ';' }).Replace(';', '\n');
        _Text.text = v.TrimEnd(new char[] { ';' }).Replace(';', '\n');
    }
    //-------------------------------------------------------------
    public void OnApply(ButtonEventData e)
    {
        // The callback fires before the hide decision. With freez set, the dialog is not hidden
        // here and input is locked instead.
        callback.Invoke(true);
        Debug.Log("execQueue.freez = " + execQueue.freez);
        if (execQueue.freez)
        {
            OnlockInput();
        }
        else
        {
            Hide(false);
        }
    }

    public void OnCancel(ButtonEventData e)
    {
        // Cancel always hides, even for freez entries.
        callback.Invoke(false);
        Hide(false);
    }

    //-------------------------------------------------------------
    void Update()
    {
/*-------------------------------------------------------------*/
        if(isDialog)
        {
            // The backdrop goes on once any entry is pending, and a new entry is dequeued only
            // while nothing is shown, so dialogs appear strictly one after another.
            if(DialogQueue.Count > 0)
            {
                if(!_Back.activeSelf)
                {
                    _Back.SetActive(true);
                }
                if(!IsShow)
                {
                    IsShow = true;
                    var qe = DialogQueue.Dequeue();
                    ShowDialog(qe);
                }
            } else
            {
                // With the queue drained, the flag is cleared so the else branch turns the
                // backdrop off once the last dialog has closed.
                isDialog = false;
            }
        } else
        {
            if(!IsShow && _Back.activeSelf)
            {
                _Back.SetActive(false);
            }
        }
    }

    //-------------------------------------------------------------
    public override IEnumerator OnOpen()
    {
        IsShow = true;
        _Panel.gameObject.SetActive(true);
        // Info dialogs run infoCallback inline, so SetLock below runs only after that dialog has
        // already called Hide(true).
        if (execQueue.mode == Mode.Info)
        {
            yield return infoCallback();
        }
        CoreModalControl.Instance.SetLock(true);
        yield break;
    }

    /// <summary>
    /// Puts the panel at full scale, the backdrop at the origin and the CanvasGroup at full alpha
    /// for an instant show; a CanvasGroup must be on this object.
    /// </summary>
    IEnumerator ShowMotionNone()
    {
        IsShow = true;

        _Panel.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);    //サイズ調整。
        _Back.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);  //サイズ調整。
        this.GetComponent<CanvasGroup>().alpha = 1.0f;                                   //アルファ調整。
        yield return null;
        if (execQueue.mode == Mode.Info)
        {
            yield return infoCallback();
        }
        yield break;
    }

    public override IEnumerator OnClose()
    {
        IsShow = false;
        //-------------------------------------------------------------
        callback.RemoveAllListeners();
        // Clearing the entry and listeners means nothing from this dialog fires later. isDialog
        // stays raised while entries remain, so Update shows the next one.
        execQueue   = null;
        _Panel.SetActive(false);
        if(DialogQueue.Count == 0)
        {
            isDialog = false;
        }
        yield break;
    }

    //-------------------------------------------------------------
    public override void OnKeyUpdate()
    {

    }

    public override void OnRightClick()
    {
        // A right-click acts as a click on the no button.
        CoreModalControl.ExecuteEventClick("Panel/Frame/noButton");
    }

    //--------------------------------------------------------------------------
    void OnApplicationQuit()
    {
        // Saves system data before the application quits.
        CoreSystem.GameDatas.Instance.SaveSystemDatas();
        Application.Quit();
    }

    //--------------------------------------------------------------------------
    public static void QuitDialog()
    {
        // Queues only when no dialog is showing and CoreModalControl exists and reports input
        // locked. freez is true, so a yes answer locks input instead of hiding.
        if(!Instance.IsShow && CoreModalControl.Instance != null && CoreModalControl.Instance.isLockInput)
        {
            var title = string.Empty;
            var text = string.Empty;

            DialogControl.QueueDialog(title, text, (bool b) => {
                if (b) Application.Quit();
            }, Mode.Quit, true);
        }
    }
    public void OnQuitDialogDone()
    {
        // Quits directly without any dialog, setting Quiting first.
        Quiting = true;
        Application.Quit();
    }


}
