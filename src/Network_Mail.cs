namespace Network
{
}

/// <summary>
/// Odd codes go client to server, even codes server to client; 7 is a server push.
/// </summary>
internal enum Network_Mail
{
	CTS_GetMail = 1,	// cts
	STC_GetMail = 2,	// stc
	CTS_MailRead = 3,	// cts
	STC_MailRead = 4,	// stc
	CTS_GetMailItem = 5,	// cts
	STC_GetMailItem = 6,	// stc
	STC_NewMail = 7,	// stc
}
