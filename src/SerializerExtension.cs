using System.IO;
using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// Protobuf and JSON conversion for tables, saved state and server replies. JSON goes through the
/// [JSonMember] members, so a reply missing a member not marked SuppressThrowWhenMissing throws.
/// </summary>
public static class SerializerExtension
{
	public static T FromProtoBuff<T>(this byte[] data)
	{
		return Serializer.Deserialize<T>(new MemoryStream(data));
	}

	public static T FromJSonString<T>(this string json)
	{
		return (T)JSonSerializer.Read(json, typeof(T));
	}

	public static string ToJSonString<T>(this T obj)
	{
		return JSonSerializer.Write(obj);
	}
}
