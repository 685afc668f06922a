/// <summary>
/// CTS_SelectChat and CTS_MatchChat have no reply code.
/// </summary>
public enum Network_Date
{
	CTS_InviteGirl = 1,	// cts
	STC_InviteGirl = 2,	// stc
	CTS_GoStreet = 3,	// cts
	STC_GoStreet = 4,	// stc
	CTS_SelectChat = 5,	// cts
	CTS_Collect = 6,	// cts
	STC_Collect = 7,	// stc
	CTS_Calendar = 8,	// cts
	STC_Calendar = 9,	// stc
	CTS_MatchChat = 10,	// cts
}
