using System.Text;

/// <summary>
/// Shared objects reused instead of allocated per call.
/// </summary>
public static class ObjectManager
{
    /// <summary>
    /// One builder for path strings; each user clears it first and takes ToString before the next
    /// use. Not for use from two threads at once.
    /// </summary>
    public static StringBuilder strb = new StringBuilder();
}
