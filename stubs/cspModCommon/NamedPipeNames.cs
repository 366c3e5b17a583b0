// Replacement for cspModCommon's pipe names: only the name that this program serves.
namespace cspModCommon
{
    public enum NamedPipeNames
    {
        RemoteClient
    }
}
