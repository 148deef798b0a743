/*
 * Declares two parameterless marker attributes, each allowed once per class, that ProGrids code
 * can look for on a type; neither carries any data.
 */
using UnityEngine;

/// <summary>
/// Attributes for controlling the behavior of ProGrids.
/// </summary>
namespace ProGrids
{
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false)]
	public class ProGridsNoSnapAttribute : System.Attribute
	{
		public ProGridsNoSnapAttribute() {}
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false)]
	public class ProGridsConditionalSnapAttribute : System.Attribute
	{
		public ProGridsConditionalSnapAttribute() {}
	}
}
