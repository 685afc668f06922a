/// <summary>
/// String helpers used by Util's signing.
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// Moves the first count characters to the end: "abcdef".StringSubEnd(2) is "cdefab". The
    /// length stays the same, so the result can be cut again; count wraps around the length.
    /// </summary>
    public static string StringSubEnd(this string str, int count)
    {
        if (str.Length == 0)
            return str;
        count %= str.Length;
        return str.Substring(count) + str.Substring(0, count);
    }
}
