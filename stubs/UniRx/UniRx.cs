// Stand-in for the UniRx plug-in: the project only names its namespace in `using` lines.
// (an empty namespace is not seen from another assembly: it holds one internal marker type)
namespace UniRx { internal static class NamespaceMarker { } }
