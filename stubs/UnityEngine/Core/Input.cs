// Stand-in for the Unity engine (Input, KeyCode): not Unity's code. There is no device: the host presses keys and
// buttons with Input.SetKey / Input.Tap, and the frame loop turns them into GetKeyDown, GetKey and GetKeyUp.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public partial struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static partial class Input
	{
		static readonly HashSet<KeyCode> s_wanted = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_tapped = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_now = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_before = new HashSet<KeyCode>();

		/// <summary>キーを押す・離す (次のフレームから効く)</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) { s_wanted.Add(key); } else { s_wanted.Remove(key); } }
		/// <summary>次のフレームの間だけキーを押す</summary>
		public static void Tap(KeyCode key) { s_wanted.Add(key); s_tapped.Add(key); }

		internal static void BeginFrame()
		{
			s_before = s_now;
			s_now = new HashSet<KeyCode>(s_wanted);
		}
		internal static void EndFrame()
		{
			foreach (KeyCode k in s_tapped) { s_wanted.Remove(k); }
			s_tapped.Clear();
		}

		public static bool GetKey(KeyCode key) { return s_now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_now.Contains(key) && !s_before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_now.Contains(key) && s_before.Contains(key); }
		public static bool anyKey { get { return s_now.Count > 0; } }
		public static bool anyKeyDown { get { foreach (KeyCode k in s_now) { if (!s_before.Contains(k)) { return true; } } return false; } }

		static KeyCode ToKey(string name)
		{
			switch (name)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "space": return KeyCode.Space;
				case "return": case "enter": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				default: return System.Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
			}
		}

		static KeyCode[] Button(string name)
		{
			switch (name)
			{
				case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Space, KeyCode.JoystickButton0 };
				case "Cancel": return new[] { KeyCode.Escape, KeyCode.JoystickButton1 };
				case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0, KeyCode.JoystickButton0 };
				case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1, KeyCode.JoystickButton1 };
				case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2, KeyCode.JoystickButton2 };
				case "Jump": return new[] { KeyCode.Space, KeyCode.JoystickButton3 };
				// An unknown button name falls back to a key of that name, or None if no key
				// matches, in this stub. Unity instead throws ArgumentException for a button not
				// set up in the Input Manager.
				default: return new[] { ToKey(name) };
			}
		}
		public static bool GetButton(string buttonName) { foreach (KeyCode k in Button(buttonName)) { if (GetKey(k)) { return true; } } return false; }
		public static bool GetButtonDown(string buttonName) { foreach (KeyCode k in Button(buttonName)) { if (GetKeyDown(k)) { return true; } } return false; }

		public static float GetAxisRaw(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
				case "Vertical": return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
				case "Mouse ScrollWheel": return mouseScrollDelta.y;
				// An unknown axis gives 0 in this stub, unlike Unity, which throws
				// ArgumentException.
				default: return 0f;
			}
		}
		/// <summary>
		/// This stub applies no smoothing, so GetAxis always equals GetAxisRaw. In Unity, keyboard
		/// axes ramp toward -1 or 1 over several frames.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static void ResetInputAxes() { s_wanted.Clear(); s_now.Clear(); s_before.Clear(); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get; set; }
		public static Vector2 mouseScrollDelta { get; set; }

		/// <summary>
		/// The touch count is always 0 here, where Unity reports the touches on the device.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
		public static bool touchSupported { get { return false; } }
		public static bool multiTouchEnabled { get; set; }
	}
}
