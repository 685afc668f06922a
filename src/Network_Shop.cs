/// <summary>
/// Both store purchase requests share reply 7, STC_BuyState.
/// </summary>
internal enum Network_Shop
{
	CTS_ShopBuy = 1,	// cts
	STC_ShopBuy = 2,	// stc
	CTS_VipGift = 3,	// cts
	STC_VipGift = 4,	// stc
	CTS_BuyAndriodItem = 5,	// cts
	CTS_BugIosItem = 6,	// cts
	STC_BuyState = 7,	// stc
	CTS_BuyGirl = 8,	// cts
	STC_BuyGirl = 9,	// stc
}
