// Stand-in for the Unity engine (UnityEngine.WWW): real HTTP GET and POST through HttpClient, file:// reads;
// plus the blank Texture/AudioClip assets it hands back.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : YieldInstruction
    {
        private static readonly HttpClient s_http = new HttpClient();
        private readonly Task m_task;
        private byte[] m_bytes = new byte[0];
        private string m_error;

        public string url { get; private set; }

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = url;
            m_task = Task.Run(() => Fetch(postData, headers));
        }

        private async Task Fetch(byte[] postData, Hashtable headers)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    m_bytes = File.ReadAllBytes(url.Substring(7));
                    return;
                }
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (DictionaryEntry h in headers)
                        if (!req.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value) && req.Content != null)
                            req.Content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
                using (HttpResponseMessage resp = await s_http.SendAsync(req))
                {
                    m_bytes = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.GetBaseException().Message;
            }
        }

        public bool isDone
        {
            get { return m_task.IsCompleted; }
        }

        internal override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return isDone ? m_error : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? m_bytes : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            // Each call returns a new blank texture named after the URL, and the downloaded bytes
            // are never decoded, unlike Unity, which builds the image from them; audioClip below
            // does the same.
            get { return new Texture2D { name = url }; }
        }

        public Texture2D textureNonReadable
        {
            get { return texture; }
        }

        public AudioClip audioClip
        {
            get { return new AudioClip { name = url }; }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s).Replace("%20", "+");
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }
}
