/// <summary>
/// Helpers shared by the plot scripts.
/// </summary>
public static class PublicFunction
{
    /// <summary>
    /// The numbers of the strings, as "3" and "7" from the table text "3_7".
    /// </summary>
    public static int[] TranslateStringS(string[] strings)
    {
        int[] numbers = new int[strings.Length];
        for (int i = 0; i < strings.Length; i++) {
            numbers[i] = int.Parse(strings[i]);
        }
        return numbers;
    }
}
