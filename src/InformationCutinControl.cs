/*
 * Shows queued information cut-ins one at a time. Entries are appended to DialogQueue, which lives
 * in the saved user data, and isDialog gates whether they are processed. Each Update calls
 * DrawUpdate. When nothing is showing, it takes the first entry whose index is 0 or equals the
 * selected index, loads the prefab named by its className from Resources, places it under the
 * stage and makes this object the active modal. OnOpen plays the view's open motion and then
 * restores the modal. OnClose destroys the instance. When no matching entry remains,
 * endDialogEvent runs and isDialog turns off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoreSystem;
using CoreSystem.Control;
using CoreSystem.SoundManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using Cutscene = System.Collections.IEnumerator;
using CoreSystem.Expander;

public class InformationCutinControl : ControlBase
{
	/// <summary>
	/// Parent of each instantiated cut-in. OnOpen moves it to the origin while showing and to y
	/// -1000 afterwards to hide it.
	/// </summary>
	[SetComponent("Stage")]
	[SerializeField]
	RectTransform							_Stage;
	
	ViewBase								_ViewBase;
	
	public static bool Quiting;
	
	GameObject								_infomationObject;
	public InformationCutinQueueData execQueue;
	
	public bool isDialog;
	public int index = 0;
	public int dialogCount = 0;
	
	/// <summary>
	/// Reads the queue from GameDataSaveSet on every access, so queued entries are held in the user
	/// data, not in this component.
	/// </summary>
	static InformationCutinQueueDataQueue DialogQueue => GameDataSaveSet.Instance.userControlDataSet.DialogQueue;
	
	/// <summary>
	/// Static, so all instances share it. It is built once by SetClassData, and InvorkClassFindType
	/// iterates it, so SetClassData must run first.
	/// </summary>
	static HashSet<object> _callback;
	
	/// <summary>
	/// Looks the component up by scene path with GameObject.Find on every access and returns null
	/// when that object is absent. The Queue*Now methods and ClearQueue check for null before using
	/// it.
	/// </summary>
	public static InformationCutinControl	Instance
	{
		get
		{
			InformationCutinControl	cut = null;
			var gox = GameObject.Find("CoreSystem/InformationCutin");
			if(gox!=null)
			{
				cut = gox.GetComponent<InformationCutinControl>();
			}
			return cut;
		}
	}
	
	/// <summary>
	/// On the first call, scans every type in every loaded assembly and creates one instance,
	/// through Activator.CreateInstance, of each type that carries
	/// InformationCutinCallbackAttribute (inherited attributes included). Later calls do nothing
	/// because _callback is no longer null.
	/// </summary>
	public
	void SetClassData()
	{
		if(_callback==null)
		{
			_callback = new HashSet<object>();
			foreach( var assem in AppDomain.CurrentDomain.GetAssemblies() )
			{
				foreach( Type t in assem.GetTypes() )
				{
			        // InformationCutinCallbackAttributeがアタッチされているクラスを取得
			        if (!((ICustomAttributeProvider)t).GetCustomAttributes(typeof(InformationCutinCallbackAttribute), true).Any())
			        {
			            continue;
			        }
					_callback.Add( Activator.CreateInstance(t) );
				}
			}
			Debug.Log( "Create InformationCutinControl.callback= " + _callback.Count );
		}
	}
	
	public
	void InvorkClassFindType(string s)
	{
		// Calls the public method named s, with no arguments, on each callback object that has
		// one; objects without it are skipped. If SetClassData has not run, _callback is null and
		// the foreach throws.
		foreach( var callback in _callback )
		{
	        var method = callback.GetType().GetMethod(s);
	        if (method != null)
	        {
	            method.Invoke(callback, null);
	        }
		}
	}
	
	/// <summary>
	/// Keeps a coroutine suspended while dialogs are being processed or a cut-in is showing. The
	/// local keepWaiting is just true, so the second test is IsShow == true.
	/// </summary>
	public
	class WaitForDialogEvent : CustomYieldInstruction
	{
	    public override bool keepWaiting
		{
			get
			{
                var keepWaiting = true;
                return
                    InformationCutinControl.Instance.isDialog ||
                    InformationCutinControl.Instance.IsShow == keepWaiting;
			}
		}
	}
	
	// ##########################################
	// ##########################################
	public
	override void ResetControlComponents()
	{
	}
	
	public
	override void SetControlComponents()
	{
	}
	
	/// <summary>
	/// Starts hidden, with no current entry and processing off.
	/// </summary>
	void Awake()
	{
		
		IsShow = false;
		isDialog = false;
		
		execQueue = null;
		isDialog = false;
		
	}
	
	void Start()
	{
	}
	
	/// <summary>
	/// Selects which entries are processed: those with index n or 0. It stores ua to run when none
	/// of them remain, replacing any earlier callback, and switches processing on.
	/// </summary>
	public
	void SetDialogId(int n, UnityAction ua=null)
	{
		Debug.Log( StringExtensions.Params( "SetDialogId({0}) = {1}", new object[]{ n, DialogQueue.Count } ) );
		index = n;
		endDialogEvent = ua;
		Instance.isDialog = true;
	}
	
	public
	bool CheckDialog()
	{
		// True while any entry is queued, whatever its index, or while a cut-in is showing.
		return DialogQueue.Count>0 || IsShow;
	}
	
	/// <summary>
	/// Only queues the entry. It waits until SetDialogId or a QueueInfoNow call sets isDialog.
	/// </summary>
	public
	static void QueueInfo(string t, string l, string c)
	{
		DialogQueue.Add( new InformationCutinQueueData( t, l, c, string.Empty ));
		Debug.Log( "QueueDialog( " + t + "," + l + "," + c + " )= " + DialogQueue.Count );
	}
	
	/// <summary>
	/// Like QueueInfo, but also turns processing on when the control is in the scene, so a later
	/// Update picks the entry up.
	/// </summary>
	public
	static void QueueInfoNow(string t, string l, string c)
	{
		DialogQueue.Add( new InformationCutinQueueData( t, l, c, string.Empty ));
		Debug.Log( "QueueDialog( " + t + "," + l + "," + c + " )= " + DialogQueue.Count );
		if( Instance!=null )
		{
			Instance.isDialog = true;
		}
	}
	
	public
	static void QueueInfo(int i, string t, string c)
	{
		DialogQueue.Add( new InformationCutinQueueData( i, t, c, string.Empty ));
		Debug.Log( "QueueDialog( " + i + "," + t + "," + c + " )= " + DialogQueue.Count );
	}
	
	public
	static void QueueInfoNow(int i, string t, string c)
	{
		DialogQueue.Add( new InformationCutinQueueData( i, t, c, string.Empty ));
		Debug.Log( "QueueDialog( " + i + "," + t + "," + c + " )= " + DialogQueue.Count );
		if( Instance!=null )
		{
			Instance.isDialog = true;
		}
	}
	
	public
	static void QueueInfo(int i, string t, string c, string d)
	{
		DialogQueue.Add( new InformationCutinQueueData( i, t, c, d ));
		Debug.Log( "QueueDialog( " + i + "," + t + "," + c + " )= " + DialogQueue.Count );
	}
	
	public
	static void QueueInfoNow(int i, string t, string c, string d)
	{
		DialogQueue.Add( new InformationCutinQueueData( i, t, c, d ));
		Debug.Log( "QueueDialog( " + i + "," + t + "," + c + " )= " + DialogQueue.Count );
		if( Instance!=null )
		{
			Instance.isDialog = true;
		}
	  }
	  
	/// <summary>
	/// Drops all queued entries and stops processing without calling endDialogEvent. A cut-in
	/// already showing is not affected.
	/// </summary>
	public
	static void ClearQueue()
	{
		DialogQueue.Clear();
		if( Instance!=null )
		{
		  Instance.isDialog = false;
		}
	}
	
	/// <summary>
	/// Loads the prefab at the Resources path InformationCutin/&lt;className&gt;. If it is found,
	/// instantiates it under _Stage at the origin with unit scale, keeps its ViewBase for OnOpen
	/// and activates this object as the modal. If it is missing, IsShow is reset so the next
	/// DrawUpdate can move on to the following entry. The dropped entry is not queued again.
	/// </summary>
	public
	void ShowDialog(InformationCutinQueueData eq)
	{
		execQueue = eq;
		Debug.Log( "ShowDialog= " + execQueue.text );
		GameObject dialog = (GameObject)Resources.Load("InformationCutin/" + execQueue.className);
		if(dialog!=null)
		{
			Debug.Log( "ShowDialog.prefab= " + dialog );
			_infomationObject = GameObject.Instantiate( dialog );
			_infomationObject.name = execQueue.className;
			_infomationObject.transform.SetParent( _Stage );
			_infomationObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			_infomationObject.transform.localScale = Vector3.one;
			_infomationObject.SetActive( true );
			_ViewBase = _infomationObject.GetComponent<ViewBase>();
			CoreModalControl.Instance.ActiveModal( this.gameObject );
		}
		else
		{
			IsShow = false;
		}
	}
	
	
	void Update ()
	{
		// Copies the queue length into dialogCount and advances the queue once per frame.
		dialogCount = DialogQueue.Count;
		DrawUpdate();
	}
	
	void LateUpdate ()
	{
		
	}
	
	/// <summary>
	/// Returns the position of the first entry whose index is 0 or nx, or -1 when there is none or
	/// the queue is empty.
	/// </summary>
	public
	int IsDialoging(int nx)
	{
		if(DialogQueue.Count>0)
		{
			return DialogQueue.FindIndex( a => a.index==0 || a.index==nx );
		}
		return -1;
	}
	
	public
	int IsDialogingCount(int nx)
	{
		// Counts entries whose index is 0 or nx: with indices [0, 2, 3] and nx 2 the count is 2.
		var count = 0;
		if(DialogQueue.Count>0)
		{
			var r = DialogQueue.FindAll( a => a.index==0 || a.index==nx );
			count = r.Count;
		}
		return count;
	}
	
	/// <summary>
	/// Starts at most one cut-in per call, and only while none is showing. IsShow is set before
	/// ShowDialog so a later frame cannot start a second one. Example: with indices [3, 0] and
	/// index 2, the index-0 entry at position 1 is shown and the index-3 entry stays queued. On a
	/// later pass nothing matches, so endDialogEvent runs and processing stops. An empty queue
	/// while processing is on ends the same way.
	/// </summary>
	public
	void DrawUpdate()
	{
		if(DialogQueue.Count > 0 && isDialog)
		{
			if(!IsShow)
			{
				var i = DialogQueue.FindIndex( a => a.index==0 || a.index==index );
				if( i!=-1 )
				{
					IsShow = true;
					var eq = DialogQueue[i];
					DialogQueue.RemoveAt(i);
					ShowDialog( eq );
				}
				else
				{
					OnEndDialog();
					isDialog = false;
				}
			}
		}
		else
		{
			if(isDialog)
			{
				OnEndDialog();
			}
			isDialog = false;
		}
	}
	
	/// <summary>
	/// Set by SetDialogId and never cleared after it runs, so a later end without a new SetDialogId
	/// invokes it again.
	/// </summary>
	public UnityAction endDialogEvent;
	
	public
	void OnEndDialog()
	{
		if(endDialogEvent!=null)
		{
			endDialogEvent();
		}
	}
	
	/// <summary>
	/// Needs execQueue and _ViewBase from ShowDialog, and the prefab's ViewBase must implement
	/// IInformationCutin or the cast throws. A non-empty log text is added to the active log first.
	/// After the motion, the entry is cleared and the stage is moved off screen. RestorModal
	/// receives true when more entries for the selected index remain.
	/// </summary>
	public
	override Cutscene OnOpen()
	{
		IsShow = true;
		
		if(!string.IsNullOrEmpty(execQueue.log))
		{
			GameDataSaveSet.Instance.userControlDataSet.activeLogControl.AddActiveLog( execQueue.log );
		}
		_Stage.anchoredPosition = Vector2.zero;
		_infomationObject.SetActive( true );
		yield return ((IInformationCutin)_ViewBase).OnOpenMotion( execQueue.text );
		
		execQueue = null;
		_Stage.anchoredPosition = new Vector2(0, -1000);
		
		var q = DialogQueue.FindAll( a => a.index==0 || a.index==index );
		CoreModalControl.Instance.RestorModal( this.gameObject, q.Count>0 );
	}
	
	/// <summary>
	/// Destroys the instance and clears IsShow, which lets the next DrawUpdate show the following
	/// entry.
	/// </summary>
	public
	override Cutscene OnClose()
	{
		GameObject.Destroy( _infomationObject );
		_infomationObject = null;
		IsShow = false;
		yield break;
	}
	
	public
	override void OnKeyUpdate()
	{
		
	}
	
	public
	override void OnRightClick()
	{
		
	}
	
	public
	override void OnClick()
	{
		
	}
}
