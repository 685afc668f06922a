/*
 * Wraps the TalkingData analytics SDK. Start launches a coroutine that finds a channel mark and
 * starts the SDK with it. The public methods build small event dictionaries or forward purchase,
 * item and mission calls. The mark is read from assets/qudao.json inside the Android package on
 * first launch, then cached in PlayerPrefs under "VERSION". Payment tracking runs in two steps,
 * SaveOrder then RequestCharge, and OnDestroy ends the SDK session.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;


public class TalkingDataCtr : MonoBehaviour {

  TDGAAccount account;
  string quString;
  string m_Product_Id;
  double m_Product_Price;
  double m_Product_Count;

  public static TalkingDataCtr _instance;
  // Use this for initialization
  void Start () {
    StartCoroutine (Init());
    // Instance stays null until this Start has run, so earlier calls through
    // TalkingDataCtr.Instance get null.
    _instance = this;
  }
  
  // Update is called once per frame
  void Update () {
  
  }

  /// <summary>
  /// 调用初始化函数前，先根据json数据设置渠道
  /// </summary>
  IEnumerator Init()
  {
    // Only the first launch reads the JSON; later launches reuse the stored mark, so editing
    // qudao.json does not change an install that already saved one.
    if(!PlayerPrefs.HasKey("VERSION"))
    {
        WWW qudao = new WWW("jar:file://" + Application.dataPath + "!/assets/qudao.json"); 
      
      // Yielding the WWW waits for the file read to finish before parsing.
      yield return qudao;

      JsonData qdJson = JsonMapper.ToObject (qudao.text);

      // The string form of the top-level "mark" field becomes the channel used for OnStart and as
      // payment type in RequestCharge.
      quString = qdJson ["mark"].ToString ();
      PlayerPrefs.SetString("VERSION", quString);
    }
    else
    {
      quString = PlayerPrefs.GetString("VERSION");
    }
    
    // On later launches nothing yields before this line, so OnStart runs inside Start; on the
    // first launch it waits for the file read.
    TalkingDataGA.OnStart ("YOUR_TALKINGDATA_APP_ID",quString);
    yield return 0;
  }

  /// <summary>
  /// 数据统计账户设置
  /// </summary>
  public void SetCount(){
    // The role Uid becomes the account id and Name the account name.
    account = TDGAAccount.SetAccount (GameMain.m_RoleData.Uid.ToString ());
    account.SetAccountName (GameMain.m_RoleData.Name);
    // The level is the girl's Day, offset by 100 for girl order 1, so Day 12 reports 12 for order
    // 0 and 112 for order 1. Other orders set no level.
    if (Commons.Instance.byGirlOrder == 0) {
      account.SetLevel (GameMain.m_GirlInfo [Commons.Instance.byGirlOrder].Day);
    } else if(Commons.Instance.byGirlOrder == 1) {
      account.SetLevel (GameMain.m_GirlInfo [Commons.Instance.byGirlOrder].Day + 100);
    }
    SetVip ();
  }

  /// <summary>
  /// 统计女孩天数
  /// </summary>
  public void GirlDay(){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("Day",GameMain.m_GirlInfo [Commons.Instance.byGirlOrder].Day);
    // The girl order is appended to the event name, such as "GirlDay0", so each girl has a
    // separate event.
    TalkingDataGA.OnEvent("GirlDay"+Commons.Instance.byGirlOrder,dir);
  }

  /// <summary>
  /// 统计角色Vip等级
  /// </summary>
  public void SetVip(){
    byte byLevel = 0;
    // Walks the ListLvM thresholds from the last index down and takes the first one Money meets.
    // With [0,100,500] and Money 300 this gives level 1; if none is met, the level stays 0.
    for (int i = Commons.ListLvM.Count-1; i >= 0; i--) {
      if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM [i]) {
        byLevel = (byte)i;
        break;
      }
    }
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    // The level is part of the key, such as "Lvl1", with value 1 under the 会员 event.
    dir.Add ("Lvl"+byLevel,1);
    TalkingDataGA.OnEvent ("会员", dir);
  }

  /// <summary>
  /// 约会解锁数量
  /// </summary>
  /// <param name="id">Identifier.</param>
  public void SetYHUnLock(int id){
    // The id is sent as Count, and the event name carries the girl order, as in the next three
    // methods.
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("Count",id);
    TalkingDataGA.OnEvent ("约会"+Commons.Instance.byGirlOrder,dir);
  }
  /// <summary>
  /// 珍藏解锁数量
  /// </summary>
  /// <param name="id">Identifier.</param>
  public void SetZCUnlock(int id){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("Count",id);
    TalkingDataGA.OnEvent ("珍藏"+Commons.Instance.byGirlOrder,dir);
  }

  /// <summary>
  /// 写真解锁数量
  /// </summary>
  /// <param name="id">Identifier.</param>
  public void SetXZUnlock(int id){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("Count",id);
    TalkingDataGA.OnEvent ("写真"+Commons.Instance.byGirlOrder,dir);
  }

  /// <summary>
  /// 自拍解锁数量
  /// </summary>
  /// <param name="id">Identifier.</param>
  public void SetZPUnlock(int id){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("Count",id);
    TalkingDataGA.OnEvent ("自拍"+Commons.Instance.byGirlOrder,dir);
  }

  /// <summary>
  /// 学习四种数值统计
  /// </summary>
  /// <param name="wh">分数,    0</param>
  /// <param name="ys">分数,    1</param>
  /// <param name="tn">分数,    2</param>
  /// <param name="rz">分数,    3</param>
  public void SetStudy(short wh,short ys,short tn, short rz){
    // The four study values go in as separate parameters of a per-girl 学习 event.
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("文化",wh);
    dir.Add ("艺术",ys);
    dir.Add ("体能",tn);
    dir.Add ("容姿",rz);
    TalkingDataGA.OnEvent ("学习"+Commons.Instance.byGirlOrder,dir);
  }


  /// <summary>
  /// 广告统计
  /// </summary>
  public void GuangGao(){
    // This and the following counters send a fixed event whose single parameter is 1.
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("GuangGao",1);
    TalkingDataGA.OnEvent ("广告", dir);
  }

  /// <summary>
  /// 10连抽统计
  /// </summary>
  public void TenCard(){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("10连抽",1);
    TalkingDataGA.OnEvent ("10连抽", dir);
  }

  /// <summary>
  /// 1次抽卡统计
  /// </summary>
  public void ChouCard(){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("单次抽卡",1);
    TalkingDataGA.OnEvent ("单次抽卡", dir);
  }

  /// <summary>
  /// 文化中心是否点赞
  /// </summary>
  public void GoodWenhua(){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("文化中心点赞",1);
    TalkingDataGA.OnEvent ("文化中心点赞", dir);
  }

  /// <summary>
  /// VIP8级统计
  /// </summary>
  public void Vip8(){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("会员8级",1);
    TalkingDataGA.OnEvent ("会员8级", dir);
  }

  /// <summary>
  /// 街区事件点击统计
  /// </summary>
  public void StreetEvent(){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("街区事件",1);
    TalkingDataGA.OnEvent ("街区事件", dir);
  }

  /// <summary>
  /// 订阅按钮功能
  /// </summary>
  public void DingYue(){
    Dictionary<string,object> dir = new Dictionary<string,object> ();
    dir.Add ("订阅",1);
    TalkingDataGA.OnEvent ("订阅", dir);
  }

  /// <summary>
  /// 520活动
  /// </summary>
  public void Wuerling() {
    Dictionary<string, object> dir = new Dictionary<string, object>();
    dir.Add("520", 1);
    TalkingDataGA.OnEvent("520", dir);
  }

  /// <summary>
  /// 充值请求统计
  /// </summary>
  /// <param name="iapId">Iap identifier.</param>
  /// <param name="currencyAmount">Currency amount.</param>
  /// <param name="currencyType">Currency type.</param>
  /// <param name="virtualCurrencyAmount">Virtual currency amount.</param>
  /// <param name="paymentType">Payment type.</param>
  public void OnChargeRequest(string orderId, string iapId, double currencyAmount,
    string currencyType, double virtualCurrencyAmount, string paymentType)
  {
    TDGAVirtualCurrency.OnChargeRequest(orderId, iapId, currencyAmount,
      currencyType, virtualCurrencyAmount, paymentType);
  }

  public void OnChargeSuccess(string orderId)
  {
    // Success is reported 2 s later through WaitCharge, not immediately.
    StartCoroutine (WaitCharge (orderId));
    //回调充值成功;
  }

  IEnumerator WaitCharge(string orderId){
    yield return new WaitForSeconds(2f);
    TDGAVirtualCurrency.OnChargeSuccess (orderId);
  }

  public void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
  {
    TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);
  }

  public void OnUse(string item, int itemNumber)
  {
    TDGAItem.OnUse(item, itemNumber);
  }

  /// <summary>
  /// Reports a purchase and then a use of the same item and count.
  /// </summary>
  public void PurchaseUse(string item, int itemNumber, double priceInVirtualCurrency){
    OnPurchase (item, itemNumber, priceInVirtualCurrency);
    OnUse (item, itemNumber);
  }

  /// <summary>
  /// 关闭游戏，提交统计
  /// </summary>
  void OnDestroy()
  {
    TalkingDataGA.OnEnd();
  }

  void Awake()
  {
  }
  void OnEnable()
  {
  }
  void OnDisable()
  {
  }

  /// <summary>
  /// /判断充值成功后先存储订单信息，可以捕获游戏崩溃事件
  /// </summary>
  /// <param name="Product_Id">Product identifier.</param>
  /// <param name="Product_Price">Product price.</param>
  /// <param name="Product_Count">Product count.</param>
  public void SaveOrder (string Product_Id = "1",string Product_Price = "1",string Product_Count="1"  ){
    // The id is stored before the conversions, so a non-numeric price or count throws
    // FormatException with only m_Product_Id updated.
    m_Product_Id = Product_Id;
    m_Product_Price = System.Convert.ToDouble(Product_Price);
    m_Product_Count = System.Convert.ToDouble(Product_Count);
  }

  /// <summary>
  /// 后台回调充值后，再成功开启定时器
  /// </summary>
  /// <param name="orderId">Order identifier.</param>
  public void RequestCharge(string orderId){
      
    // Calls go through the static Instance, with currency fixed to CNY, the stored count as
    // virtual-currency amount and the channel mark as payment type. Without a prior SaveOrder, the
    // id is null and both amounts are 0.
    Instance.OnChargeRequest (orderId,m_Product_Id,System.Convert.ToDouble(m_Product_Price),"CNY",System.Convert.ToDouble(m_Product_Count),quString);
    // ChargeSucesss waits 1 s and OnChargeSuccess adds 2 s, so success is reported about 3 s after
    // the request with no payment result checked here.
    StartCoroutine(ChargeSucesss(orderId));
  }

  /// <summary>
  /// 充值回调后，有些渠道包，点击什么按钮都是回调充值成功，因此先开启定时器，调用充值回掉成功函数
  /// </summary>
  /// <returns>The sucesss.</returns>
  /// <param name="orderId">Order identifier.</param>
  IEnumerator ChargeSucesss(string orderId){
    yield return new WaitForSeconds (1f);
    Instance.OnChargeSuccess (orderId);
  }

  /// <summary>
  /// 在数据面板记录每一天剧情的统计
  /// </summary>
  /// <param name="day">Day.</param>
  public void DayBegin(byte girlId,string day){
	  // The mission id is the girl id and day joined by a space, so girl 1 and day "3" give "1 3".
	  // DayCompleted builds the same id, so begin and completion match.
	  string tempDay = "" + girlId + " " + day;
    TDGAMission.OnBegin(tempDay);
  }
  public void DayCompleted(byte girlId,string day){
    string tempDay = girlId + " " + day;
    TDGAMission.OnCompleted(tempDay);
  }

  public static TalkingDataCtr Instance {
    get{
      return _instance;
    }
  }
}
