/*
 * Shows short text lines as a stacked log. QueueDialog enqueues text, and Update shows one queued
 * line per frame as an InformationLogHandler appended to Logs. Once the queue is empty, no line is
 * sliding in and the oldest line has timed out, LogTimeOutMotion fades that line, slides the
 * container up one row, destroys the line and moves the remaining ones up. While that removal
 * runs, coroutine is non-null and no new line is shown.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Control;
using CoreSystem.Expander;

public
class InformationLogControl : ComponentsBase
{
	public class DialogQueueData
	{
		public string text;
		
		public
		DialogQueueData(string t)
		{
			text = t;
		}
	}
	
	[SerializeField]GameObject m_LogLine;
	[SerializeField]GameObject m_LogLines;
	List<GameObject> Logs = new List<GameObject>();
	
	/// <summary>
	/// Static count of lines still sliding in, raised and lowered by
	/// InformationLogHandler.ShowExec; removal waits until it is 0.
	/// </summary>
	public static int moveLogs = 0;
	public float TimeOut = 5.0f;

	Queue<DialogQueueData> DialogQueue = new Queue<DialogQueueData>();
	public bool isRight = false;
	
	IEnumerator coroutine;
	
	
	public override void ResetControlComponents()
	{
		SetControlComponents();
	}
	
	public override void SetControlComponents()
	{
	}
	
	void Awake ()
	{
		IsShow  = true;
		coroutine = null;
	}
	
	void OnDestroy()
	{
		
	}
	
	void Start ()
	{
	}
	
	/// <summary>
	/// When false, queued text stays queued, but lines already shown can still time out and be
	/// removed.
	/// </summary>
	public
	bool startCue = true;
	
	public
	void ClearLog()
	{
		// Stops any removal in progress, destroys every line and resets moveLogs to 0. Queued text
		// is kept.
		if(coroutine!=null)
		{
			StopCoroutine(coroutine);
			isMotion = false;
		}
		coroutine = null;
		for(var i=0;i<Logs.Count;i++)
		{
			Destroy(Logs[i]);
		}
		Logs.Clear();
		moveLogs = 0;
	}
	
	public
	void ClearCue()
	{
		// Stops any removal in progress and discards queued text, leaving shown lines in place.
		if(coroutine!=null)
		{
			StopCoroutine(coroutine);
			isMotion = false;
		}
		coroutine = null;
		DialogQueue.Clear();
	}
	
	public
	void QueueDialog(string t)
	{
		DialogQueue.Enqueue( new DialogQueueData( t ));
		Debug.Log( "QueueDialog( " + IsShow + "," + t + ")= " + DialogQueue.Count );
	}
	
	public
	void ShowDialog(DialogQueueData eq)
	{
		var wk = GameObject.Instantiate( m_LogLine );
		wk.transform.SetParent( m_LogLines.transform );
		wk.name = "log" + Logs.Count;
		Logs.Add( wk );
		var handler = wk.GetComponent<InformationLogHandler>();
		
		handler.isRight = isRight;
		handler.TimeOut = TimeOut;
		// The count is taken after adding, so the first line gets 1; the handler uses it for the
		// line's row offset.
		handler.Show( eq, Logs.Count );
	}
	
	public
	void LogTimeOut()
	{
		if(coroutine==null)
		{
			// Reads Logs[0], so it needs at least one line; Update checks Logs.Count before
			// calling.
			var handler = Logs[0].GetComponent<InformationLogHandler>();
			if(handler.isTimeOut)
			{
				coroutine = LogTimeOutMotion();
				StartCoroutine(coroutine);
			}
		}
	}
	
	IEnumerator LogTimeOutMotion()
	{
		if(isMotion)
		{
			yield break;
		}
		isMotion = true;
		if(Logs.Count>0)
		{
			Logs[0].GetComponent<InformationLogHandler>().Hide();
		}
		
		// The container slides up 24 over 0.3 s and then snaps back to 0 while each remaining line
		// moves up 24 itself, so on screen they stay where the slide left them.
		m_LogLines.GetComponent<RectTransform>().DOAnchorPos( new Vector2(0,24f), 0.3f ).SetEase( Ease.Linear );
		yield return new WaitForSecondsSkip(0.3f);
		if(Logs.Count>0)
		{
			Destroy(Logs[0]);
			Logs.RemoveAt(0);
		}
		m_LogLines.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		
		for(var i=0;i<Logs.Count;i++)
		{
			Logs[i].GetComponent<InformationLogHandler>().SideDown();
		}
		coroutine = null;
		isMotion = false;
	}
	
	void Update ()
	{
		// Showing queued text takes priority over removal, and neither starts while a removal
		// coroutine is running.
		if(DialogQueue.Count > 0 && startCue)
		{
			if(coroutine==null)
			{
				var eq = DialogQueue.Dequeue();
				ShowDialog( eq );
			}
		}
		else if(Logs.Count>0 && moveLogs==0)
		{
			if(coroutine==null)
			{
				LogTimeOut();
			}
		}
	}
	
}
