// Stand-in for the Unity UI Extensions plug-in: the project only names its namespace in `using` lines.
// (an empty namespace is not seen from another assembly: it holds one internal marker type)
namespace UnityEngine.UI.Extensions { internal static class NamespaceMarker { } }
