// Stand-in for the game's servers: one Pomelo server (gate, connector or auth) listening on a loopback port.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public class PomeloServer
    {
        private readonly Server m_game;
        private readonly string[] m_prefixes;
        private readonly List<Session> m_sessions = new List<Session>();
        private TcpListener m_listener;

        public int Port;

        /// <summary>
        /// The server answers the routes that start with one of the prefixes.
        /// </summary>
        public PomeloServer(Server game, params string[] prefixes)
        {
            m_game = game;
            m_prefixes = prefixes;
        }

        public bool Serves(string route)
        {
            return Array.Exists(m_prefixes, prefix => route.StartsWith(prefix, StringComparison.Ordinal));
        }

        public void Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            Thread accept = new Thread(Accept);
            accept.IsBackground = true;
            accept.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
            lock (m_sessions)
            {
                foreach (Session session in m_sessions.ToArray())
                    session.Close();
            }
        }

        internal void Remove(Session session)
        {
            lock (m_sessions)
                m_sessions.Remove(session);
        }

        private void Accept()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = m_listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(m_game, this, socket);
                lock (m_sessions)
                    m_sessions.Add(session);
                Thread reader = new Thread(session.Run);
                reader.IsBackground = true;
                reader.Start();
            }
        }
    }
}
