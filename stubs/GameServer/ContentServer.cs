// Stand-in for the game's servers: the HTTP content server (bundle and configure files, announce page, analytics POSTs).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// GET /&lt;any&gt;/Android/&lt;file&gt; or /&lt;file&gt; serves the file from the content folder,
    /// its bundles folder or the Resources folder. BundleVersion.txt and BundleInfo.bytes (the
    /// game's BundleInfo as protobuf) are computed from the bundles at start.
    /// </summary>
    public class ContentServer
    {
        private readonly Server m_game;
        private HttpListener m_listener;
        private byte[] m_bundleInfo;
        private int m_bundleVersion;

        public int Port;

        public ContentServer(Server game)
        {
            m_game = game;
        }

        public void Start(int port)
        {
            BuildBundleInfo(Path.Combine(m_game.ContentDir, "bundles"));
            if (port == 0)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            m_listener = new HttpListener();
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            Port = port;
            Thread accept = new Thread(Accept);
            accept.IsBackground = true;
            accept.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }

        private void Accept()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        Serve(context);
                    }
                    catch (Exception)
                    {
                        // the client hung up or the server stopped: the request is dropped
                    }
                });
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            int platform = path.IndexOf("/Android/", StringComparison.Ordinal);
            string file = platform >= 0 ? path.Substring(platform + "/Android/".Length) : path.TrimStart('/');
            byte[] body = null;
            if (context.Request.HttpMethod == "POST" && file == "action")
                body = Encoding.UTF8.GetBytes("ok");
            else if (context.Request.HttpMethod == "GET")
            {
                if (file == "announce")
                {
                    context.Response.ContentType = "text/html; charset=utf-8";
                    body = Encoding.UTF8.GetBytes(string.Format("<html><body><h1>Announcements</h1><p>Server {0}, {1} players.</p></body></html>",
                        m_game.Version, m_game.Players.Count));
                }
                else if (file == "BundleVersion.txt")
                    body = Encoding.UTF8.GetBytes(m_bundleVersion.ToString());
                else if (file == "BundleInfo.bytes")
                    body = m_bundleInfo;
                else
                    body = ReadFile(file);
            }
            context.Response.StatusCode = body == null ? 404 : 200;
            body = body ?? Encoding.UTF8.GetBytes("not found");
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private byte[] ReadFile(string file)
        {
            foreach (string dir in new[] { m_game.ContentDir, Path.Combine(m_game.ContentDir, "bundles"), m_game.ResourcesDir })
            {
                string root = Path.GetFullPath(dir) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(Path.Combine(root, file));
                if (full.StartsWith(root, StringComparison.Ordinal) && File.Exists(full))
                    return File.ReadAllBytes(full);
            }
            return null;
        }

        /// <summary>
        /// Each bundle's path is its name under the bundles folder without extension, as the client
        /// looks it up; the version changes whenever a bundle does.
        /// </summary>
        private void BuildBundleInfo(string dir)
        {
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories) : new string[0];
            Array.Sort(files, StringComparer.Ordinal);
            BundleInfo info = new BundleInfo();
            MemoryStream sums = new MemoryStream();
            foreach (string file in files)
            {
                string name = Path.GetRelativePath(dir, file).Replace('\\', '/');
                BundleMeta meta = new BundleMeta { path = name.Substring(0, name.Length - Path.GetExtension(name).Length), md5 = BundleMeta.GetMD5HashFromFile(file) };
                info.metaList.Add(meta);
                sums.Write(meta.md5, 0, meta.md5.Length);
            }
            info.version = m_bundleVersion = 1 + (BitConverter.ToInt32(MD5.HashData(sums.ToArray()), 0) & 0xffffff);
            MemoryStream bytes = new MemoryStream();
            ProtoBuf.Serializer.Serialize(bytes, info);
            m_bundleInfo = bytes.ToArray();
        }
    }
}
