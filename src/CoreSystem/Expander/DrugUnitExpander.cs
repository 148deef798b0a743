/*
 * A DrugExpander subclass that adds nothing but requiring a Button component.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    [RequireComponent(typeof(Button))]
    public class DrugUnitExpander : DrugExpander
    {
    }
}
