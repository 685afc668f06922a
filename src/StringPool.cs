/// <summary>
/// String building shared by the network and time code.
/// </summary>
public static class StringPool
{
    /// <summary>
    /// Joins the parts in order; a null part adds nothing.
    /// </summary>
    public static string StringConcat(params object[] parts)
    {
        return string.Concat(parts);
    }
}
