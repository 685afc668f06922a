/// <summary>
/// Heartbeat is 0; quick login has no reply of its own, and code 8 is a server push.
/// </summary>
public enum Network_Login
{
	CTS_Heartbeat = 0,	// cts
	CTS_Login_Request = 1,	// cts
	STC_Login_Response = 2,	// stc
	CTS_Login_RequestQuick = 3,	// cts
	CTS_GirlInfo = 4,	// cts
	STC_GirlInfo = 5,	// stc
	CTS_PlayerInfo = 6,	// cts
	STC_PlayerInfo = 7,	// stc
	STC_GirlData = 8,	// stc
	CTS_PlayerSetName = 9,	// cts
	STC_PlayerSetName = 10,	// stc
	CTS_BackGirlInfo = 11,	// cts
	STC_BackGirlInfo = 12,	// stc
}
