/*
 * Info receiver that runs the base UpdateCheck every frame and treats two StatusData entries as
 * the same when their ids match.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreSystem;
using CoreSystem.Expander;

namespace UnitScene
{
	public class UnitInfoReceiver : InfoReceiverBase 
	{
		// Use this for initialization
		void Awake () 
		{
		}

		void Start () {
		}
		
		// Update is called once per frame
		void Update () 
		{
			UpdateCheck();
		}


		public override bool CheckEqualsStack(object stack, object data)
		{
			// These are explicit casts: a null passes through and gives false, but any object that
			// is not a StatusData throws.
			FunctionSets.StatusData s = (FunctionSets.StatusData) stack;
			FunctionSets.StatusData d = (FunctionSets.StatusData) data;

			bool b = false;
			if(s!= null && d != null)
			{
				b = ( s.id == d.id);
			}
			return b;
		}
	}
}
