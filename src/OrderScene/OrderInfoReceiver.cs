/*
 * Calls UpdateCheck every frame, and treats two stacked orders as equal when both are MissionsData
 * with the same ident.
 */
namespace OrderScene
{
	using CoreSystem;
	using CoreSystem.Expander;
	using DataSet;
	using FunctionSets;
	using UnityEngine;

	public class OrderInfoReceiver : InfoReceiverBase
	{

		#region MonoBehaviour

		private void Awake()
		{
		}

		private void Start()
		{
		}

		private void Update()
		{
			UpdateCheck();
		}
		#endregion

		public override bool CheckEqualsStack(object stack, object data)
		{
			var md1 = (MissionsData)stack;
			var md2 = (MissionsData)data;
			bool result = false;
			if(md1 != null && md2 != null) {
				// Null on either side counts as not equal.
				result = md1.ident == md2.ident;
			}
			return result;
		}
	}
}
