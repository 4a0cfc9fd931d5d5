// Stand-in for the SimpleJson library: JsonObject, a JSON object that keeps its keys in insertion order.
using System.Collections;
using System.Collections.Generic;

namespace SimpleJson
{
    public class JsonObject : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
        private readonly List<string> m_keys = new List<string>();

        public object this[string key]
        {
            get { return m_values[key]; }
            set
            {
                if (!m_values.ContainsKey(key))
                    m_keys.Add(key);
                m_values[key] = value;
            }
        }

        public ICollection<string> Keys { get { return m_keys.AsReadOnly(); } }

        public ICollection<object> Values { get { return m_keys.ConvertAll(k => m_values[k]).AsReadOnly(); } }

        public int Count { get { return m_keys.Count; } }

        public bool IsReadOnly { get { return false; } }

        public void Add(string key, object value)
        {
            m_values.Add(key, value);
            m_keys.Add(key);
        }

        public bool ContainsKey(string key) { return m_values.ContainsKey(key); }

        public bool Remove(string key)
        {
            return m_values.Remove(key) && m_keys.Remove(key);
        }

        public bool TryGetValue(string key, out object value) { return m_values.TryGetValue(key, out value); }

        public void Add(KeyValuePair<string, object> item) { Add(item.Key, item.Value); }

        public void Clear()
        {
            m_values.Clear();
            m_keys.Clear();
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            return ((ICollection<KeyValuePair<string, object>>)m_values).Contains(item);
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            foreach (var pair in this)
                array[arrayIndex++] = pair;
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            return Contains(item) && Remove(item.Key);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (string key in m_keys)
                yield return new KeyValuePair<string, object>(key, m_values[key]);
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString() { return SimpleJson.SerializeObject(this); }
    }
}
