/*
 * Runs a queue of space-separated text commands (cues) on a Unity component, one frame-driven step
 * at a time. Callers enqueue strings with AddCue, then ExecCue stores the completion callback and
 * arms execution. Update calls ExecCueUpdate each frame while both the execution flag and
 * isStandBy are true. ExecCueUpdate drains the queue through ExecTagPrimitive, which handles
 * control tags such as stop and the wait variants itself and passes every other tag to the
 * subclass's OnExecCue, counting it in m_callCounter. A nonzero counter or a pending wait suspends
 * draining, and an empty queue ends the run, resets state and invokes the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System.Linq;

public abstract class ViewBaseC : ComponentsBase
{
	public enum ViewStatus {
		StandBy,
		Processing,
		Wait
	}

    /// <summary>
    /// Checked together with m_isCueExec; setting isStandBy false pauses cue processing without
    /// clearing the queue.
    /// </summary>
    bool m_isStandBy = true;

	private ViewStatus m_isState = ViewStatus.StandBy;
	public ViewStatus isState {
		get { return m_isState; }
	}

	/// <summary>
	/// Created on first access, so the queue exists even before any cue is added.
	/// </summary>
	private Queue<string> m_cueList;
	public Queue<string>   cueList {
		get
		{if (m_cueList == null)
				m_cueList = new Queue<string> ();

			return m_cueList; 
		} 
	}

	private bool  m_isCueExec = false;
	public bool   isCueExec
	{
		get { return m_isCueExec; } 
	}

	public bool isStandBy {
		get { return m_isStandBy; }
		set { m_isStandBy = value; }
	}

	/// <summary>
	/// Seconds left on a timed wait; 0 means no wait and -1 holds the queue until WaitReleaser or
	/// ResetCue clears it.
	/// </summary>
	private float m_waitCounter = 0.0f;
    /// <summary>
    /// Number of non-control tags handed to OnExecCue; while it is above zero ExecCueUpdate returns
    /// without reading the queue, until OnSubCounter or EndSynchronized lowers it or WaitReleaser
    /// or ResetCue clears it.
    /// </summary>
    private int m_callCounter = 0;

	public UnityAction callback;
	protected IEnumerator	nowCoroutine;		// 実行中のコルーチン
	/// <summary>
	/// Holds coroutines started through AddCoroutineList; ResetCoroutineList stops them at the
	/// start of each processing step.
	/// </summary>
	protected List<Coroutine>	CoroutineList = new List<Coroutine> ();

	/// <summary>
	/// Set only by the waitunlock tag, and required before WaitReleaser will cut a wait short.
	/// </summary>
	private bool  m_isWait;
	private bool startExecCueUpdateLoop;

	// Awakeが呼ばれるタイミングはMonoBehaviourのAwake 自動失火
	private void Awake()
	{

	}

	// Startが呼ばれるタイミングはMonoBehaviourのStart 自動失火
	private void Start()
	{
        

    }

	// Updateが呼ばれるタイミングはMonoBehaviourのUpdate 自動失火
	private void Update()
	{
		if (m_isCueExec && m_isStandBy)
        {
			ExecCueUpdate ();
		}
	}

	private void FixedUpdate()
	{
	}

	[Obsolete("Update()を使ってください")]
	protected virtual void UpdateView()
	{
	}

    /// <summary>
    /// Coroutine form of the per-frame step, looping while startExecCueUpdateLoop is true and
    /// idling while the time scale is zero; a timed wait is yielded as one WaitForSecondsSkip
    /// instead of being counted down per frame.
    /// </summary>
    private IEnumerator ExecCueUpdateLoop()
    {
		if (m_isCueExec && m_isStandBy) 
		{
			ExecCueUpdate ();
		}

        startExecCueUpdateLoop = true;

        while (startExecCueUpdateLoop)
        {
            if (Time.timeScale == 0.0f)
            {
                yield return null;
                continue;
            }

			if (m_isCueExec && m_isStandBy)
            { 
				if (m_callCounter > 0)
				{
					yield return null;
                    continue;
				}
				if (m_waitCounter == -1) {
					yield return null;
					continue;
				}

				if (m_waitCounter > 0) {
					yield return new WaitForSecondsSkip(m_waitCounter, null, null);
				} else if( cueList.Count == 0) {
					ExecCueStopEnd ();
					yield return null;
					continue;
				}

				Debug.Log ("ViewBase." + this.gameObject.name + ".ExecCueUpdate= " + cueList.Count);

				m_isState = ViewStatus.Processing;
                ResetCoroutineList ();
                m_callCounter = 0;
				m_waitCounter = 0.0f;

                // Each control tag costs one frame here and draining then continues; a stop
                // empties the queue through ResetCue, which ends this loop.
                while (cueList.Count > 0)
                {
                    if (ExecTagPrimitive(cueList))
                    {
                        yield return null;
                    }
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Example: after "wait 0.5" at 60 fps the counter drops by about 0.0167 per frame, reaches 0
    /// after roughly 30 frames, and the following frame resumes the queue.
    /// </summary>
    protected void ExecCueUpdate()
    {
		if (m_callCounter > 0) {
			return;
		}
		if (m_waitCounter == -1) {
			return;
		}
		if (m_waitCounter > 0) {
			m_waitCounter -= Time.deltaTime;
			// Clamped so the counter never holds a negative value other than the -1 hold value.
			if (m_waitCounter < 0) {
				m_waitCounter = 0;
			}
			return;
		}
		if (cueList.Count == 0) {
			ExecCueStopEnd ();
			return;
		}
		Debug.Log ("ViewBase." + this.gameObject.name + ".ExecCueUpdate= " + cueList.Count);

        m_isState = ViewStatus.Processing;

        // Coroutines from the previous step are stopped and the counters zeroed before new tags
        // run.
        ResetCoroutineList();
        m_callCounter = 0;
        m_waitCounter = 0.0f;

        while (cueList.Count > 0)
        {
            // A true result means a control tag has set a wait or ended the run, so the remaining
            // cues wait for later frames.
            if (ExecTagPrimitive(cueList))
            {
                return;
            }
        }
    }





	/// <summary>
	/// Takes effect only during a wait opened by waitunlock; it clears the timer, including the -1
	/// hold, and the tag counter so the next frame resumes.
	/// </summary>
	public void WaitReleaser()
	{
		if (m_isState == ViewStatus.Wait) {
			if(m_isWait)
			{
				m_isWait = false;
				m_waitCounter = 0.0f;
				m_callCounter = 0;
			}
		}
	}

	public void AddCoroutineList(IEnumerator c)
	{
		CoroutineList.Add (StartCoroutine (c));
	}
	/// <summary>
	/// Stops every coroutine on this component and completes all DOTween tweens globally, then
	/// empties the queue without invoking the callback.
	/// </summary>
	public void ExecCueStop()
	{
		StopAllCoroutines ();
		DOTween.CompleteAll ();
		CoroutineList.Clear ();
		ResetCue ();
	}






	//リストに登録されたコルーチンを停止する
	public void ResetCoroutineList()
	{
		foreach (var v in CoroutineList)
		{
			StopCoroutine (v);
		}
		CoroutineList.Clear ();
	}



    public void SetInitialize()
	{
		SetInitialize (null);
	}


	//---------
	public void ResetCue ()
	{
		Debug.Log ("ViewBase.ResetCue");
		cueList.Clear ();
		m_isCueExec = false;

		//ExecCueUpdateの待機値をクリアする
		m_waitCounter = 0;
		m_callCounter = 0;
	}

	public void AddCue(string s)
	{
		Debug.Log("ViewBase.AddCue= " + s);
		cueList.Enqueue (s);
	}

	public void AddCue(string[] str)
	{
		foreach (var s in str)
		{
            AddCue (s);

        }

	}




	public void ExecCue(UnityAction cb)
	{
		Debug.Log("ViewBase.ExecCue= " + cb);
		callback = cb;
		// Only arms execution; the first step happens on a later Update while isStandBy is true.
		m_isCueExec = true;
    }
	public void ExecCue()
	{
		ExecCue (null);
	}




	/// <summary>
	/// Clears the queue and counters and returns to StandBy before calling the callback, so the
	/// callback can enqueue cues and start a new run.
	/// </summary>
	protected void ExecCueStopEnd ()
	{
		Debug.Log ("ViewBase." + this.gameObject.name + ".ExecCueUpdate.End= " + callback);
		m_isCueExec = false;
		ResetCue ();

		m_isState = ViewStatus.StandBy;
		if (callback != null) {
			callback ();
		}
	}
	
	//強制終了 
	public void ExecStop()
	{
		StopAllCoroutines ();
	}




	/// <summary>
	/// Splits on single spaces into a fixed 20-slot array, so callers can read paras[1] without a
	/// length check; missing slots are null. Example: "wait 1.5" gives ["wait","1.5",null,…]. More
	/// than 20 words throw IndexOutOfRangeException, and repeated spaces produce empty entries.
	/// </summary>
	protected string[] GetParse(string s)
	{
		var paras = s.Split (' ');
		var buffer = new string[20];

		for(int i = 0 ; i < paras.Length ; i++)
		{
			if(paras[i] != null)
			{
				buffer[i] = paras[i].Trim ();
			}
		}
		return buffer;
	}

	protected bool TagCheck(string[] s , string d)
	{
		return s[0].Equals (d);
	}

	/// <summary>
	/// Post-decrement: returns the count before lowering it. The count can go below zero, which
	/// also lets ExecCueUpdate proceed.
	/// </summary>
	protected int OnSubCounter()
	{
		return m_callCounter -- ;
	}

	protected int EndSynchronized()
	{
		Debug.Log ("EndSynchronized= " + m_callCounter);
		return m_callCounter --;
	}

	/// <summary>
	/// Dequeues and parses one cue. Control tags return true to end the current step; any other tag
	/// goes to OnExecCue, increments m_callCounter and returns false, so the caller keeps draining
	/// in the same frame.
	/// </summary>
	protected virtual bool ExecTagPrimitive(Queue<string> cl)
	{
		var paras = GetParse (cl.Dequeue ());

        Debug.Log ("ViewBase." + this.gameObject.name + ".ExecCueUpdate.tag= " + paras[0]);
		switch(paras[0])
		{
			case "stop":
				ExecCueStopEnd ();
				return true;

			case "wait":
				// With no argument the counter stays at the 0 set before draining, so the queue
				// resumes on the next frame.
				if (!string.IsNullOrEmpty (paras[1]))
				{
					m_waitCounter = float.Parse (paras[1]);
				}
				m_isState = ViewStatus.Wait;
				Debug.Log ("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
				return true;

			case "waitunlock":
				if (!string.IsNullOrEmpty (paras[1])) {
					// パラメータは1個目のみ対応している。
					if (paras[1] == "pause") {
						m_waitCounter = -1.0f;
					} else {
						float p = float.Parse (paras[1]);
						m_waitCounter = p;
					}
				}
				m_isWait = true;
				m_isState = ViewStatus.Wait;
				Debug.Log ("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
				return true;

			case "waitTime":
				// Unlike wait, the argument is required; float.Parse throws on a missing or
				// non-numeric value.
				float f = float.Parse (paras[1]);
				m_waitCounter = f;
				m_isState = ViewStatus.Wait;
				Debug.Log ("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
				return true;

			case "Lock":
				CoreModalControl.Instance.SetLock (false);
				return true;
			case "unLock":
				CoreModalControl.Instance.setLock (true, paras[1]);
				return true;
			default:
				break;
		}
		OnExecCue (paras);
		m_callCounter++;

		return false;
	}




	public abstract void OnExecCue(string[] tag);

	public  abstract void SetInitialize(object obj);
	public  abstract void DrawUpdate();

}
