// Stand-in for the UniRx plug-in: the project only names its namespace in `using` lines.
// A namespace with no type in it is not written into the assembly, so one internal marker type keeps `using UniRx;` valid.
namespace UniRx { internal static class UniRxNamespace { } }
