/*
 * An attribute with no data, applicable only to fields.
 */
namespace CoreSystem {
[System.AttributeUsage(System.AttributeTargets.Field)]
	public class DebugDataMonitorAttribute : System.Attribute {
		public DebugDataMonitorAttribute() : base() {
		}
	}
}
