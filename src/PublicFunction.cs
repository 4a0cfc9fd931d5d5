/// <summary>
/// Helpers shared by the plot scripts.
/// </summary>
public static class PublicFunction
{
    /// <summary>
    /// The numbers of the strings, as "3" and "7" from the table text "3_7".
    /// </summary>
    public static int[] TranslateStringS(string[] s)
    {
        int[] n = new int[s.Length];
        for (int i = 0; i < s.Length; i++) {
            n[i] = int.Parse(s[i]);
        }
        return n;
    }
}
