/// <summary>
/// Odd codes are requests and the next even code their reply.
/// </summary>
public enum Network_Wei
{
	CTS_WeiLiao = 1,	// cts
	STC_WeiLiao = 2,	// stc
	CTS_RightNow = 3,	// cts
	STC_RightNow = 4,	// stc
}
