/*
 * Pomelo package kinds numbered 1 to 5: handshake, handshake ack, heartbeat, data and kick.
 */
namespace Pomelo.DotNetClient
{
    public enum PackageType
    {
        PKG_HANDSHAKE = 1,
        PKG_HANDSHAKE_ACK = 2,
        PKG_HEARTBEAT = 3,
        PKG_DATA = 4,
        PKG_KICK = 5
    }
}
