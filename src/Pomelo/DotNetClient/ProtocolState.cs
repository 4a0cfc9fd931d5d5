/*
 * Protocol stages that run from start through handshaking and working to closed.
 */
namespace Pomelo.DotNetClient
{
    public enum ProtocolState
    {
        start = 1,
        handshaking = 2,
        working = 3,
        closed = 4
    }
}
