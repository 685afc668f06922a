/// <summary>
/// Request 1 is answered by reply 2.
/// </summary>
internal enum Network_Signin
{
	CTS_SignIn = 1,	// cts
	STC_SignIn = 2,	// stc
}
