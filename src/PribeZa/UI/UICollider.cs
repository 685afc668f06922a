namespace PribeZa.UI {
    /// <summary>
    /// Whether a page sits on a click-blocking background.
    /// </summary>
    public enum UICollider {
        None,
        Normal,
    }
}
