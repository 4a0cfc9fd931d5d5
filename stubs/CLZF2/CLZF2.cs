// Stand-in for the CLZF2 library: LZF compression (literal runs and back references within 8 KB).
using System;
using System.Collections.Generic;

public static class CLZF2
{
    private const int MaxLiteral = 32;
    private const int MaxOffset = 1 << 13;
    private const int MaxMatch = 7 + 255 + 2;

    /// <summary>
    /// A control byte below 32 starts a run of that many plus one literal bytes; otherwise its top
    /// three bits (7 meaning "add the next byte") plus 2 are a copy length, and its low five bits
    /// with the next byte are the copy's distance back, minus one.
    /// </summary>
    public static byte[] Decompress(byte[] inputBytes)
    {
        List<byte> output = new List<byte>(inputBytes.Length * 2);
        int pos = 0;
        while (pos < inputBytes.Length)
        {
            int ctrl = inputBytes[pos++];
            if (ctrl < MaxLiteral)
            {
                if (pos + ctrl + 1 > inputBytes.Length)
                    throw new FormatException("LZF literal run past the end of the data");
                for (int i = 0; i <= ctrl; i++)
                    output.Add(inputBytes[pos++]);
                continue;
            }
            int length = ctrl >> 5;
            if (length == 7)
                length += Next(inputBytes, ref pos);
            int from = output.Count - ((ctrl & 0x1f) << 8) - Next(inputBytes, ref pos) - 1;
            if (from < 0)
                throw new FormatException("LZF back reference before the start of the data");
            for (int i = 0; i < length + 2; i++)
                output.Add(output[from + i]);
        }
        return output.ToArray();
    }

    public static byte[] Compress(byte[] inputBytes)
    {
        List<byte> output = new List<byte>(inputBytes.Length + inputBytes.Length / MaxLiteral + 1);
        List<byte> literals = new List<byte>(MaxLiteral);
        Dictionary<int, int> lastSeen = new Dictionary<int, int>();
        int pos = 0;
        while (pos < inputBytes.Length)
        {
            if (pos + 2 < inputBytes.Length)
            {
                int key = (inputBytes[pos] << 16) | (inputBytes[pos + 1] << 8) | inputBytes[pos + 2];
                int from;
                bool found = lastSeen.TryGetValue(key, out from) && pos - from <= MaxOffset;
                lastSeen[key] = pos;
                if (found)
                {
                    int length = 3;
                    int limit = Math.Min(MaxMatch, inputBytes.Length - pos);
                    while (length < limit && inputBytes[from + length] == inputBytes[pos + length])
                        length++;
                    Flush(output, literals);
                    int offset = pos - from - 1;
                    int code = length - 2;
                    output.Add((byte)((Math.Min(code, 7) << 5) | (offset >> 8)));
                    if (code >= 7)
                        output.Add((byte)(code - 7));
                    output.Add((byte)offset);
                    pos += length;
                    continue;
                }
            }
            literals.Add(inputBytes[pos++]);
            if (literals.Count == MaxLiteral)
                Flush(output, literals);
        }
        Flush(output, literals);
        return output.ToArray();
    }

    private static int Next(byte[] inputBytes, ref int pos)
    {
        if (pos >= inputBytes.Length)
            throw new FormatException("LZF back reference cut off at the end of the data");
        return inputBytes[pos++];
    }

    private static void Flush(List<byte> output, List<byte> literals)
    {
        if (literals.Count == 0)
            return;
        output.Add((byte)(literals.Count - 1));
        output.AddRange(literals);
        literals.Clear();
    }
}
