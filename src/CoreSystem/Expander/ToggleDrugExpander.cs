/*
 * Drag-enabled toggle that combines DrugExpanderBase with a ToggleExpander and its Toggle; all
 * behaviour comes from the base, and a CanvasGroup is required alongside.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
	[AddComponentMenu( "Core/Expander/ToggleDrugExpander" )]
	[RequireComponent( typeof( ToggleExpander ) )]
	[RequireComponent( typeof( CanvasGroup ) )]
	[DisallowMultipleComponent]
	public class ToggleDrugExpander : DrugExpanderBase<ToggleExpander, Toggle>, IBeginDragHandler, IDragHandler, IEndDragHandler
	{

	}
}
