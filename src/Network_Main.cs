/// <summary>
/// Codes start at 5; 9 to 13, 20 and 25 are server pushes with no request.
/// </summary>
public enum Network_Main
{
	CTS_ChangeDay = 5,	// cts
	STC_ChangeDay = 6,	// stc
	CTS_ServerTime = 7,	// cts
	STC_ServerTime = 8,	// stc
	STC_UpdateGold = 9,	// stc
	STC_UpdateGem = 10,	// stc
	STC_UpdateFeel = 11,	// stc
	STC_UpdateAttrValue = 12,	// stc
	STC_UpdateBag = 13,	// stc
	CTS_DownLoadPath = 14,	// cts
	STC_DownLoadPath = 15,	// stc
	CTS_SaveNewbie = 16,	// cts
	STC_SaveNewbie = 17,	// stc
	CTS_SetHead = 18,	// cts
	STC_SetHead = 19,	// stc
	STC_GiftCount = 20,	// stc
	CTS_SendBullet = 21,	// cts
	STC_SendBullet = 22,	// stc
	CTS_BulletScreen = 23,	// cts
	STC_BulletScreen = 24,	// stc
	STC_UpdateMoney = 25,	// stc
	CTS_UpdateGift = 26,	// cts
	STC_UpdateGift = 27,	// stc
}
