/*
 * Runs a two-stage rock-paper-scissors round against the server. The player picks two punches
 * under countdowns, ChoiceOne then ChoiceTwo. NetWorkFirst posts both and receives a game_id plus
 * the opponent's two punches. The player then keeps one own punch under a third countdown, and
 * NetWorkSecond posts it to get the result. game_id, punch_one, punch_two and punch form the round
 * state; the click handlers read it to decide which step a click belongs to.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIMoraGameMainPage : TTUIPage
{
	private GetElement mGetElement;
	/// <summary>
	/// punch_one and punch_two hold the player's picks as the strings scissor, stone or cloth. null
	/// means not chosen yet.
	/// </summary>
	private string punch_one;//出的拳
	private string punch_two;

	/// <summary>
	/// The opponent's two punches from punch/first. NetWorkSecond compares its reply with
	/// punch_other_one to choose which half of the board to hide.
	/// </summary>
	private string punch_other_one;
	private string punch_other_two;

	/// <summary>
	/// The win count is kept as the server string. It is passed as data to the redeem page, which
	/// parses it as an int.
	/// </summary>
	private string winNum;

	/// <summary>
	/// Non-null only between a successful punch/first and the end of the round. It is appended to
	/// the punch/second path.
	/// </summary>
	private string game_id;

	private GetElement sGetElement;

	/// <summary>
	/// Loaded once by GetGameData. Indexed 0 scissor, 1 stone, 2 cloth, the same order ChoiceOne,
	/// ChoiceTwo and SetSprite use.
	/// </summary>
	private Sprite[] sprites;//添加的精灵图片集合

	/// <summary>
	/// The one pick kept for the second request. It stays null until the player or the timeout
	/// chooses.
	/// </summary>
	private string punch;

	private string[] moraGame;

	private GameObject desObj;
	private UnityEngine.UI.Text desText;

	/// <summary>
	/// Countdown value. Each display-clock tick writes it into the text and then decrements it.
	/// </summary>
	private int timeindex;

	private UGUISpriteAnimation mUGUISpriteAnimation1;
	private UGUISpriteAnimation mUGUISpriteAnimation2;

	//初始化窗口
	public UIMoraGameMainPage () : base(UIType.Normal, UIMode.DoNothing, UICollider.None){
		uiPath = "UIMoraGameMain";
	}
	
	public override void Awake(GameObject go){

		mGetElement = gameObject.GetComponent<GetElement> ();
		mGetElement.getButton (0).onClick.AddListener (delegate() {
			Hide();
		});
		
		mGetElement.getButton (1).onClick.AddListener (()=>{
			GameStart();
		});

		mGetElement.getButton (2).onClick.AddListener (()=>{
			// Buttons 2 and 4 do the same thing. The hide callback is attached after ShowPage, so
			// closing the redeem popup reloads wins and points.
			ShowPage<UIMoraGameRedeemPage>(winNum);
			GetPage<UIMoraGameRedeemPage>().mHindCall = delegate(object o) {
				GetGameData();
			};
		});
		
		mGetElement.getButton (3).onClick.AddListener (()=>{
			ShowPage<UIMoraGameRuleNotice>(RuleTypeEm.MoraGame);
		});

		mGetElement.getButton (4).onClick.AddListener (()=>{
			ShowPage<UIMoraGameRedeemPage>(winNum);
			GetPage<UIMoraGameRedeemPage>().mHindCall = delegate(object o) {
				GetGameData();
			};
		});

		mGetElement.getButton (5).onClick.AddListener (()=>{
			ShowPage<UIMoraGameBuyBloodPage>();
			// Closing the buy-blood popup also reloads data, so the life value text updates.
			GetPage<UIMoraGameBuyBloodPage>().mHindCall = delegate(object o) {
				GetGameData();
			};
		});

		//------------------
		sGetElement = mGetElement.getGetElement(1);
		mUGUISpriteAnimation1 = sGetElement.getRectTransform(0).GetComponent<UGUISpriteAnimation> ();
		mUGUISpriteAnimation2 = sGetElement.getRectTransform(1).GetComponent<UGUISpriteAnimation> ();
		mUGUISpriteAnimation1.isSetNativeSize = true;
		mUGUISpriteAnimation2.isSetNativeSize = true;
		desObj = mGetElement.getGameObject (4);
		desText = mGetElement.getText (4);
		//------------------
		sGetElement.getButton (0).onClick.AddListener (()=>{
			//第二次选择
			if(game_id != null && punch == null){
				punch = punch_one;
				ClockTools.Remove ("MoraGameMainStartClock3");
				ClockTools.Remove ("ShowMoraGameMainStartClock3");
				NetWorkSecond();
			
				// Object 3 shows the second pick, so keeping the first hides it. Button 1 mirrors
				// this with object 2.
				sGetElement.getGameObject(3).SetActive(false);
			}
		});

		sGetElement.getButton (1).onClick.AddListener (()=>{
			//第二次选择
			if(game_id != null && punch == null){
				punch = punch_two;
				ClockTools.Remove ("MoraGameMainStartClock3");
				ClockTools.Remove ("ShowMoraGameMainStartClock3");
				NetWorkSecond();

			
				sGetElement.getGameObject(2).SetActive(false);
			}
		});
		//------------------
		GetElement _getElement = mGetElement.getGetElement(0);
		_getElement.getButton (0).onClick.AddListener (()=>{
			//点击石锤
			if(game_id == null && punch_one == null){
				ChoiceOne(0);
			}else if(game_id == null && punch_one != null && punch_two == null){
				ChoiceTwo(0);
			}
		});
		
		_getElement.getButton (1).onClick.AddListener (()=>{
			//点击石锤
			if(game_id == null && punch_one == null){
				ChoiceOne(1);
			}else if(game_id == null && punch_one != null && punch_two == null){
				ChoiceTwo(1);
			}
		});

		_getElement.getButton (2).onClick.AddListener (()=>{
			//点击石锤
			if(game_id == null && punch_one == null){
				ChoiceOne(2);
			}else if(game_id == null && punch_one != null && punch_two == null){
				ChoiceTwo(2);
			}
		});

	}

	/// <summary>
	/// Records the first pick and shows its sprite. It cancels the first-stage clocks and starts
	/// the second-stage countdown. index must be 0 to 2 and sprites must already be loaded, since
	/// sprites[index] is read unconditionally.
	/// </summary>
	private void ChoiceOne(int index){
		switch (index) {
		case 0:
			punch_one = "scissor";//剪刀
			break;
		case 1:
			punch_one = "stone";//石头
			break;
		case 2:
			punch_one = "cloth";//布
			break;

		}
		//禁用选择按钮，更换背景

		sGetElement.getGameObject(2).SetActive(true);

		sGetElement.getImage(2).sprite = sprites[index];
		sGetElement.getImage(2).SetNativeSize ();

		ClockTools.Remove ("MoraGameMainStartClock");
		ClockTools.Remove ("ShowMoraGameMainStartClock");

		timeindex = 3;
		// Starting timeindex at 3 makes the text count down from 3, one step per tick.
		ClockTools.Add ("ShowMoraGameMainStartClock2",(t)=>{desText.text = "请选择第二个出拳.."+timeindex+"S..";timeindex--;},1f,0,0,3);
		// When this clock fires before a click, the second punch defaults to scissor.
		ClockTools.Add ("MoraGameMainStartClock2",(t)=>{ChoiceTwo(0);},3f,-1f,0,1);
	}

	/// <summary>
	/// Records the second pick and hides the countdown text. It cancels the second-stage clocks,
	/// grays out the cards and sends both picks.
	/// </summary>
	private void ChoiceTwo(int index){
		switch (index) {
		case 0:
			punch_two = "scissor";//剪刀
			break;
		case 1:
			punch_two = "stone";//石头
			break;
		case 2:
			punch_two = "cloth";//布
			break;
			
		}
		//禁用选择按钮，更换背景

		sGetElement.getGameObject(3).SetActive(true);
		mGetElement.getGameObject (4).SetActive (false);

		sGetElement.getImage(3).sprite = sprites[index];
		sGetElement.getImage(3).SetNativeSize ();

		ClockTools.Remove ("MoraGameMainStartClock2");
		ClockTools.Remove ("ShowMoraGameMainStartClock2");

		SetChoiceState (false);

		NetWorkFirst ();
	}

	/// <summary>
	/// Maps a server punch string to its sprite. Any unrecognised string falls back to index 0, the
	/// scissor sprite.
	/// </summary>
	private void SetSprite(Image mSprite,string pu){
		int index = 0;
		switch (pu) {
		case "scissor":
			index = 0;//剪刀
			break;
		case "stone":
			index = 1;//石头
			break;
		case "cloth":
			index = 2;//布
			break;
			
		}
		mSprite.sprite = sprites[index];
		mSprite.SetNativeSize ();
	}


	//数据填充
	public override void Refresh ()
	{
		SetStartState (true);

		GetGameData ();
	}

	/// <summary>
	/// true shows the lobby (objects 0, 1 and 3), hides the play area and countdown text, and
	/// disables the cards. false does the reverse.
	/// </summary>
	private void SetStartState(bool istrue){
		mGetElement.getGameObject (0).SetActive (istrue);
		mGetElement.getGameObject (1).SetActive (istrue);
		mGetElement.getGameObject (2).SetActive (!istrue);
		mGetElement.getGameObject (3).SetActive (istrue);
		SetChoiceState (!istrue);
		desObj.SetActive (!istrue);
	}

	public override void Hide ()
	{
		// Cancels every named round clock so none fires on a hidden page. The state is then
		// cleared so the next open starts fresh.
		ClockTools.Remove ("MoraGameMainStartClock");
		ClockTools.Remove ("ShowMoraGameMainStartClock");
		ClockTools.Remove ("MoraGameMainStartClock2");
		ClockTools.Remove ("ShowMoraGameMainStartClock2");
		ClockTools.Remove ("MoraGameMainStartClock3");
		ClockTools.Remove ("ShowMoraGameMainStartClock3");
		ClockTools.Remove ("MoraGameMainStartClock4");
		game_id = null;
		punch_one = null;
		punch_two = null;
		punch = null;
		base.Hide ();
		GameMain.OpenMain ();
	}


	private void GetGameData(){
		NetLinkerManager.Http_Get_Bytes_Sign ("game/start",(jsdata)=>{
			// The reply can arrive after the page is destroyed, so the callback checks gameObject
			// before touching the UI.
			if (gameObject == null) {
				return;
			}
			JsonData _jsonDatas = jsdata["data"];
			winNum = _jsonDatas["wins"].ToString ();
			string points = _jsonDatas["points"].ToString ();
			string life_values = _jsonDatas["life_values"].ToString ();

			mGetElement.getText (0).text = "持有 <color=#FFE602FF><size=35>"+winNum+"</size></color>  胜场";
			mGetElement.getText (1).text = points ;
			mGetElement.getText (2).text = life_values ;
			mGetElement.getText (3).text = "已完成"+winNum+"胜" ;

			// Sprites are requested only until the first load. The loader callback stores them,
			// shares them with the second animation and puts them on card images 1, 3 and 5 in
			// scissor, stone, cloth order.
			if(sprites == null){
				string heroineIndex = "2";
				if(heroineIndex.Equals("1")){//艾莉
					moraGame = new string[3]{"guess_11","guess_10","guess_12"};
				}else{//莉露
					moraGame = new string[3]{"guess_16","guess_15","guess_17"};
				}

				mUGUISpriteAnimation1.AddSprites (delegate(object obj) {
					sprites = obj as Sprite[];
					mUGUISpriteAnimation2.SpriteFrames = sprites;

					Image _sprite = mGetElement.getGetElement(0).getImage(1);
					_sprite.sprite = sprites[0];
					_sprite.SetNativeSize();

					Image _sprite2 = mGetElement.getGetElement(0).getImage(3);
					_sprite2.sprite = sprites[1];
					_sprite2.SetNativeSize();
					
					Image _sprite3 = mGetElement.getGetElement(0).getImage(5);
					_sprite3.sprite = sprites[2];
					_sprite3.SetNativeSize();

					// 根据heroineIndex设置锤子大小-------------
					if(heroineIndex.Equals("1")){
						_sprite.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
						_sprite2.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
						_sprite3.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
					}

				},moraGame);
				
			}
		},delegate(string ss) {
			LogManager.LogError("获取数据出错:"+ss);
		},5);
	}


	//点击开始游戏
	private void GameStart(){
		// Switches to the play area and shows both of the opponent's halves and neither of the
		// player's picks. The two animations cycle until NetWorkFirst gets a reply.
		SetStartState (false);
		sGetElement.getGameObject(0).SetActive(true);
		sGetElement.getGameObject(1).SetActive(true);
		sGetElement.getGameObject(2).SetActive(false);
		sGetElement.getGameObject(3).SetActive(false);
		//这里拿到 动画对象 进行动画播放-------
		mUGUISpriteAnimation1.StartAni ();
		mUGUISpriteAnimation2.StartAni ();

		desObj.SetActive (true);

		timeindex = 3;
		ClockTools.Add ("ShowMoraGameMainStartClock",(t)=>{desText.text = "请选择第一个出拳.."+timeindex+"S..";timeindex--;},1f,0,0,3);
		// When this clock fires before a click, the first punch defaults to scissor.
		ClockTools.Add ("MoraGameMainStartClock",(t)=>{ChoiceOne(0); },3f,-1f,0,1);

	}

	//网络请求
	private void NetWorkFirst(){
		SetChoiceState (false);
		WWWForm _param = new WWWForm();
		_param.AddField("punch_one",punch_one);
		_param.AddField("punch_two",punch_two);
		LogManager.Log("------------punch_one:"+punch_one+"----punch_two:"+punch_two);
		// On success the reply fixes game_id and the opponent's punches. Both animations stop on
		// those punches, and a 5-second keep countdown starts.
		NetLinkerManager.Http_Post_Bytes_Sign("punch/first",_param,(jsdata)=>{
			if (gameObject == null) {
				return;
			}
			JsonData _jsonDatas = jsdata["data"];
			game_id = _jsonDatas["game_id"].ToString ();

			string apunch_other_one = _jsonDatas["punch_one"].ToString ();
			string apunch_other_two = _jsonDatas["punch_two"].ToString ();

			punch_other_one = apunch_other_one;
			punch_other_two = apunch_other_two;
			//停止动画,设置图片
			mUGUISpriteAnimation1.Stop();
			mUGUISpriteAnimation2.Stop();

			SetSprite(sGetElement.getImage(0),apunch_other_one);
			SetSprite(sGetElement.getImage(1),apunch_other_two);


			//更改desObj显示一个保留

			mGetElement.getGameObject (4).SetActive (true);
			Text desText = mGetElement.getText (4);
			timeindex = 5;
			ClockTools.Add ("ShowMoraGameMainStartClock3",(t)=>{desText.text = "选择一个保留的出拳.."+timeindex+"S..";timeindex--;},1f,0,0,5);
			ClockTools.Add ("MoraGameMainStartClock3",(t)=>{
				ClockTools.Remove ("MoraGameMainStartClock3");
				ClockTools.Remove ("ShowMoraGameMainStartClock3");
				// The timeout path does what sGetElement button 0 does: keep the first pick and
				// hide the second.
				punch = punch_one;
				sGetElement.getGameObject(3).SetActive(false);
				NetWorkSecond();
				desObj.SetActive(false);
			},5f,-1f,0,1);
		},delegate(string ss) {
			LogManager.LogError("获取数据出错:"+ss);
			if (gameObject == null) {
				return;
			}
			// On failure only the picks are cleared. game_id is still null because it is set only
			// on success. The lobby then returns.
			punch_one = null;
			punch_two = null;
			SetStartState (true);
		},5);
	}
	private void NetWorkSecond(){
		WWWForm _param = new WWWForm();
		_param.AddField("punch",punch);
		// game_id goes in the path. Success and failure both end the round and reset every state
		// field.
		NetLinkerManager.Http_Post_Bytes_Sign("punch/second/"+game_id,_param,(jsdata)=>{
			if (gameObject == null) {
				return;
			}
			JsonData _jsonDatas = jsdata["data"];
			string apunch = _jsonDatas["punch"].ToString ();
			string ais_win = _jsonDatas["is_win"].ToString ();

			// If the reply equals the opponent's first punch, the right half is hidden; otherwise
			// the left half is hidden. For example, opponent scissor/cloth with reply scissor
			// hides object 1.
			if(apunch == punch_other_one){//选中左边按钮
				sGetElement.getGameObject(1).SetActive(false);//隐藏右边两屏
			}else{
				sGetElement.getGameObject(0).SetActive(false);//隐藏左边两屏
			}

			game_id = null;

			punch_one = null;
			punch_two = null;
			punch = null;

			desObj.SetActive(true);

			// is_win 0 is a loss, 1 a draw and 2 a win. Any other value leaves the text unchanged.
			if(ais_win.Equals("0")){
				desText.text = "输了...";
			}else if(ais_win.Equals("1")){
				desText.text = "旗鼓相当！";
			}else if(ais_win.Equals("2")){
				desText.text = "赢啦！";
			}

			//重新开始大厅
			ClockTools.Add ("MoraGameMainStartClock4",(t)=>{
				ClockTools.Remove ("MoraGameMainStartClock4");
				SetStartState (true);
				GetGameData ();
			},3f,-1f,0,1);
		},delegate(string ss) {
			LogManager.LogError("获取数据出错:"+ss);
			if (gameObject == null) {
				return;
			}
			game_id = null;
			punch_one = null;
			punch_two = null;
			punch = null;
			SetStartState (true);
		},0);
	}

	/// <summary>
	/// Restores or grays out every image in the card group, loading the DefaultGray material for
	/// each one. It then sets each card button's interactable to match.
	/// </summary>
	private void SetChoiceState(bool isTrue){
		GetElement _getElement = mGetElement.getGetElement(0);
		int j = _getElement.getImageLength();
		for (int i = 0; i < j; i++) {
			if(isTrue){
				_getElement.getImage(i).material = null;
			}else{
				_getElement.getImage(i).material = Resources.Load("DefaultGray") as Material;
			}
		}
	
		j = _getElement.getButtonLength();
		for (int i = 0; i < j; i++) {

			if(isTrue){
				_getElement.getButton(i).interactable = true;
			}else{
				_getElement.getButton(i).interactable = false;
			}
		}

	}

	
}
