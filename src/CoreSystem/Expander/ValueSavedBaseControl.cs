/*
 * Base for components that keep one string in PlayerPrefs under the key _key + _sid: subclasses
 * override _key with a type prefix, and _sid separates instances. CheckSave writes a default only
 * when that key is absent, so a read after it sees a stored value rather than PlayerPrefs' empty
 * fallback.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	public class ValueSavedBaseControl : MonoBehaviour
	{
		[SerializeField] protected string _sid = string.Empty;

		protected virtual string _key { get { return string.Empty; } }

		private void Awake()
		{

		}

		private void Start()
		{

		}

		//=========================================================================
		protected string GetSave()
		{
			return PlayerPrefs.GetString(_key + _sid);
		}

		//=========================================================================
		protected void SetSave(string dat)
		{
			PlayerPrefs.SetString(_key + _sid, dat);
		}

		//=========================================================================
		protected void CheckSave(string n="")
		{
			if (!PlayerPrefs.HasKey(_key + _sid))
			{
				PlayerPrefs.SetString(_key + _sid, n);
			}
		}
	}
}
