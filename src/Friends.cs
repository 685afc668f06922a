using UnityEngine;

/// <summary>
/// The contact list on the first chat panel; each row carries a FriendMes.
/// </summary>
public class Friends : MonoBehaviour {
}
