// Stand-in for the Coffee UIEffects / UIParticle plug-in: the project only names its namespace in `using` lines.
namespace Coffee.UIParticleExtensions { }
