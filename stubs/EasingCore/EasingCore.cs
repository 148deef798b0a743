// Stand-in for the EasingCore plug-in: the project only names its namespace in `using` lines.
// (an empty namespace is not seen from another assembly: it holds one internal marker type)
namespace EasingCore { internal static class NamespaceMarker { } }
