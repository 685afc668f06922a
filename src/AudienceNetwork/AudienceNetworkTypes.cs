/*
 * Ad placement and size enums, one family of callback delegates per ad kind, and an internal
 * interface for ad settings. Each ad kind has public callbacks that take nothing or an error
 * string, plus internal variants that add a leading int uniqueId. Placement and size members
 * number from 0, so CUSTOM and BANNER_HEIGHT_50 are the default values of their enums.
 */
namespace AudienceNetwork
{
	public enum AdPosition
	{
		CUSTOM = 0,
		TOP = 1,
		BOTTOM = 2,
	}

	public enum AdSize
	{
		BANNER_HEIGHT_50 = 0,
		BANNER_HEIGHT_90 = 1,
		RECTANGLE_HEIGHT_250 = 2,
	}

	public delegate void FBAdViewBridgeCallback();
	public delegate void FBAdViewBridgeErrorCallback(string error);
	internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
	internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);

	public delegate void FBInterstitialAdBridgeCallback();
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
	internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
	internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

	public delegate void FBNativeAdBridgeCallback();
	public delegate void FBNativeAdBridgeErrorCallback(string error);
	internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
	internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
	/// <summary>
	/// The native-ad validation callback is the only one that reports a bool outcome instead of an
	/// error string.
	/// </summary>
	public delegate void FBNativeAdHandlerValidationCallback(bool success);

	public delegate void FBRewardedVideoAdBridgeCallback();
	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
	internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
	internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);

	/// <summary>
	/// Both members take plain strings, a device id to register and a URL prefix, and return
	/// nothing.
	/// </summary>
	internal interface IAdSettingsBridge
	{
		void addTestDevice(string deviceID);
		void setUrlPrefix(string urlPrefix);
	}
}
