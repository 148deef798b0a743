// Stand-in for the Unity UI Extensions plug-in: the project only names its namespace in `using` lines.
namespace UnityEngine.UI.Extensions { }
