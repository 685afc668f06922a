namespace PribeZa.UI {
    /// <summary>
    /// What showing a page does to the pages already shown; every page here leaves them alone.
    /// </summary>
    public enum UIMode {
        DoNothing,
    }
}
