// Stand-in for the EasingCore plug-in: the project only names its namespace in `using` lines.
namespace EasingCore { }
