/*
 * Holds two Inspector references, _Tartget and _Number, and has no methods that use them.
 */
using DataSet;
using CoreSystem;
using CoreSystem.ExtensionTween;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CoreSystem
{
	/// <summary>
	/// ボタンのインデックス番号を制御する
	/// </summary>
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/valueButtonIndexControl")]
	public class valueButtonIndexControl : MonoBehaviour
	{

		[SerializeField]
		CoreSystem.Expander.ExpanderEventBase _Tartget;
		[SerializeField]
		Text _Number;

	}

}
