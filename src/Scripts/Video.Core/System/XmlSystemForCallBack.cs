using System;
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem {
	#region ViewEvents - XmlPreDecoderEvent, XmlPostDecoderEvent
	[AttributeUsage(AttributeTargets.Method)]
	class XmlPreDecoderEventAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	class XmlPostDecoderEventAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	class XmlPreDecoderEventPriorityAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	class XmlPostDecoderEventPriorityAttribute : Attribute { }
	#endregion
}
