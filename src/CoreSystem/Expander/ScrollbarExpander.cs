using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    /// <summary>
    /// スクロールバー用エキスパンダー
    /// </summary>
	[RequireComponent(typeof(Scrollbar))]
    [AddComponentMenu("Core/Expander/ScrollbarExpander")]
    [DisallowMultipleComponent]
	public class ScrollbarExpander : ExpanderBase<Scrollbar>
	{

	}
}
