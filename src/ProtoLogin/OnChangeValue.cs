namespace ProtoLogin
{
    /// <summary>
    /// Raised by RoleData when the player's gold or gems change.
    /// </summary>
    public delegate void OnChangeValue();
}
