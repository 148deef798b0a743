/*
 * Runs the same kind of space-separated cue queue, but its Unity Update is empty, so a step runs
 * only when UpdateCall is invoked. ExecTagPrimitive handles control tags itself and sends every
 * other tag to OnExecCue without counting it. Blocking is explicit through StartSynchronized and
 * EndSynchronized, which StartCoroutineSynchronized wraps around a coroutine so the queue stays
 * blocked until that coroutine finishes. A second counter, adjusted through the Tag methods, backs
 * the waitTag command, which holds the queue until that counter drops to zero.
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

public abstract class ViewCueBase : ViewBase
{
	public virtual void OnExecCue(string[] tag)
	{
		//繰り返し実装する
		//実装必須
	}
	/// <summary>
	/// Separator used by GetParse; subclasses can change it to parse cues with another delimiter.
	/// </summary>
	protected char SplitToken = ' ';

	bool _isStandBy = true;


	private Queue<string> _cueList;
	public Queue<string> cueList{
		get{ 
			if (_cueList == null)
				_cueList = new Queue<string> ();

			return _cueList; 
		} 
	}

	private bool _isCueExec = false;
	public bool isCueExec
	{
		get{ return _isCueExec; } 
	}

	public bool isStandBy {
		get { return _isStandBy; }
		set { _isStandBy = value; }
	}

	/// <summary>
	/// Seconds left on a timed wait. Negative values hold the queue: -1 until WaitReleaser or
	/// ResetCue clears it, and -2 until _tagCounter reaches zero.
	/// </summary>
	private float _waitCounter = 0.0f;
	/// <summary>
	/// Raised by StartSynchronized and lowered by EndSynchronized, never below zero; while it is
	/// positive ExecCueUpdate does nothing.
	/// </summary>
	private int  _callCounter = 0;
	/// <summary>
	/// Backs the waitTag hold; ResetCue does not clear it, only waitTagReset or
	/// ResetTagSynchronized do.
	/// </summary>
	private int  _tagCounter = 0;



	public UnityAction callback;
	private bool  _isWait;

	private void Awake()
	{

	}

	private void Start()
	{

	}

	/// <summary>
	/// Steps the queue once, but only while execution is armed and isStandBy is true.
	/// </summary>
	protected void UpdateCall()
	{
		if (_isCueExec && _isStandBy)
			ExecCueUpdate ();
	}

	private void Update()
	{

	}

	private void LateUpdate()
	{

	}


	private void FixedUpdate()
	{
	}


	public void ResetCue ()
	{
		Debug.Log ("ViewBase.ResetCue");
		cueList.Clear ();
		_isCueExec = false;

		//ExecCueUpdateの待機値をクリアする
		_waitCounter = 0;
		_callCounter = 0;
	}

	public void AddCue(string s)
	{
		Debug.Log("ViewBase.AddCue= " + s);
		cueList.Enqueue (s);
	}

	public void AddCue(string[] str)
	{
		foreach (var s in str)
			AddCue (s);
	}

	public void ExecCue(UnityAction cb)
	{
		callback = cb;
		_isCueExec = true;
		UnityEngine.Debug.Log (("ViewBase.ExecCue({0}) = {1} _isCueExec = {2} _isStandBy = {3}").Params (cueList.Count , cb, _isCueExec, _isStandBy).Magenta());
	}
	public void ExecCue()
	{
		ExecCue (null);
	}

	protected void ExecCueStopEnd ()
	{
		Debug.Log ("ViewBase." + this.gameObject.name + ".ExecCueUpdate.End= " + callback);
		_isCueExec = false;
		ResetCue ();

		_isState = ViewStatus.StandBy;
		if (callback != null) {
			callback ();
		}
	}

	/// <summary>
	/// Same parsing as ViewBaseC but with 30 slots and the configurable SplitToken; unused slots
	/// stay null.
	/// </summary>
	protected string[] GetParse(string s)
	{
		var paras = s.Split (SplitToken);
		var buffer = new string[30];

		for(int i = 0 ; i < paras.Length ; i++)
		{
			if(paras[i] != null)
			{
				buffer[i] = paras[i].Trim ();
			}
		}
		return buffer;
	}

	protected UnityEngine.Coroutine StartCoroutineSynchronized(IEnumerator e)
	{
		Debug.Log("StartCoroutineSynchronized= " + e);
		return StartCoroutine (CoroutineSynchronized(e));
	}

	/// <summary>
	/// StartCoroutine runs this up to its first yield at once, so the counter is already raised
	/// when StartCoroutineSynchronized returns. The outer coroutine then waits for e to finish
	/// before lowering the counter, which keeps later steps blocked for e's whole run.
	/// </summary>
	private IEnumerator CoroutineSynchronized (IEnumerator e)
	{
		StartSynchronized ();
		yield return e;
		EndSynchronized ();
	}

	public void ResetSynchronized()
	{
		_callCounter = 0;
		UnityEngine.Debug.Log ("ResetSynchronized= " + _callCounter);
	}
	public int StartSynchronized()
	{
		UnityEngine.Debug.Log ("StartSynchronized= " + _callCounter);
		return ++_callCounter;
	}
	/// <summary>
	/// Clamped at zero so extra End calls cannot push the counter negative; returns the value
	/// before decrementing, or 0.
	/// </summary>
	public int EndSynchronized()
	{
		UnityEngine.Debug.Log ("EndSynchronized= " + _callCounter);

		if (_callCounter > 0) {
			return _callCounter--;
		} else {
			return 0;
		}
	}

	public void ResetTagSynchronized()
	{
		_tagCounter = 0;
		UnityEngine.Debug.Log ("ResetTagSynchronized= " + _tagCounter);
	}
	public int StartTagSynchronized()
	{
		UnityEngine.Debug.Log ("StartTagSynchronized= " + _tagCounter);
		return ++_tagCounter;
	}
	public int EndTagSynchronized()
	{
		UnityEngine.Debug.Log ("EndTagSynchronized= " + _tagCounter );
		if (_tagCounter > 0) {
			return _tagCounter--;
		} else {
			return 0;
		}
	}



	/// <summary>
	/// Releases any wait regardless of _isWait, including the -1 and -2 holds, and clears the call
	/// counter so the next step resumes.
	/// </summary>
	public void WaitReleaser()
	{
		if (_isState == ViewStatus.Wait) {
			_isWait = false;
			_waitCounter = 0.0f;
			_callCounter = 0;
		}
	}
	/// <summary>
	/// Exec updates.
	/// </summary>
	protected void ExecCueUpdate()
	{
		if (_callCounter > 0) { // ExecCue内でExecCueを実行して呼び出された場合の同期処理,RealTimeThred使用対策,たまにしかこない。
			return;
		}

		// Once every StartTagSynchronized has been matched by EndTagSynchronized or the counter
		// has been reset, the -2 hold becomes 0 and this same call goes on to read the queue.
		if (_waitCounter == -2) {
			if (_tagCounter == 0) {
				_waitCounter = 0;
			}
		}
		if (_waitCounter < 0) {
			return;
		}
		if (_waitCounter > 0) {
			_waitCounter -= Time.deltaTime;
			// Clamped because a leftover negative would be read as a hold by the check above.
			if (_waitCounter < 0) {
				_waitCounter = 0;
			}
			return;
		}
		if (cueList.Count == 0) {
			ExecCueStopEnd ();
			return;
		}
		Debug.Log (("ViewBase.{0}.ExecCueUpdate = {1}").Params(this.gameObject.name , cueList.Count).Magenta());

		_isState = ViewStatus.Processing;
		_callCounter = 0;
		_waitCounter = 0;
		_isWait = false;

		while (cueList.Count > 0) {
			if (ExecTagPrimitive (cueList)) {
				break;
			}
		}
	}

	/// <summary>
	/// Tags sent to OnExecCue are not counted here; only StartSynchronized or
	/// StartCoroutineSynchronized block the queue.
	/// </summary>
	protected virtual bool ExecTagPrimitive(System.Collections.Generic.Queue<string> cl)
	{
		var CueBuf = cl.Dequeue ();
		var paras = GetParse (CueBuf);

		Debug.Log (("ViewBase.{0}.ExecCueUpdate.tag = {1}").Params(this.gameObject.name , paras[0]).Magenta());

		switch(paras[0])
		{
		case "stop":
			ExecCueStopEnd ();
			return true;

		case "wait":
			// With no argument nothing changes and the step just ends, so the queue resumes on the
			// next frame.
			if (!string.IsNullOrEmpty (paras [1])) {
				_waitCounter = float.Parse (paras [1]);
				_isWait = false;
				_isState = ViewStatus.Wait;
				Debug.Log ("ViewBase.wait= " + _callCounter + " time= " + _waitCounter);
			}
			return true;
		// Uses the same timer as wait but also sets _isWait.
		case "pause":
			if (!string.IsNullOrEmpty (paras [1])) {
				_waitCounter = float.Parse (paras [1]);
				_isWait = true;
				_isState = ViewStatus.Wait;
				Debug.Log ("ViewBase.pause= " + _callCounter + " time= " + _waitCounter);
			}
			return true;
		case "waitTagReset":
			ResetTagSynchronized ();
			Debug.Log ("ViewBase.waitTagReset= " + _tagCounter + " time= " + _waitCounter);
			return true;
		// Example: two StartTagSynchronized calls raise _tagCounter to 2; waitTag holds the queue
		// until two EndTagSynchronized calls bring it to 0.
		case "waitTag":
			_waitCounter = -2;
			_isState = ViewStatus.Wait;
			Debug.Log ("ViewBase.waitTag= " + _tagCounter + " time= " + _waitCounter);
			return true;
		case "waitunlock":
			if (!string.IsNullOrEmpty (paras[1]))
			{
				// パラメータは1個目のみ対応している。
				if (paras [1] == "pause") {
					_waitCounter = -1;
				} else {
					float p = float.Parse (paras [1]);
					_waitCounter = p;
				}
			}
			_isWait = true;
			_isState = ViewStatus.Wait;
			Debug.Log ("ViewBase.waitTime= " + _callCounter + " time= " + _waitCounter);
			return true;
		case "waitTime":
			float f = float.Parse (paras [1]);
			_waitCounter = f;
			_isState = ViewStatus.Wait;
			Debug.Log ("ViewBase.waitTime= " + _callCounter + " time= " + _waitCounter);
			return true;
		// Both spellings make the same call, and neither reaches OnExecCue.
		case "Lock":
		case "lock":
			CoreModalControl.Instance.SetLock (false);
			return true;
		case "unLock":
		case "unlock":
			CoreModalControl.Instance.setLock (true, paras[1]);
			return true;
		default:
			break;
		}
		OnExecCue (paras);

		return false;
	}

}
