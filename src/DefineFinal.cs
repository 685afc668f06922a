/// <summary>
/// Shared game-wide definitions with no logic: ad slot and ad network ids, small interfaces for UI
/// interaction, button, item and clothing categories, server event ids, and the delegate signatures
/// that callbacks across the game are typed with. Most enums give explicit numbers, so reordering
/// their members keeps the values.
/// </summary>
public enum AdsSeat
{
	/// <summary>
	/// unKnow at -1 keeps a not-set value outside the 1 to 5 range of real slots.
	/// </summary>
	unKnow = -1,

	huiYi = 1,
	study = 2,
    work = 3,
    task = 4,
	sign = 5,
}




/// <summary>
/// Ids start at 1, so the default value 0 matches no network.
/// </summary>
public enum AdsID
{
	unity = 1,			//unityads
	vungle = 2,			//vungleads
	oneWay = 3,			//onewayads
    lmJoy = 4,			//lmjoyads
	mobvista = 5,       //mobv
	faceBook = 6,       //FBads
    google = 7,        //google
}

public interface RayInterface
{
	void RayClick();
}

public interface BtnUseInterface
{
	void PlayScale();	//某些按钮需要被点击时缩放效果
}
public interface InterFReturn
{
	void Return();
}

public interface SettingInterface
{
	UnityEngine.Sprite GetSprite();
	void SetSprite(UnityEngine.Sprite theSprite);
	
	
	
	void SelectTxt();
	void DisSelectTxt();
}

public interface GetHWInterface
{
	float GetDownPos();
}


public interface StartTieInterface
{
	void StartTie();		//开始点击时
	void CatchPoint();		//开启截取坐标点
	void PosBack();			//坐标点回正
	bool LoadOther();
}


/// <summary>
/// No explicit values here, so members number from 0 in declaration order: begin is 0 and wordboard
/// is 26, and inserting or moving a member changes every later value.
/// </summary>
public enum eButtons
{
	begin,		//开始按钮
	botton,		//底部标签按钮
	botton01,	//底部标签按钮
	botton02,	//底部标签按钮
	background,	//背景按钮
	bottonno,	//一般按钮
	buy,		//购买道具按钮
	close,		//关闭按钮
	coinscollect,	//金币领取按钮
	display,		//登入页按钮
	equipdown,	//道具卸下按钮
	equipon,	//道具装备按钮
	tlock,		//门锁按钮
	lockopen,	//打开门锁按钮
	lovedown,	//好感度下降
	loveup,		//好感度上升
	moviechoice,		//电影选择按钮
	phone,			//手机能界面的按钮
	pickup,			//领取按钮
	post,			//发布按钮
	speedup,		//加速按钮
	studycollect,	//学习面板领取按钮
	success,
	touch,
	turnon,
	weixin,
	wordboard,
}




/// <summary>
/// Declared with no access modifier, so it is visible only inside this assembly.
/// </summary>
enum eItemAttr
{
	wh = 1,
	ys = 2,
	tn = 3,
	rz = 4,
	gq = 5,
}

public enum eBagItem
{
	gift = 1, //礼品
	hair = 2, //头发
	pants = 3, //裤身
	shoe = 4,  //鞋子
	jewelry =5,  //首饰
	car = 6,  //汽车
}

/// <summary>
/// A struct, so assigning it copies every field, and changing a copy leaves the original unchanged;
/// byType and byCanGet hold only 0 to 255.
/// </summary>
public struct ClothDetail
{
	public int iId;
	public string strName;
	public byte byType;
	public int iHow;
	public string strResource;
	public byte byCanGet;
}

/// <summary>
/// unknow at -1 stays outside the 1 to 4 range of real grades.
/// </summary>
public enum ClothesType
{
	unknow = -1,
	putong = 1,
	shishi = 2,
	chuanshuo = 3,
	xianding = 4,
}

