/*
 * Describes downloadable bundles so that they can be saved by Unity, CodeTitans JSON and protobuf.
 * BundleMeta pairs a resource path with an MD5 digest. BundleInfo holds the list of these and
 * builds a lookup by path the first time it is queried. It uses that lookup to say whether a path
 * is known and whether a given digest differs from the stored one.
 */
using System.Collections.Generic;
using CodeTitans.JSon;
using ProtoBuf;

/// <summary>
/// bundle元信息
/// </summary>
[System.Serializable]
[CodeTitans.JSon.JSonSerializable]
[ProtoContract]
public class BundleMeta {
	[CodeTitans.JSon.JSonMember]
	[ProtoMember(1)]
	public string path = null;

	[CodeTitans.JSon.JSonMember]
	[ProtoMember(2)]
	public byte[] md5 = null;


	/// <summary>
	/// 比较md5是否相同
	/// </summary>
	public static bool MD5Equals(byte[] left, byte[] right)
	{
		// Two null digests count as equal; one null and one set count as different.
		if(left == null || right == null) {
			return (left == null && right == null);
		}
		if(left.Length != right.Length) {
			return false;
		}
		for(int i = 0, count = left.Length; i < count; ++i) {
			if(left[i] != right[i]) {
				return false;
			}			
		}
		return true;
    }

	#region md5计算相关

	/// <summary>
	/// 获取文件的md5
	/// </summary>
	public static byte[] GetMD5HashFromFile(string fileName)
	{
		// FileMode.Open throws if the file does not exist; the whole file is read to compute the
		// hash.
		using (System.IO.FileStream file=new System.IO.FileStream(fileName,System.IO.FileMode.Open))
		using (System.Security.Cryptography.MD5 md5=new System.Security.Cryptography.MD5CryptoServiceProvider())
		{
			return md5.ComputeHash(file);
		}
	}

	#endregion

}


/// <summary>
/// 客户端bundle信息
/// </summary>
[System.Serializable]
[CodeTitans.JSon.JSonSerializable]
[ProtoContract]
public class BundleInfo {
	/// <summary>
	/// Not serialized; it is built from metaList on the first query.
	/// </summary>
	private Dictionary<string, BundleMeta> m_metaDict;

	[CodeTitans.JSon.JSonMember]
	[ProtoMember(1)]
	public int version = 1;

	/// <summary>
	/// Only protobuf writes this list directly; JSON goes through metaList_js.
	/// </summary>
	[ProtoMember(2)]
	public List<BundleMeta> metaList = new List<BundleMeta>();

	[CodeTitans.JSon.JSonMember]
	public BundleMeta[] metaList_js
	{
		get{
			return metaList.ToArray();
		}
		set{
			// Replaces the whole list with the deserialized array.
			metaList.Clear();
			metaList.AddRange(value);
		}
	}

	/// <summary>
	/// 初始化元信息字典
	/// </summary>
	private void InitMetaDict()
	{
		// Built once, so metaList changes after the first query, including through metaList_js,
		// are not seen.
		m_metaDict = new Dictionary<string, BundleMeta>();
        foreach(BundleMeta meta in this.metaList)
        {
            // If paths repeat, the first entry wins.
            if(!m_metaDict.ContainsKey(meta.path))
                m_metaDict.Add(meta.path, meta);
        }
	}

	/// <summary>
	/// 检测需下载的bundle
	/// </summary>
	/// <returns><c>true</c>, need download, <c>false</c> otherwise.</returns>
	/// <param name="resourcePath">Resource path.</param>
	/// <param name="md5">Md5.</param>
	public bool ShouldDownloadBundle(string resourcePath, byte[] md5)
	{
		if(this.m_metaDict == null)
			this.InitMetaDict();

		BundleMeta meta;
		if(!this.m_metaDict.TryGetValue(resourcePath, out meta)) {
			// A path not in the list never needs downloading.
			return false;
		}

		// Returns true when the digests differ, following MD5Equals' null rules.
		return !BundleMeta.MD5Equals(md5, meta.md5);
	}

	/// <summary>
	/// 测试指定路径是否在元列表里
	/// </summary>
	public bool Contains(string resourcePath)
	{
		if(this.m_metaDict == null)
			this.InitMetaDict();

		return this.m_metaDict.ContainsKey(resourcePath);
	}
}
