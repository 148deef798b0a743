// Stand-in for the UniRx plug-in: the project only names its namespace in `using` lines.
namespace UniRx { }
