// Stand-in for the game's servers: one client connection to a Pomelo server (handshake, heartbeat, request and response, push, kick).
using System;
using System.Net.Sockets;
using System.Text;
using Pomelo.DotNetClient;
using SimpleJson;

namespace GameServer
{
    public class Session
    {
        public readonly Server Game;
        internal readonly PomeloServer Listener;

        /// <summary>
        /// The account from connector entry, and its role once it has one.
        /// </summary>
        public string Name;
        public string Pwd;
        public Player Player;

        private readonly Socket m_socket;
        private ProtocolState m_state = ProtocolState.start;

        internal Session(Server game, PomeloServer listener, Socket socket)
        {
            Game = game;
            Listener = listener;
            m_socket = socket;
        }

        /// <summary>
        /// Sends a push on the route; the body gets "_r" (the route), "_t" and "_c" 200 unless set.
        /// </summary>
        public void Push(string route, JsonObject msg)
        {
            msg["_r"] = route;
            msg["_t"] = Server.Now;
            if (!msg.ContainsKey("_c"))
                msg["_c"] = 200;
            Send(PackageType.PKG_DATA, PomeloClient.EncodeMessage(MessageType.MSG_PUSH, 0, route, msg));
        }

        /// <summary>
        /// Binds the session to an account.
        /// </summary>
        public void Login(string name, string pwd, Player player)
        {
            Name = name;
            Pwd = pwd;
            Player = player;
        }

        internal void Close()
        {
            m_state = ProtocolState.closed;
            try
            {
                m_socket.Shutdown(SocketShutdown.Both);
                m_socket.Close();
            }
            catch (Exception)
            {
            }
        }

        internal void Run()
        {
            PackageType type;
            byte[] body;
            try
            {
                while (m_state != ProtocolState.closed && PomeloClient.ReadPackage(m_socket, out type, out body))
                {
                    if (type == PackageType.PKG_HANDSHAKE)
                        Handshake(body);
                    else if (type == PackageType.PKG_HANDSHAKE_ACK && m_state == ProtocolState.handshaking)
                        m_state = ProtocolState.working;
                    else if (type == PackageType.PKG_HEARTBEAT)
                        Send(PackageType.PKG_HEARTBEAT, new byte[0]);
                    else if (type == PackageType.PKG_DATA && m_state == ProtocolState.working)
                        Request(body);
                }
            }
            catch (Exception)
            {
                // A closed socket or a malformed package ends the session.
            }
            Listener.Remove(this);
            Close();
        }

        /// <summary>
        /// A handshake must carry "sys"; the reply gives the heartbeat interval in seconds.
        /// </summary>
        private void Handshake(byte[] body)
        {
            JsonObject handshake = SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(body)) as JsonObject;
            bool ok = handshake != null && handshake.ContainsKey("sys");
            JsonObject reply = new JsonObject { { "code", ok ? 200 : 500 }, { "sys", new JsonObject { { "heartbeat", 10 } } } };
            Send(PackageType.PKG_HANDSHAKE, Encoding.UTF8.GetBytes(reply.ToString()));
            m_state = ok ? ProtocolState.handshaking : ProtocolState.closed;
        }

        private void Request(byte[] body)
        {
            MessageType type;
            uint id;
            string route;
            JsonObject msg = PomeloClient.DecodeMessage(body, out type, out id, out route);
            JsonObject ack = Game.Handle(this, route ?? string.Empty, msg ?? new JsonObject());
            if (type == MessageType.MSG_REQUEST)
                Send(PackageType.PKG_DATA, PomeloClient.EncodeMessage(MessageType.MSG_RESPONSE, id, null, ack));
        }

        private void Send(PackageType type, byte[] body)
        {
            byte[] package = PomeloClient.EncodePackage(type, body);
            lock (m_socket)
                m_socket.Send(package);
        }
    }
}
