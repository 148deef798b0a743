// Stand-in for the Tacticsoft TableView plug-in: the project only names its namespace in `using` lines.
namespace Tacticsoft { }
