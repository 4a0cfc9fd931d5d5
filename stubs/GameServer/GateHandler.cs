// Stand-in for the game's servers: the gate's route, which sends a client on to the connector.
using System;
using SimpleJson;

namespace GameServer
{
    public static class GateHandler
    {
        /// <summary>
        /// gate.gateHandler.queryconnector {name, pwd, clientVersion} -> the server version, the
        /// connector's host and port, the time zone offset in seconds and the analytics server id.
        /// </summary>
        public static JsonObject QueryConnector(Session session, JsonObject msg)
        {
            if (string.IsNullOrEmpty(Server.Str(msg, "name")))
                return Server.Error(500);
            return new JsonObject
            {
                { "version", session.Game.Version },
                { "host", "127.0.0.1" },
                { "port", session.Game.ConnectorPort },
                { "timeoffset", (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalSeconds },
                { "dmpenv", "local" },
            };
        }
    }
}
