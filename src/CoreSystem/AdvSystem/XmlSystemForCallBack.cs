/*
 * Declares four empty attribute types, pre- and post-decoder in plain and priority forms. Each can
 * only be applied to classes and carries no data, so they act as markers only.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem {
	#region ViewEvents - XmlPreDecoderEvent, XmlPostDecoderEvent
	[AttributeUsage(AttributeTargets.Class)]
	class XmlPreDecoderEventAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	class XmlPostDecoderEventAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	class XmlPreDecoderEventPriorityAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	class XmlPostDecoderEventPriorityAttribute : Attribute { }
	#endregion
}
