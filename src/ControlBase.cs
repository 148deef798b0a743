/*
 * Abstract base for modal screens. Subclasses supply open and close coroutines and a key-update
 * hook. This class switches raycasters on and off to gate pointer input, gathers child draw-update
 * receivers and calls them, and wraps CoreModalControl lock calls. It also implements the
 * ICoreModalControl accessors, some of which return fixed values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using BattleSystem_DORREZO;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public abstract class ControlBase : ComponentsBase, ICoreModalControl, IEventSystemHandler
{
	public GameObject firstSelected;
	public GameObject ReturnSelected;


	[SerializeField]
	List<GraphicRaycaster> _graphicRaycasterList = new List<GraphicRaycaster> ();
	[SerializeField]
	PhysicsRaycaster _physicsRaycaster;

	public List<ICallUpdareDraw> callUpdareDrawList = new List<ICallUpdareDraw>();

	public bool focusActive = true;

	//pixelQuality 設定についてはUnity 5.1.4p4 で制限
	private int pixelQuality = 2;


	public abstract IEnumerator OnOpen();
	public abstract IEnumerator OnClose();

	//継承先で Updateを廃止するための回避 iKeyUpdate.Fix 20160920
	//Call From PageController について, Freezeの状態でもUpdateを実行する
	public abstract void OnKeyUpdate();



	public virtual IEnumerator OnLoadAsset ()
	{
		yield break;
	}
	public virtual void OnPreOpen(GameObject robj)
	{

	}
	public virtual void OnRightClick()
	{
		// A right click is treated as a click on ReturnSelected.
		ExecuteEventClick (ReturnSelected);
	}
	public virtual void OnClick()
	{
	}

	/// マルチスレッドをCoroutine一時停止命令する。
	public virtual void StopPrtocess()
	{
	}
										
    public void SetRaycastEnabled(bool b)

    {

        // When no raycasters are assigned in the inspector, this falls back to a GraphicRaycaster
        // on this object. The physics raycaster is switched on its own in both cases.
        if (_graphicRaycasterList.Count == 0)

        {
            var gri = gameObject.GetComponent<GraphicRaycaster>();
            if (gri != null)
                gri.enabled = b;

        }
        else
        {
            foreach (var grc in _graphicRaycasterList)

            {
                grc.enabled = b;
            }
        }
        if (_physicsRaycaster != null)
            _physicsRaycaster.enabled = b;
    }





	public void GetICallUpdareDraw()
	{
		// Appends every child component that implements ICallUpdareDraw to the list without
		// clearing it first.
		List<GameObject> list = GetAllChildren.GetAll (this.gameObject);

		foreach (var item in list)
		{
			ICallUpdareDraw icall = item.GetComponent<ICallUpdareDraw> ();

			if (icall != null)
				callUpdareDrawList.Add (icall);
		}
	}

	public void CallUpdateDrawEvent()
	{
		// The list is filled on the first broadcast. If no child implements the interface, the
		// scan runs again on every call.
		if (callUpdareDrawList.Count == 0)
			GetICallUpdareDraw ();

		foreach (var item in callUpdareDrawList)
		{
			item.OnCallUpdareDraw ();
		}
	}

	protected void OnUnlockInputFirst()
	{
		OnUnlockInputFirst (firstSelected);
	}
	protected void OnUnlockInputFirst(GameObject g)
	{
		// Passes true to SetLock along with g. A non-null g is also stored as
		// ExpanderEventBase.backupSelectTarget.
		CoreModalControl.Instance.SetLock (true,g);
		if(g)
			ExpanderEventBase.backupSelectTarget = g;
	}
	protected void OnUnlockInput()
	{
		CoreModalControl.Instance.SetLock (true);
	}

	protected void OnlockInput()
	{
		// Passes false, the opposite of the OnUnlockInput calls.
		CoreModalControl.Instance.SetLock (false);
	}
	protected void OnlockInputAlt()
	{
		CoreModalControl.Instance.SetLockAlt();
	}

	protected void ActiveModalGameObject()
	{
		CoreModalControl.Instance.ActiveModal (this.gameObject);
	}



    /// <summary>
    /// RectTransform のオブジェクトを指定オブジェクトの子にする
    /// </summary>
    /// <returns>The parent object.</returns>
    /// <param name="tar">Target.</param>
    /// <param name="obj">Object.</param>
    public Transform SetParentObject(RectTransform tar, Transform obj)
	{
		// Returns tar's previous parent, or null when tar is null. After reparenting, the anchored
		// position becomes zero and the scale becomes one.
		Transform back = null;
		if (tar != null) {
			back = tar.parent;
			tar.SetParent (obj);
			tar.anchoredPosition = Vector2.zero;
			tar.localScale = Vector3.one;
		}
		return back;
	}



	public bool GetFocusActive ( )
	{
		return focusActive;
	}


	/// <summary>
	/// Always reports zero tabs. GetSelectableTabList returns null for any index.
	/// </summary>
	public int GetSelectableTabListCount()
	{
		return 0;
	}

	public GameObject GetSelectableTabList(int n)
	{
		return null;
	}


	public bool GetEnabled ()
	{
		return enabled;
	}

	public void SetEnabled (bool e)
	{
		enabled = e;
	}

	public GameObject GetGameObject ()
	{
		return this.gameObject;
	}

}
