/// <summary>
/// Odd codes are requests and the following even codes their replies.
/// </summary>
public enum Network_Friend
{
	CTS_Friend = 1,	// cts
	STC_Friend = 2,	// stc
	CTS_FriendGood = 3,	// cts
	STC_FriendGood = 4,	// stc
	CTS_FrRightNow = 5,	// cts
	STC_FrRightNow = 6,	// stc
}
