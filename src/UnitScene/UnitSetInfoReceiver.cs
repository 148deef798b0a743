/*
 * Info receiver for the unit slot at index pos. It compares StatusData by id each frame through
 * UpdateCheck, and when a cleared stack matches the data, it calls the shift handler's reject
 * event with pos.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	public class UnitSetInfoReceiver : InfoReceiverBase 
	{
		[SerializeField] CharaUnitHandler _unitset;
		[SerializeField] public int pos;
		[SerializeField] CharaUnitShiftHandler _OnRejectEvent;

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
			FunctionSets.StatusData s = (FunctionSets.StatusData) stack;
			FunctionSets.StatusData d = (FunctionSets.StatusData) data;

			bool b = false;
			if(s!= null && d != null)
			{
				b = ( s.id == d.id);
			}
			return b;
		}


		 protected override void OnClearStack(object stack, object data)
		 {
		 	// Nothing happens when the ids differ, when either side is null, or when no reject
		 	// handler is set.
		 	if((CheckEqualsStack(stack, data)) && (_OnRejectEvent != null))
		 	{ _OnRejectEvent.OnRejectEvent(pos); }
		 }
	}
}
