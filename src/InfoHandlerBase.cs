/*
 * An abstract holder for a current data object and a one-slot stack, with a panel _info that it
 * shows or hides. Subclasses render _data by overriding ViewData. Setting, recalling and clearing
 * the stack fire the serialized stack, data and release events. OnHide clears both slots before
 * the optional hide and the OnHideEvent hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public abstract class InfoHandlerBase : CoreSystem.CoreMonoBehaviour
{
    [System.Serializable]
    public class InfoHandlerBaseStackEvent : UnityEvent<object> { };

    [SerializeField]
    protected GameObject _info;
    [SerializeField]
    protected bool _exitStack;
    [SerializeField]
    protected bool _OnShow;
    [SerializeField]
    protected bool _OnHide;

    protected object _data { get; private set; }
    public object Data
    {
        get
        {
            return _data;
        }
    }
    protected object _stack { get; set; }

    public object Stack
    {
        get { return _stack; }
    }
    public object _datas { get; private set; }

    [SerializeField]
    protected bool _enableStack = true;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    [SerializeField]
    InfoHandlerBaseStackEvent _dataEvent;
    [SerializeField]
    InfoHandlerBaseStackEvent _stackEvent;
    [SerializeField]
    InfoHandlerBaseStackEvent _releaseEvent;

    /// <summary>
    /// Always sets _data but never calls ViewData. The stack is filled only when _enableStack is
    /// true. With _exitStack set, the stack is cleared right after the event, so listeners still
    /// see the object but IsStack is false afterwards.
    /// </summary>
    public void SetDataStack(object obj)
    {
        _data = obj;
        _stack = _enableStack ? obj : null;
        if (_stack != null)
        {
            _stackEvent.Invoke(_stack);
        }
        if (_exitStack)
            _stack = null;
    }

    /// <summary>
    /// Restores _data from the stack and renders it. If the stack is empty, the panel is hidden
    /// only when _OnHide is set, and that path also fires the release event.
    /// </summary>
    public void SetDataRecall()
    {
        _data = _stack;
        if (_data != null)
        {
            ViewData();
        }
        else
            if (_OnHide)
            OnHide(true);
    }

    /// <summary>
    /// Ignores _enableStack and always stores obj in the stack. The panel is active exactly when
    /// obj is non-null.
    /// </summary>
    public void SetShowStack(object obj)
    {
        _data = obj;
        _stack = obj;
        if (obj != null)
        {
            ViewData();
        }
        _info.SetActive(!(obj == null));
    }

    public bool IsStack
    {
        get
        {
            return _stack != null;
        }
    }

    public void ClearStack()
    {
        _stack = null;
        // _stack is already null at this point, so the release event always receives null.
        _releaseEvent.Invoke(_stack);
    }
    public void ClearStack(bool b)
    {
        if (b)
            ClearStack();
    }

    /// <summary>
    /// Returns -1 whenever the stack is empty, whatever the list contains. Otherwise it returns the
    /// list's match index, or -1 if nothing matches.
    /// </summary>
    public int FindStack<T>(List<T> da, Predicate<T> fc)
    {
        int dn = -1;
        if (_stack != null)
        {
            dn = da.FindIndex(fc);
        }

        return dn;
    }

    public void OnShow()
    {
        OnShow(_OnShow);
    }
    public void OnShow(bool b)
    {
        if (b)
            _info.SetActive(true);
    }


    public void OnHide()
    {
        OnHide(_OnHide);
    }
    /// <summary>
    /// Order: clear the stack (which fires the release event), clear _data, hide the panel if b is
    /// true, then call the subclass hook.
    /// </summary>
    public void OnHide(bool b)
    {
        ClearStack();
        _data = null;
        if (b)
            _info.SetActive(false);
        OnHideEvent();
    }

    public virtual void OnHideEvent()
    {

    }


    public void SetData(object obj)
    {
        // Null and the same reference are ignored, so SetData cannot clear _data; use ClearData or
        // OnHide for that. ViewData runs before the data event fires.
        if (obj != null && _data != obj)
        {
            _data = obj;

            if (_data != null)
            {
                ViewData();
                _dataEvent.Invoke(_data);
            }
        }
    }

    public T GetData<T>() where T : class
    {
        T dat = null;
        if (_data != null)
        {
            dat = _data as T;
        }
        return dat;
    }

    public T GetStackData<T>() where T : class
    {
        T dat = null;
        if (_stack != null)
        {
            dat = _stack as T;
        }
        return dat;
    }
    public object GetStackData()
    {
        object dat = null;
        if (_stack != null)
        {
            dat = _stack;
        }
        return dat;
    }

    /// <summary>
    /// Reads the stack slot, not _data, just as GetStackData&lt;T&gt; does.
    /// </summary>
    public T GetDataSelect<T>() where T : class
    {
        T dat = null;
        if (_stack != null)
        {
            dat = _stack as T;
        }
        return dat;
    }

    /// <summary>
    /// Stores into _datas, which is separate from _data. ViewData still runs, so a subclass has to
    /// read _datas itself.
    /// </summary>
    public void SetDataObject(object obj)
    {
        if (obj != null && _datas != obj)
        {
            _datas = obj;
            if (_datas != null)
            {
                ViewData();
            }
        }
    }

    /// <summary>
    /// Re-renders the current data without firing the data event. Nothing happens when _data is
    /// null.
    /// </summary>
    public void UpdateData()
    {
        if (_data != null)
        {
            ViewData();
        }
    }

    public void ClearData()
    {
        _data = null;
    }

    public virtual void ViewData()
    {

    }

    public virtual void ViewClear()
    {

    }
}
