// Stands in for the Pomelo .NET client: the Pomelo wire protocol over TCP (handshake, heartbeat, request, response, push, kick).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// A package is 1 byte type, 3 bytes big-endian body length, then the body. A data package's
    /// body is a message: a flag byte (type &lt;&lt; 1 | route compressed), the request id as a
    /// base-128 varint (request, response), the route as 1 byte length + UTF-8 (request, notify,
    /// push), then the JSON body. Callbacks run on the network thread.
    /// </summary>
    public class PomeloClient
    {
        public bool bInit;

        private Socket m_socket;
        private ProtocolState m_protocolState = ProtocolState.start;
        private TransportState m_transportState = TransportState.closed;
        private uint m_reqId = 1;
        private Timer m_heartbeat;
        private Action<JsonObject> m_onConnected;
        private readonly Dictionary<uint, Action<JsonObject>> m_callbacks = new Dictionary<uint, Action<JsonObject>>();
        private readonly Dictionary<string, Action<JsonObject>> m_events = new Dictionary<string, Action<JsonObject>>();
        private readonly object m_lock = new object();

        /// <summary>
        /// Opens the TCP connection and starts reading. False when the host cannot be reached.
        /// </summary>
        public bool init(string host, int port)
        {
            try
            {
                TcpClient tcp = new TcpClient();
                tcp.Connect(host, port);
                m_socket = tcp.Client;
            }
            catch (SocketException)
            {
                return false;
            }
            bInit = true;
            m_transportState = TransportState.readHead;
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
            return true;
        }

        /// <summary>
        /// Sends the handshake; onConnected gets the server's handshake reply once it is acknowledged.
        /// </summary>
        public bool connect(JsonObject user, Action<JsonObject> onConnected)
        {
            if (Closed())
                return false;
            m_onConnected = onConnected;
            JsonObject sys = new JsonObject();
            sys["type"] = "dotnet-tcp";
            sys["version"] = "0.3.0";
            JsonObject handshake = new JsonObject();
            handshake["sys"] = sys;
            handshake["user"] = user ?? new JsonObject();
            m_protocolState = ProtocolState.handshaking;
            try
            {
                Send(PackageType.PKG_HANDSHAKE, Encoding.UTF8.GetBytes(handshake.ToString()));
            }
            catch (SocketException)
            {
                disconnect();
                return false;
            }
            return true;
        }

        public bool Closed()
        {
            return m_transportState == TransportState.closed;
        }

        public void disconnect()
        {
            m_protocolState = ProtocolState.closed;
            m_transportState = TransportState.closed;
            if (m_heartbeat != null)
                m_heartbeat.Dispose();
            if (m_socket != null)
            {
                try
                {
                    m_socket.Shutdown(SocketShutdown.Both);
                    m_socket.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        public void request(string route, JsonObject msg, Action<JsonObject> action)
        {
            DoRequest(route, msg, action);
        }

        /// <summary>
        /// Sends a request under the current id and returns that id. The id advances only when
        /// the send succeeds; after a SocketException the caller may call IncreasingReqId.
        /// </summary>
        public uint DoRequest(string route, JsonObject msg, Action<JsonObject> action)
        {
            uint id = m_reqId;
            lock (m_lock)
                m_callbacks[id] = action;
            Send(PackageType.PKG_DATA, EncodeMessage(MessageType.MSG_REQUEST, id, route, msg));
            m_reqId++;
            return id;
        }

        public void IncreasingReqId()
        {
            m_reqId++;
        }

        public void UnRegisterCallback(uint reqId)
        {
            lock (m_lock)
                m_callbacks.Remove(reqId);
        }

        /// <summary>
        /// Binds a push route; a later call for the same route replaces the action.
        /// </summary>
        public void on(string eventName, Action<JsonObject> action)
        {
            lock (m_lock)
                m_events[eventName] = action;
        }

        private void Send(PackageType type, byte[] body)
        {
            if (Closed())
                throw new SocketException((int)SocketError.NotConnected);
            byte[] package = EncodePackage(type, body);
            lock (m_socket)
                m_socket.Send(package);
        }

        private void Heartbeat(object state)
        {
            try
            {
                Send(PackageType.PKG_HEARTBEAT, new byte[0]);
            }
            catch (SocketException)
            {
                disconnect();
            }
        }

        private void ReadLoop()
        {
            PackageType type;
            byte[] body;
            try
            {
                while (ReadPackage(m_socket, out type, out body) && !Closed())
                    Process(type, body);
            }
            catch (Exception)
            {
                // A closed socket or a malformed package ends the connection.
            }
            disconnect();
        }

        private void Process(PackageType type, byte[] body)
        {
            switch (type)
            {
                case PackageType.PKG_HANDSHAKE:
                    JsonObject reply = ParseJson(body, 0);
                    if (Convert.ToInt32(reply["code"]) != 200)
                    {
                        disconnect();
                        return;
                    }
                    Send(PackageType.PKG_HANDSHAKE_ACK, new byte[0]);
                    m_protocolState = ProtocolState.working;
                    object sys, seconds;
                    if (reply.TryGetValue("sys", out sys) && ((JsonObject)sys).TryGetValue("heartbeat", out seconds))
                    {
                        int interval = Convert.ToInt32(seconds) * 1000;
                        if (interval > 0)
                            m_heartbeat = new Timer(Heartbeat, null, interval, interval);
                    }
                    Invoke(m_onConnected, reply);
                    break;
                case PackageType.PKG_DATA:
                    if (m_protocolState != ProtocolState.working)
                        return;
                    MessageType messageType;
                    uint id;
                    string route;
                    JsonObject msg = DecodeMessage(body, out messageType, out id, out route);
                    Action<JsonObject> action = null;
                    lock (m_lock)
                    {
                        if (messageType == MessageType.MSG_RESPONSE && m_callbacks.TryGetValue(id, out action))
                            m_callbacks.Remove(id);
                        else if (messageType == MessageType.MSG_PUSH && route != null)
                            m_events.TryGetValue(route, out action);
                    }
                    Invoke(action, msg);
                    break;
                case PackageType.PKG_KICK:
                    disconnect();
                    break;
            }
        }

        private static void Invoke(Action<JsonObject> action, JsonObject data)
        {
            if (action == null)
                return;
            try
            {
                action(data);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        internal static byte[] EncodePackage(PackageType type, byte[] body)
        {
            byte[] package = new byte[4 + body.Length];
            package[0] = (byte)type;
            package[1] = (byte)(body.Length >> 16);
            package[2] = (byte)(body.Length >> 8);
            package[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, package, 4, body.Length);
            return package;
        }

        /// <summary>
        /// Reads one whole package; false when the other side closed the connection.
        /// </summary>
        internal static bool ReadPackage(Socket socket, out PackageType type, out byte[] body)
        {
            byte[] head = new byte[4];
            body = null;
            type = 0;
            if (!ReadFull(socket, head))
                return false;
            type = (PackageType)head[0];
            body = new byte[head[1] << 16 | head[2] << 8 | head[3]];
            return ReadFull(socket, body);
        }

        private static bool ReadFull(Socket socket, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                n = socket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
                if (n == 0)
                    return false;
            }
            return true;
        }

        internal static byte[] EncodeMessage(MessageType type, uint id, string route, JsonObject msg)
        {
            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)((int)type << 1));
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
            {
                do
                {
                    stream.WriteByte((byte)(id > 0x7f ? (id & 0x7f) | 0x80 : id));
                    id >>= 7;
                }
                while (id != 0);
            }
            if (type != MessageType.MSG_RESPONSE)
            {
                byte[] routeBytes = Encoding.UTF8.GetBytes(route);
                stream.WriteByte((byte)routeBytes.Length);
                stream.Write(routeBytes, 0, routeBytes.Length);
            }
            byte[] json = Encoding.UTF8.GetBytes((msg ?? new JsonObject()).ToString());
            stream.Write(json, 0, json.Length);
            return stream.ToArray();
        }

        /// <summary>
        /// Reads a message; routes sent as dictionary codes are not supported (route stays null).
        /// </summary>
        internal static JsonObject DecodeMessage(byte[] data, out MessageType type, out uint id, out string route)
        {
            int offset = 1;
            type = (MessageType)((data[0] >> 1) & 0x7);
            id = 0;
            route = null;
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
            {
                for (int shift = 0; ; shift += 7)
                {
                    byte b = data[offset++];
                    id |= (uint)(b & 0x7f) << shift;
                    if (b < 0x80)
                        break;
                }
            }
            if (type != MessageType.MSG_RESPONSE)
            {
                if ((data[0] & 1) != 0)
                    offset += 2;
                else
                {
                    route = Encoding.UTF8.GetString(data, offset + 1, data[offset]);
                    offset += 1 + data[offset];
                }
            }
            return ParseJson(data, offset);
        }

        private static JsonObject ParseJson(byte[] data, int offset)
        {
            if (offset >= data.Length)
                return new JsonObject();
            return SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(data, offset, data.Length - offset)) as JsonObject;
        }
    }
}
