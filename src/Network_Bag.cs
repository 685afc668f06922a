/// <summary>
/// Codes pair up in odd and even steps; 100 is a server notice with no request.
/// </summary>
internal enum Network_Bag
{
	CTS_Use = 1,	// cts
	STC_Use = 2,	// stc
	CTS_Sell = 3,	// cts
	STC_Sell = 4,	// stc
	CTS_PutOn = 5,	// cts
	STC_PutOn = 6,	// stc
	CTS_GetOff = 7,	// cts
	STC_GetOff = 8,	// stc
	STC_NotifyFudai = 100,	// stc
}
