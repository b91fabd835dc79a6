// Stand-in for YZL.Compress.Info: src/Race/Launcher.cs only imports this namespace.
namespace YZL.Compress.Info
{
}
