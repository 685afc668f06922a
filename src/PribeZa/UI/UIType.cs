namespace PribeZa.UI {
    /// <summary>
    /// Layer a page is parented under: TTUIRoot's normalRoot, fixedRoot or popupRoot.
    /// </summary>
    public enum UIType {
        Normal,
        Fixed,
        PopUp,
    }
}
