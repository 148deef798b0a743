// Stand-in for the Coffee UIEffects / UIParticle plug-in: the project only names its namespace in `using` lines.
// (an empty namespace is not seen from another assembly: it holds one internal marker type)
namespace Coffee.UIParticleExtensions { internal static class NamespaceMarker { } }