/// <summary>
/// Delegate names spell the return type and then the parameter, so DELE_VOID_INT returns nothing
/// and takes an int, and DELE_INT_BYTES returns an int from a byte array.
/// </summary>
public delegate bool DELE_BOOL();
public delegate void DELE_Download_VOID_ErrorStruct(ErrorStruct mErrorStruct);
public delegate void DELE_Download_VOID_STRING(string str);
public delegate float DELE_FLOAT();
public delegate int DELE_INT();
public delegate int DELE_INT_BYTES(byte[] ba);
public delegate void DELE_VOID();
public delegate void DELE_VOID_BOOL(bool value);
public delegate void DELE_VOID_INT(int number);
public delegate void DELE_VOID_JsonData(LitJson.JsonData str);
public delegate void DELE_VOID_LONG(long id);
public delegate void DELE_VOID_STRING(string str);

public enum DateType
{
	Year = 0,
	Month = 1,
	Day = 2,
	Hour = 3,
	Min = 4,
	Sec = 5,
}

public enum DialogType
{
	Normal = 0,
	Select = 1,
	Selecting = 2,
	Power = 3,
	Wait = 4,
	PowerNumbered = 5,
}

public enum DownLoadTypeEm
{
	Video = 0,
	Voice = 1,
	Picture = 2,
}

/// <summary>
/// Stored as ushort; the values run 1400 to 1404 but are not declared in numeric order, youshan
/// being 1400 and fugui 1404.
/// </summary>
public enum EmFuId : ushort
{
	pingan = 1401,
	changshou = 1403,
	jingye = 1402,
	youshan = 1400,
	fugui = 1404,
}

public enum ErrorCode
{
	NoFile = 0,
	DownError = 1,
}

/// <summary>
/// Ids come in blocks by hundreds, such as 100 to 102 for login and return and 200 to 201 for
/// movement; SubscribeFinish (601) is the event the subscription page listens for.
/// </summary>
public enum EventID
{
	LoginOpenForgetView = 100,
	Login = 101,
	ReturnMain = 102,
	StartMove = 200,
	StopMove = 201,
	Loading = 300,
	AdShow = 400,
	AdTimeCD = 401,
	RoleInfoChange = 500,
	YueKaBuyFinish = 600,
	SubscribeFinish = 601,
	OpenActivity = 700,
	CallBackSinalStrength = 800,
	BackgroundMusicOpen = 801,
	BackgroundMusicClose = 802,
	DownloadSuccess = 803,
	DownloadFaile = 804,
	PhoneNewEvent = 900,
	PhoneNewEventClose = 901,
}

public enum Gender
{
	UNKNOW = 0,
	MALE = 1,
	FEMALE = 2,
}

public enum GuideTypeEnum
{
	streetOpen = 0,
	phoneOpen = 1,
}

/// <summary>
/// UnKnow is 0, so a default value means no level has been chosen.
/// </summary>
public enum LoadAdsIndex
{
	UnKnow = 0,
	Hight = 1,
	Middle = 2,
	Low = 3,
}

public enum LoginMode
{
	none = 0,
	visitor = 1,
	account = 2,
}

public struct MessStu
{
	public string content;
	public short good;
}

public delegate void OnAdsFinish();
public delegate void OnResourceLoadedNoParams(UnityEngine.Object o);
/// <summary>
/// The params array means callers may pass any number of extra arguments after the loaded object,
/// including none.
/// </summary>
public delegate void OnResourceLoadedParamsobject(UnityEngine.Object o, params object[] args);
public delegate void OptionalSingleParams(object iVo);
public delegate void OptionalThreeParams(object iIndex, object iVo, object idata);
public delegate void OptionalTwoParams(object iIndex, object iVo);
public delegate void OptionalVariableParams(params object[] args);
public delegate void RequestHttpCallBack(string text);

public enum RuleTypeEm
{
	MoraGame = 0,
	CultureCenter = 1,
	StreetMain = 2,
	ClothCustomize = 3,
	ClothShop = 4,
	Periphery = 5,
}

public enum StreetPlaceEnm
{
	unKnow = -1,
	jiuba = 1,
	tushuguan = 2,
	huadian = 3,
	gongyuan = 4,
	kafeidian = 5,
	ktv = 6,
	gouwujie = 7,
	xiezilou = 8,
}

public delegate void SystemMsgHandler();
public delegate void VoiceOptionalSingleParams(UnityEngine.AudioClip iVo);
