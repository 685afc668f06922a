/// <summary>
/// Odd codes are requests and the next even code their reply.
/// </summary>
public enum Network_Task
{
	CTS_StartTask = 1,	// cts
	STC_StartTask = 2,	// stc
	CTS_FilishTask = 3,	// cts
	STC_FilishTask = 4,	// stc
	CTS_GetTask = 5,	// cts
	STC_GetTask = 6,	// stc
}
