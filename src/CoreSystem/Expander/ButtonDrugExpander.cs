/*
 * Adds drag handling to a Button that has a ButtonExpander. All behaviour is inherited from
 * DrugExpanderBase, and the attributes also require a CanvasGroup and allow only one such
 * component per object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CoreSystem;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Expander/DrugDrop/ButtonDrugExpander")]
    [RequireComponent(typeof(ButtonExpander))]
    [RequireComponent(typeof(CanvasGroup))]
    [DisallowMultipleComponent]
    public class ButtonDrugExpander : DrugExpanderBase<ButtonExpander,Button>,IBeginDragHandler, IDragHandler, IEndDragHandler
    {
    }
}
