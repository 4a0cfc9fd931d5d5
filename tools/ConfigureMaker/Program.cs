using System;
using System.IO;
using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// Remakes Resources/Configure.bytes (LZF-compressed protobuf of StaticConfigure) and
/// Resources/ConfigureVersion.txt from the readable Resources/ConfigureSource.json.
/// Usage: dotnet run --project tools/ConfigureMaker [source.json] [Configure.bytes]
/// With "battle source.json log.bytes" it writes a battle log instead (plain protobuf of BattleLog).
/// </summary>
public static class ConfigureMaker
{
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "battle")
		{
			BattleLog log = (BattleLog)JSonSerializer.Read(File.ReadAllText(args[1]), typeof(BattleLog), true);
			MemoryStream logStream = new MemoryStream();
			Serializer.Serialize(logStream, log);
			File.WriteAllBytes(args[2], logStream.ToArray());
			Console.WriteLine("Wrote " + args[2] + " (" + logStream.Length + " bytes), " + log.m_roundList.Count + " rounds");
			return;
		}
		string source = args.Length > 0 ? args[0] : Path.Combine("Resources", "ConfigureSource.json");
		string output = args.Length > 1 ? args[1] : Path.Combine("Resources", "Configure.bytes");

		// The text lists only the columns the client reads; FromJSonString would throw on every
		// other [JSonMember], so the reader keeps those at their defaults instead.
		StaticConfigure configure = (StaticConfigure)JSonSerializer.Read(File.ReadAllText(source), typeof(StaticConfigure), true);

		MemoryStream stream = new MemoryStream();
		Serializer.Serialize(stream, configure);
		byte[] bytes = CLZF2.Compress(stream.ToArray());
		File.WriteAllBytes(output, bytes);
		// The login compares this text with the version it last stored, so it holds the bare number.
		File.WriteAllText(Path.Combine(Path.GetDirectoryName(output), "ConfigureVersion.txt"), configure.version.ToString());

		// Reads the result back the way the game does.
		StaticConfigure.CreateByBytes(bytes);
		Console.WriteLine("Wrote " + output + " (" + bytes.Length + " bytes), configure version " + StaticConfigure.ins.version);
	}
}
