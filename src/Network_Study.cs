/// <summary>
/// Odd codes are requests and the next even code their reply.
/// </summary>
public enum Network_Study
{
	CTS_StartStudy = 1,	// cts
	STC_StartStudy = 2,	// stc
	CTS_FilishStudy = 3,	// cts
	STC_FilishStudy = 4,	// stc
	CTS_GetStudy = 5,	// cts
	STC_GetStudy = 6,	// stc
}
