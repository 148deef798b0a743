/*
 * On Awake, rewires the four navigation links of each active Selectable in _select so that they
 * skip listed neighbours that are inactive. Each direction follows the existing navigation chain
 * through inactive entries and points the source at the first entry past them. Links that already
 * lead to an active entry, or to anything outside _select, are left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	public class NavigationSetAutoExpander : MonoBehaviour
	{
		enum Side
		{
			Up,Down,Left,Right
		}
		[SerializeField]
		private Selectable[] _select;
		private void Awake()
		{
            SetNavigations();
        }
        public void SetNavigations()
        {
            // Every entry must be non-null, because its gameObject is read without a check.
            foreach (var s in _select)
            {
                if (s.gameObject.activeSelf)
                {
                    SetNavigation(s, Side.Up);
                    SetNavigation(s, Side.Down);
                    SetNavigation(s, Side.Left);
                    SetNavigation(s, Side.Right);
                }
            }
        }

        /// <summary>
        /// Returns s only when it is listed in _select, so a neighbour outside the array stops the
        /// walk.
        /// </summary>
        private Selectable FindNavigation(Selectable s)
		{
			foreach(var st in _select)
			{
				if (st == s) { return st; }
			}
			return null;
		}
		/// <summary>
		/// Example: A → B (inactive) → C gives i 1 when the loop stops on C, so A's link becomes
		/// B's link, C. The walk stops after 10 inactive hops, and if the first neighbour is
		/// active, i stays 0 and nothing changes.
		/// </summary>
		private void SetNavigation(Selectable s,Side sd)
		{
			Selectable end = null;
			var latest = s;
			int i = 0;
			for (i = 0; i < 10; i++)
			{
				end = FindNavigation(this.GetNav(latest, sd));
				if (end != null)
				{
					if (end.gameObject.activeSelf == false)
					{
						latest = end;
					}
					else
					{
						break;
					}
				}
				else
				{
					break;
				}
			}
			if (i > 0)
			{
				this.SetNav(s, this.GetNav(latest, sd),sd);
			}
		}
		private Selectable GetNav(Selectable s,Side sd)
		{
			switch (sd)
			{
				case Side.Up:
					return s.navigation.selectOnUp;
				case Side.Down:
					return s.navigation.selectOnDown;
				case Side.Left:
					return s.navigation.selectOnLeft;
				case Side.Right:
					return s.navigation.selectOnRight;
				default:
					return null;
			}
		}
		/// <summary>
		/// Navigation is a struct, so the copy is changed and then assigned back, or the change
		/// would be lost.
		/// </summary>
		private void SetNav(Selectable s,Selectable d,Side sd)
		{
			var nav = s.navigation;
			switch (sd)
			{
				case Side.Up:
					nav.selectOnUp = d;
					break;
				case Side.Down:
					nav.selectOnDown = d;
					break;
				case Side.Left:
					nav.selectOnLeft = d;
					break;
				case Side.Right:
					nav.selectOnRight = d;
					break;
			}
			s.navigation = nav;
		}
	}
}
