// Stand-in for the game's servers: the HTTP content server (bundle and configure files, announce page, analytics POSTs).
using System;
using System.Collections.Generic;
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
    /// its bundles folder or the Resources folder. BundleVersion.txt and BundleInfo.bytes (protobuf
    /// BundleInfo {version, metaList [{path, md5}]}) are computed from the bundles at start, and
    /// ConfigureVersion.txt from Configure.bytes.
    /// </summary>
    public class ContentServer
    {
        public const int MAX_POSTS = 50;

        private readonly Server m_game;
        private readonly List<string> m_posts = new List<string>();
        private HttpListener m_listener;
        private byte[] m_bundleInfo;
        private int m_bundleVersion;

        public int Port;

        public ContentServer(Server game)
        {
            m_game = game;
        }

        public string[] Posts
        {
            get
            {
                lock (m_posts)
                    return m_posts.ToArray();
            }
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
            {
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    lock (m_posts)
                    {
                        m_posts.Add(reader.ReadToEnd());
                        if (m_posts.Count > MAX_POSTS)
                            m_posts.RemoveAt(0);
                    }
                }
                body = Encoding.UTF8.GetBytes("ok");
            }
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
                else if (file == "ConfigureVersion.txt")
                    body = ConfigureVersion();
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
        /// The version (field 1) of the LZF-compressed StaticConfigure protobuf in Configure.bytes,
        /// written as the client writes it once it has loaded the file.
        /// </summary>
        private byte[] ConfigureVersion()
        {
            byte[] bytes = ReadFile("Configure.bytes");
            if (bytes == null)
                return null;
            byte[] data = CLZF2.Decompress(bytes);
            int version = 0;
            for (int pos = 0; pos < data.Length; )
            {
                long key = ReadVarint(data, ref pos);
                int wireType = (int)(key & 7);
                if (wireType == 0)
                {
                    long value = ReadVarint(data, ref pos);
                    if (key >> 3 == 1)
                        version = (int)value;
                }
                else if (wireType == 2)
                    pos += (int)ReadVarint(data, ref pos);
                else
                    pos += wireType == 1 ? 8 : 4;
            }
            return Encoding.UTF8.GetBytes(version.ToString());
        }

        private static long ReadVarint(byte[] data, ref int pos)
        {
            long value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = data[pos++];
                value |= (long)(b & 0x7f) << shift;
                if (b < 0x80)
                    return value;
            }
        }

        /// <summary>
        /// Each bundle's path is its name under the bundles folder without extension, as the client
        /// looks it up; the version changes whenever a bundle does.
        /// </summary>
        private void BuildBundleInfo(string dir)
        {
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories) : new string[0];
            Array.Sort(files, StringComparer.Ordinal);
            MemoryStream metaList = new MemoryStream();
            MemoryStream sums = new MemoryStream();
            foreach (string file in files)
            {
                string name = Path.GetRelativePath(dir, file).Replace('\\', '/');
                byte[] md5 = MD5.HashData(File.ReadAllBytes(file));
                MemoryStream meta = new MemoryStream();
                WriteField(meta, 1, Encoding.UTF8.GetBytes(name.Substring(0, name.Length - Path.GetExtension(name).Length)));
                WriteField(meta, 2, md5);
                WriteField(metaList, 2, meta.ToArray());
                sums.Write(md5, 0, md5.Length);
            }
            m_bundleVersion = 1 + (BitConverter.ToInt32(MD5.HashData(sums.ToArray()), 0) & 0xffffff);
            MemoryStream info = new MemoryStream();
            info.WriteByte(1 << 3);
            WriteVarint(info, m_bundleVersion);
            metaList.WriteTo(info);
            m_bundleInfo = info.ToArray();
        }

        private static void WriteField(Stream stream, int field, byte[] bytes)
        {
            stream.WriteByte((byte)(field << 3 | 2));
            WriteVarint(stream, bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static void WriteVarint(Stream stream, int value)
        {
            for (; value > 0x7f; value >>= 7)
                stream.WriteByte((byte)(value & 0x7f | 0x80));
            stream.WriteByte((byte)value);
        }
    }
}
