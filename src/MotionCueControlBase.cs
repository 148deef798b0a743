/*
 * Queues cue entries of mode T, each optionally carrying arguments or a callback, and runs them
 * one at a time in a coroutine that waits on the subclass's QueExec for each. _cueCoroutine holds
 * the running coroutine and goes back to null once the queue is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using UnityEngine;

public abstract class MotionCueControlBase<T> : CoreMonoBehaviour
{
    private Coroutine _cueCoroutine;
    public bool Kill = true;

    private void Awake()
    {
    }

    private void CueKill()
    {
        base.StopCoroutine(this._cueCoroutine);
        this._cueCoroutine = null;
    }

    public Coroutine CueStart()
    {
        this._cueCoroutine = base.StartCoroutine(this.CueStartExec());
        return this._cueCoroutine;
    }

    private IEnumerator CueStartExec()
    {
        // The count is checked on every pass, so entries added while earlier ones run are executed
        // in the same run.
        while (this._cue.Count > 0)
        {
            CUE ob = this._cue.Dequeue();
            Debug.Log("CueStartExec = " + ob.mode);
            yield return this.QueExec(ob);
        }
        this._cueCoroutine = null;
    }

    /// <summary>
    /// Resumes only after CueStartExec has emptied the queue and cleared _cueCoroutine.
    /// </summary>
    public IEnumerator CueStartWait()
    {
        this._cueCoroutine = base.StartCoroutine(this.CueStartExec());
        yield return new WaitUntil(() => this._cueCoroutine == null);
    }

    private void CueStop()
    {
        base.StopCoroutine(this._cueCoroutine);
        this._cueCoroutine = null;
    }

    public void Add(T m)
    {
        CUE item = new CUE {
            mode = m
        };
        this._cue.Enqueue(item);
    }

    /// <summary>
    /// The arguments are copied one by one into a new option array.
    /// </summary>
    public void Add(T m, params object[] obj)
    {
        CUE item = new CUE {
            mode = m,
            option = new object[obj.Length]
        };
        for (int i = 0; i < obj.Length; i++)
        {
            item.option[i] = obj[i];
        }
        this._cue.Enqueue(item);
    }

    public void Add(T m, Action ac)
    {
        CUE item = new CUE {
            mode = m,
            action = ac
        };
        this._cue.Enqueue(item);
    }

    public void Clear()
    {
        this._cue.Clear();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Subclasses run one entry here, reading its mode, option and action fields.
    /// </summary>
    public abstract IEnumerator QueExec(CUE obj);

    private Queue<CUE> _cue = new Queue<CUE>();

    public class CUE
    {
        public T mode = default(T);
        public object[] option = null;
        public Action action = null;
    }
}
