/*
 * Transport read states: reading a header, reading a body, or closed.
 */
namespace Pomelo.DotNetClient
{
    public enum TransportState
    {
        readHead = 1,
        readBody = 2,
        closed = 3
    }
}
