/// <summary>
/// Odd codes are requests and the next even code their reply.
/// </summary>
public enum Network_Work
{
	CTS_OpenWork = 1,	// cts
	STC_OpenWork = 2,	// stc
	CTS_StartWork = 3,	// cts
	STC_StartWork = 4,	// stc
	CTS_FilishWork = 5,	// cts
	STC_FilishWork = 6,	// stc
	CTS_PayWork = 7,	// cts
	STC_PayWork = 8,	// stc
}
