/*
 * Extends ExpanderBase for a Toggle. A toggle inside a group has its events switched off while it
 * is on unless m_SetUnlock is set, and SetSelectOn turns it on when selected. The static helpers
 * read and set groups by scanning the group object's child Toggles and matching by name, by
 * position or by a number in the name; most of the setters first turn every toggle off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace CoreSystem.Expander
{
	[AddComponentMenu( "Core/Expander/ToggleExpander" )]
	[RequireComponent( typeof( Toggle ) )]
	[DisallowMultipleComponent]
	public class ToggleExpander : ExpanderBase<Toggle>
	{
		[SerializeField] private bool SetSelectOn;

		[SerializeField] protected bool m_SetUnlock = false;

		public bool IsToggle
		{
			// True when the toggle belongs to no group.
			get { return m_ButtonTarget.group == null; }
		}

		public bool isOn
		{
			get { return m_ButtonTarget.isOn; }
			set { m_ButtonTarget.isOn = value; }
		}

		// Update is called once per frame
		void Update()
		{
			if (!IsToggle && !m_SetUnlock)
			{
				// Keeps enabledEvent equal to the inverse of isOn every frame, so the member of a
				// group that is on does not react again; the value is written only when it
				// changes.
				if (enabledEvent != !m_ButtonTarget.isOn)
				{
					enabledEvent = !m_ButtonTarget.isOn;
				}
			}

		}

		/// <summary>
		/// <para>カーソルによるオブジェクト選択</para>
		/// <para>マウスcancelでは反応しない</para>
		/// </summary>
		/// <param name="eventData"></param>
		public override void OnSelect( UnityEngine.EventSystems.BaseEventData eventData )
		{
			base.OnSelect( eventData );
			if (SetSelectOn)
			{
				m_ButtonTarget.isOn = true;
			}
		}

		public static Toggle GetToggle( ToggleGroup tg, string nm )
		{
			if (tg == null) return null;

			// Searches the group object's active children, not the toggles registered with the
			// group; the first name match wins.
			Toggle[] t = tg.GetComponentsInChildren<Toggle>();

			return t.FirstOrDefault( a => a.gameObject.name == nm );

		}

		public static void SetToggleGroup( ToggleGroup tg, string nm )
		{
			if (tg == null) return;

			Toggle[] t = tg.GetComponentsInChildren<Toggle>();

			// Every name match is turned on and every other toggle off, without clearing the group
			// first.
			foreach (Toggle i in t)
			{
				if (i.gameObject.name == nm)
				{
					i.isOn = true;
					Debug.Log( "SetToggleGroup= " + nm );
				}
				else
				{
					i.isOn = false;
				}

			}
		}

		public static bool GetToggleGroupBool( ToggleGroup tg )
		{
			if (tg == null) return false;
			Toggle[] t = tg.GetComponentsInChildren<Toggle>();
			// Reads the second child toggle, so the group needs at least two; this mirrors
			// SetToggleGroup with a bool, which turns index 1 on for true.
			if (t[ 1 ].isOn)
			{
				return true;
			}
			return false;
		}

		public static void SetToggleGroup( Transform tf, string ts, string nm )
		{
			if (tf == null) return;

			if (System.String.IsNullOrEmpty( ts )) return;
			Transform objtf = tf.Find( ts );
			if (objtf == null) return;

			// Needs a ToggleGroup on the found child; only the first name match is turned on.
			objtf.GetComponent<ToggleGroup>().SetAllTogglesOff();
			Toggle[] t = objtf.GetComponentsInChildren<Toggle>();

			Debug.Log( "SetToggleGroup(" + objtf.name + ").get= " + t.Length );

			foreach (Toggle i in t)
			{
				if (i.gameObject.name == nm)
				{
					i.isOn = true;
					return;
				}
			}
		}

		public static int GetToggle( ToggleGroup tg )
		{
			if (tg == null) return -1;
			Toggle[] t = tg.GetComponentsInChildren<Toggle>();
			// Returns the position of the first toggle that is on, or -1 if none is.
			for (int i = 0; i < t.Length; i++)
			{
				if (t[ i ].isOn)
				{
					return i;
				}
			}

			return -1;
		}
		public static void SetToggleGroup( ToggleGroup tg, int nm )
		{
			if (tg == null) return;

			tg.SetAllTogglesOff();
			Toggle[] t = tg.GetComponentsInChildren<Toggle>();
			Debug.Log( "SetToggleGroup(" + tg.name + ").get= " + t.Length );

			// An out-of-range position leaves every toggle off.
			if (t.Length > 0 && nm >= 0 && nm < t.Length)
			{
				t[ nm ].isOn = true;
			}

		}
		public static void SetToggleGroup2( ToggleGroup tg, int nm )
		{
			if (tg == null) return;

			tg.SetAllTogglesOff();
			Toggle[] t = tg.GetComponentsInChildren<Toggle>();

			Debug.Log( "SetToggleGroup(" + tg.name + ").get= " + t.Length );

			foreach (Toggle i in t)
			{
				// Matches the number after the first underscore: nm 3 selects a toggle named
				// Toggle_3, and a name with no underscore or no number there throws.
				string[] n = i.name.Split( '_' );

				if (nm == int.Parse( n[ 1 ] ))
				{
					i.isOn = true;
					return;
				}
			}
		}

		public static void SetToggleGroup( ToggleGroup tg, bool nm )
		{
			if (tg == null) return;

			tg.SetAllTogglesOff();
			int k = nm ? 1 : 0;
			// Includes inactive children, unlike the other helpers, so positions count hidden
			// toggles too.
			Toggle[] t = tg.GetComponentsInChildren<Toggle>( true );
			if (t.Length > 0 && k < t.Length)
			{
				t[ k ].isOn = true;
			}

		}

		public static void SetToggleGroup( ToggleGroup tg, int nm, string[] str )
		{
			if (tg == null) return;

			tg.SetAllTogglesOff();
			Toggle[] t = tg.GetComponentsInChildren<Toggle>();

			foreach (Toggle i in t)
			{
				// str maps nm to a toggle name, so nm must be a valid index into str.
				if (i.gameObject.name == str[ nm ])
				{
					i.isOn = true;
					return;
				}
			}
		}

		public static void SetToggleGroup( ToggleGroup tg, bool nm, string[] str )
		{
			if (tg == null) return;
			tg.SetAllTogglesOff();
			// false picks str[0] and true picks str[1].
			int k = nm ? 1 : 0;
			Toggle[] t = tg.GetComponentsInChildren<Toggle>();

			foreach (Toggle i in t)
			{
				if (i.gameObject.name == str[ k ])
				{
					i.isOn = true;
					return;
				}
			}
		}
	}
}
