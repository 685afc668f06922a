/// <summary>
/// Request 1 is answered by response 2.
/// </summary>
public enum Network_Check
{
	CTS_Check_Request = 1,	// cts
	STC_Check_Response = 2,	// stc
}
