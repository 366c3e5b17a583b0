// Replacement for cspModCommon's message to the "RemoteClient" pipe, as this program reads it.
namespace cspModCommon.Pipes
{
    public enum RemoteSignPipeCommand
    {
        Reload,
        Close
    }

    public class RemoteSignPipeDto
    {
        public RemoteSignPipeCommand Command { get; set; }
    }
}
