/*
 * Turns Unity Input axes and buttons into inspector-wired UnityEvents for one UI control, polling
 * every frame from Update. Input is handled only while the modal controller's EventSystem target
 * is enabled, its isLockInput is set and isKeyEnable is on. It also needs m_ParentControl to be
 * the selected object or isKeyOver to be set. The static KeyLock is shared by every instance, so
 * one press fires at most one event across all KeyExpanders, and nothing more fires until the axes
 * settle near zero and no key is held.
 */
using UnityEngine;
using UnityEngine.Events;
using CoreSystem.Expander;
using UnityEngine.EventSystems;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Expander/Navigation/KeyExpander")]
	public class KeyExpander : MonoBehaviour
	{
		public enum ClickEvent
		{
			Click,
			Submit,
			Enter,
		}


		/// <summary>
		/// キーを入力するかどうかのオン　オフ
		/// </summary>
		public bool isKeyEnable = true;

		/// <summary>
		/// キーを入力するかどうか(外部から設定)
		/// </summary>
		public bool isKeyOver = false;

		/// <summary>
		/// キーを反転させるか.
		/// </summary>
		[SerializeField]
		protected bool ReverseLR = false;

		/// <summary>
		/// 親オブジェクト.
		/// </summary>
		[SerializeField]
		protected GameObject m_ParentControl;

		#region Required Event

		/// <summary>
		/// The on up key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_OnUpKey;

		/// <summary>
		/// The on down key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_OnDownKey;

		/// <summary>
		/// The on left key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_OnLeftKey;

		/// <summary>
		/// The on right key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_OnRightKey;

		/// <summary>
		/// The on submit key.
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnSubmitKey;

		/// <summary>
		/// The on home key.
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnHomeKey;

		/// <summary>
		/// The on reset key.
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnResetKey;

		/// <summary>
		/// The on L key.
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnLKey;

		/// <summary>
		/// The on R key.
		/// </summary>
		[SerializeField]
		protected ExpanderButtonEvent m_OnRKey;
		#endregion Required Event

		#region Expand Event

		/// <summary>
		/// The on second up key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_On2UpKey;

		/// <summary>
		/// The on second down key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_On2DownKey;

		/// <summary>
		/// The on second left key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_On2LeftKey;

		/// <summary>
		/// The on second right key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_On2RightKey;

		/// <summary>
		/// The on third up key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_On3UpKey;

		/// <summary>
		/// The on third down key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_On3DownKey;

		/// <summary>
		/// The on third left key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_On3LeftKey;

		/// <summary>
		/// The on third right key.
		/// </summary>
		[SerializeField]
		protected UnityEvent m_On3RightKey;
		#endregion Expand Event

		/// <summary>
		/// Whether a key input has already been handled until all keys are released.
		/// </summary>
		public static bool KeyLock;

		/// <summary>
		/// Keyの入力反応を始めるキーの深さ
		/// </summary>
		private float KeyDeadZone = 0.1f;

		private void Update()
		{
			OnKeyCheck();
		}

		/// <summary>
		/// Three chains are tested in order: the primary axes and buttons, then the second axis
		/// pair, then the third. A branch that fires sets KeyLock, so any later active branch in
		/// the same frame returns without invoking. When KeyLock is already set on entry, the first
		/// active branch returns at once, so held input never repeats and never reaches the release
		/// check.
		/// </summary>
		public void OnKeyCheck()
		{
			// Returning here leaves KeyLock untouched, so a lock taken earlier persists until
			// input is read again.
			if (!CoreModalControl.Instance.EventSystemTarget.enabled)
			{
				return;
			}

			if (CoreModalControl.Instance.isLockInput && isKeyEnable)
			{
				// With isKeyOver set, events fire even when another object is selected.
				if (EventSystem.current.currentSelectedGameObject == m_ParentControl || isKeyOver)
				{
					// Vertical is tested before Horizontal and axes before buttons, so holding up
					// and Submit together fires only m_OnUpKey.
					if (Input.GetAxisRaw("Vertical") > KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_OnUpKey.Invoke();
					}
					else if (Input.GetAxisRaw("Vertical") < -KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_OnDownKey.Invoke();
					}
					else if (Input.GetAxisRaw("Horizontal") < -KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_OnLeftKey.Invoke();
					}
					else if (Input.GetAxisRaw("Horizontal") > KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_OnRightKey.Invoke();
					}
					else if (Input.GetButton("Submit"))
					{
						if (KeyLock) return; KeyLock = true;
						// Button events carry a ButtonEventData built from the ExpanderEventBase
						// on m_ParentControl, fetched afresh on each press.
						m_OnSubmitKey.Invoke(new ButtonEventData(m_ParentControl.GetComponent<ExpanderEventBase>()));
					}
					else if (Input.GetButton("HomeMode"))
					{
						if (KeyLock) return; KeyLock = true;
						m_OnHomeKey.Invoke(new ButtonEventData(m_ParentControl.GetComponent<ExpanderEventBase>()));
					}
					else if (Input.GetButton("ResetMode"))
					{
						if (KeyLock) return; KeyLock = true;
						m_OnResetKey.Invoke(new ButtonEventData(m_ParentControl.GetComponent<ExpanderEventBase>()));
					}
					else if (!ReverseLR && Input.GetButton("LeftButton2"))
					{
						if (KeyLock) return; KeyLock = true;
						m_OnLKey.Invoke(new ButtonEventData(m_ParentControl.GetComponent<ExpanderEventBase>()));
					}
					else if (!ReverseLR && Input.GetButton("RightButton2"))
					{
						if (KeyLock) return; KeyLock = true;
						m_OnRKey.Invoke(new ButtonEventData(m_ParentControl.GetComponent<ExpanderEventBase>()));
					}
					else if (ReverseLR && Input.GetButton("LeftButton3"))
					{
						if (KeyLock) return; KeyLock = true;
						m_OnLKey.Invoke(new ButtonEventData(m_ParentControl.GetComponent<ExpanderEventBase>()));
					}
					else if (ReverseLR && Input.GetButton("RightButton3"))
					{
						if (KeyLock) return; KeyLock = true;
						m_OnRKey.Invoke(new ButtonEventData(m_ParentControl.GetComponent<ExpanderEventBase>()));
					}

					// This chain runs even if the first one just fired; KeyLock is then set, so an
					// active Vertical2 or Horizontal2 returns without invoking.
					if (Input.GetAxisRaw("Vertical2") > KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_On2UpKey.Invoke();
					}
					else if (Input.GetAxisRaw("Vertical2") < -KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_On2DownKey.Invoke();
					}
					else if (Input.GetAxisRaw("Horizontal2") < -KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_On2LeftKey.Invoke();
					}
					else if (Input.GetAxisRaw("Horizontal2") > KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_On2RightKey.Invoke();
					}

					if (Input.GetAxisRaw("Vertical3") > KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_On3UpKey.Invoke();
					}
					else if (Input.GetAxisRaw("Vertical3") < -KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_On3DownKey.Invoke();
					}
					else if (Input.GetAxisRaw("Horizontal3") < -KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_On3LeftKey.Invoke();
					}
					else if (Input.GetAxisRaw("Horizontal3") > KeyDeadZone)
					{
						if (KeyLock) return; KeyLock = true;
						m_On3RightKey.Invoke();
					}
					else if (CheckZone(Input.GetAxisRaw("Vertical"))
						&& CheckZone(Input.GetAxisRaw("Horizontal"))
						&& CheckZone(Input.GetAxisRaw("Vertical2"))
						&& CheckZone(Input.GetAxisRaw("Horizontal2"))
						&& CheckZone(Input.GetAxisRaw("Vertical3"))
						&& CheckZone(Input.GetAxisRaw("Horizontal3"))
						&& !Input.anyKey)
					{
						// Release needs every axis inside CheckZone's narrower ±0.05 band and no
						// key or button held. Example: Vertical at 0.08 is below KeyDeadZone
						// (0.1), so it fires nothing, yet it is outside ±0.05, so the lock stays;
						// only after easing under 0.05 can the next push fire. This branch is
						// reached only when the third axis pair is idle.
						KeyLock = false;
					}
				}
			}
		}

		/// <summary>
		/// Bounds are strict, so exactly ±0.05 counts as outside the zone.
		/// </summary>
		public bool CheckZone(float f)
		{
			return -0.05 < f && f < 0.05;
		}

		/// <summary>
		/// Replaces the whole event object, so listeners wired in the inspector are dropped rather
		/// than added to.
		/// </summary>
		public void SetOnSubmit(ExpanderButtonEvent ev)
		{
			m_OnSubmitKey = ev;
		}

		/// <summary>
		/// Installs an empty event, so a Submit press still takes KeyLock but calls nothing.
		/// </summary>
		public void ResetOnSubmit()
		{
			m_OnSubmitKey = new ExpanderButtonEvent();
		}

		public void SetOnHome(ExpanderButtonEvent ev)
		{
			m_OnHomeKey = ev;
		}

		public void ResetOnHome()
		{
			m_OnHomeKey = new ExpanderButtonEvent();
		}

		public void SetOnReset(ExpanderButtonEvent ev)
		{
			m_OnResetKey = ev;
		}

		public void ResetOnReset()
		{
			m_OnResetKey = new ExpanderButtonEvent();
		}

		public void SetOnLKey(ExpanderButtonEvent ev)
		{
			m_OnLKey = ev;
		}

		public void ResetOnLKey()
		{
			m_OnLKey = new ExpanderButtonEvent();
		}

		public void SetOnRKey(ExpanderButtonEvent ev)
		{
			m_OnRKey = ev;
		}

		public void ResetOnRKey()
		{
			m_OnRKey = new ExpanderButtonEvent();
		}

		/// <summary>
		/// Public instance wrapper with one GameObject argument around the static CoreModalControl
		/// call, so it can be chosen as a listener in the inspector's UnityEvent list.
		/// </summary>
		public void ExecuteEventClick(GameObject o)
		{
			CoreModalControl.ExecuteEventClick(o);
		}


		public void ExecuteEventEnter(GameObject o)
		{
			CoreModalControl.ExecuteEventEnter(o);
		}
	}
}
