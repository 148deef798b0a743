/*
 * A MonoBehaviour whose Start, Update, OnShow and OnHelpScene bodies are all empty, so none of
 * these calls changes any state.
 */
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem
{
	public
	class InformationCutinMode : MonoBehaviour
	{
	    void Start ()
	    {
			
	    }
		
		void Update ()
		{
			
		}
		
		public
		void OnShow()
		{
		}
		
		public
		void OnHelpScene(ButtonEventData ev)
		{
		}
	}
}
