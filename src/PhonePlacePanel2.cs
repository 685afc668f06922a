/*
 * Fills a phone screen's second-level list of places with rows from the date_place SQLite table
 * for one type, reusing PhonePlace items it already made and cloning more from a prefab when
 * needed. It also steps through a short fixed chat before sending the chosen place to the server.
 * SetSence reads every matching row, then runs SetPlace or CreatePlace once per row in order, so
 * buildCount follows the loop index. Afterwards it shrinks and moves PPP1 aside and grows this
 * panel into place. NextChat advances PhonePlaceMainPanel.byTalkStep by one on every click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using ProtoMain;
using ProtoDate;

public class PhonePlacePanel2 : MonoBehaviour {

	public Transform parent;
	public Animation _animation;

	/// <summary>
	/// Place items created so far; kept between calls so later lists reuse them, and it only grows.
	/// </summary>
	private List<PhonePlace> List_PTP = new List<PhonePlace>();
	//计数
	private byte buildCount = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Flags the main panel as busy while it rebuilds, and clears the flag only after every item is
	/// loaded and the panel is shown.
	/// </summary>
	public IEnumerator SetSence(byte type){

		PhonePlaceMainPanel.Instance.bIsCreateObj = true;

		string path = string.Empty;
		List<PlaceValue> List_pv = new List<PlaceValue>();
		// Collects all rows first, so the count is known before choosing how many items to reuse,
		// create or hide.
		SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select id,name,pic,money,action,day from date_place where type ="+type);
		while(reader.Read()) {
			PlaceValue Mv = new PlaceValue();

			Mv.id = reader.GetByte(reader.GetOrdinal("id"));
			Mv.name = reader.GetString(reader.GetOrdinal("name"));
			Mv.pic = reader.GetString(reader.GetOrdinal("pic"));
			Mv.money = reader.GetInt32(reader.GetOrdinal("money"));
			Mv.action = reader.GetString(reader.GetOrdinal("action"));
			Mv.day = reader.GetByte(reader.GetOrdinal("day")); 

			List_pv.Add(Mv);
		}

		// SetPlace and CreatePlace both read places[buildCount] and then increment it, so it must
		// start at 0 for row N to land in item N.
		buildCount = 0;

		//编辑计数
		int iCount = List_pv.Count;
		//如果创建个数多于父节点数量
		if(iCount > List_PTP.Count){
			// Example: 5 rows and 3 items fill items 0 to 2 in place, then clone items 3 and 4;
			// the list then holds 5.
			for(int a=0;a<iCount;a++){
				if(a < List_PTP.Count){
					yield return StartCoroutine(SetPlace((byte)a,path,List_pv));
				}else{ 
					//从新创建
					yield return StartCoroutine(CreatePlace(path,List_pv));
				}
			}
		}else{
			// Example: 2 rows and 3 items fill items 0 and 1 and hide item 2. Equal counts also
			// come here and reuse every item.
			for(int a=0;a<List_PTP.Count;a++){

				if(a < iCount ){
					yield return StartCoroutine(SetPlace((byte)a,path,List_pv));
				}else{
					List_PTP[a].gameObject.SetActive(false);
				} 
			}
		}

		// Passes the type on to every item, including hidden ones.
		ComLock(type);
		
		// Shrinks the first-level panel and moves it off to the side, then brings this panel to
		// the centre.
		PhonePlaceMainPanel.Instance.PPP1.transform.localScale = new Vector3(0.1f,0.1f,1);
		PhonePlaceMainPanel.Instance.PPP1.transform.localPosition = new Vector3(1500,400,0);
		
		PhonePlaceMainPanel.Instance.PPP2.transform.localPosition = new Vector3(0,400,0);

		ScaleBig();

		PhonePlaceMainPanel.Instance.bIsCreateObj = false;
	}

	/// <summary>
	/// Waits for the texture load callback before filling the text, so an item never shows with its
	/// new name but an old picture.
	/// </summary>
	private IEnumerator SetPlace(byte order,string path,List<PlaceValue> places){

		bool isload = false;
		UIResourceLoadMgr.LoadAsset_Texture(places[buildCount].pic, (o)=> 
		                                    {
			isload = true;
		}, List_PTP[order]._placeImg);
		while (!isload)   // 等待资源加载完毕
		{
			yield return null; 
		}

		List_PTP[order]._placeNameText.text = places[buildCount].name;
		List_PTP[order].i_pay = places[buildCount].money;

		List_PTP[order]._moneyText.text = List_PTP[order].i_pay+"金币";
		List_PTP[order]._moneyText.gameObject.SetActive(true);

		List_PTP[order].byWitchLayer = 1;
		List_PTP[order].strPhoneCont = places[buildCount].action;
		List_PTP[order].bySenceOrder = places[buildCount].id;
		List_PTP[order].byUnLock = places[buildCount].day;

		List_PTP[order].gameObject.SetActive(true);

		//计数累加
		buildCount ++;

	} 

	private IEnumerator CreatePlace(string path,List<PlaceValue> places)
	{
		// Each clone is a new Phone/Place2 prefab under parent, at its origin and scaled to 1.1.
		GameObject clone = (GameObject)GameObject.Instantiate(Resources.Load("Phone/Place2"));
		
		clone.transform.parent = parent;
		
		clone.transform.localPosition = Vector3.zero;
		clone.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		
		PhonePlace theP = clone.GetComponent<PhonePlace>();

		bool isload = false;
		UIResourceLoadMgr.LoadAsset_Texture(places[buildCount].pic, (o)=> 
		                                    {
			isload = true;
		}, theP._placeImg);
		while (!isload)   // 等待资源加载完毕
		{
			yield return null; 
		}

		theP._placeNameText.text = places[buildCount].name;
		theP.i_pay = places[buildCount].money;

		theP._moneyText.text = theP.i_pay+"金币";
		theP._moneyText.gameObject.SetActive(true);
		
		theP.byWitchLayer = 1;
		theP.strPhoneCont = places[buildCount].action;
		theP.bySenceOrder = places[buildCount].id;
		theP.byUnLock = places[buildCount].day;
		// Unlike SetPlace, this does not activate the clone; it stays in whatever active state the
		// prefab has.
		buildCount ++;

		List_PTP.Add(theP);
	}

	public void ScaleBig(){
		
		_animation.Play("Place2Big");
	}

	public void YueHide(){
	}

	//点击底部条
	public void NextChat(){
		// Byte-sized talk script: step 0 is the girl's answer, step 1 is the player's reply, and
		// step 2 closes the chat. Any later step only plays the click sound.
		ManagerScript.Instance.m_MovieChat.SetHide();
		
		switch(PhonePlaceMainPanel.Instance.byTalkStep)
		{
		// byIsSuccess 0 gives the refusal line; any other value gives the acceptance.
		case 0:
			if(PhonePlaceMainPanel.Instance.byIsSuccess == 0)
			{
				ManagerScript.Instance.m_MovieChat.SetMovieChat(Commons.Instance.strGirleName,"不行哎，我正好出门有急事，要不下次吧。");
			}
			else
			{
				ManagerScript.Instance.m_MovieChat.SetMovieChat(Commons.Instance.strGirleName,"可以啊～那一会儿见哦。");
			}
			ManagerScript.Instance.m_MovieChat.SetShow(true,false);
			break;
		case 1:
			if(PhonePlaceMainPanel.Instance.byIsSuccess == 0)
			{
				ManagerScript.Instance.m_MovieChat.SetMovieChat("我","好吧，那就下次吧，拜～");
			}
			else
			{
				ManagerScript.Instance.m_MovieChat.SetMovieChat("我","嗯，到时候见。");
			}
			ManagerScript.Instance.m_MovieChat.SetShow(true,false);
			break;
		case 2:
			ManagerScript.Instance.m_MovieChat.SetHide();
			PhonePlaceMainPanel.Instance.TalkClickObj.SetActive(false);
			// Unsubscribes this handler from the chat's Next_Event, so later chat clicks no longer
			// reach this method.
			ManagerScript.Instance.m_MovieChat.Next_Event -= PhonePlaceMainPanel.Instance.PPP2.NextChat;
			
			// bYHAdd is cleared right after use, so yh_add goes up at most once per setting of the
			// flag.
			if(PhonePlaceMainPanel.Instance.bYHAdd){
				GameMain.m_RoleData.BinaryData.yh_add ++;
				PhonePlaceMainPanel.Instance.bYHAdd = false;
			}
			// Sends the place id stored on the main panel with the Date command and the
			// CTS_GoStreet sub-command.
			CTS_GoStreet cts = new CTS_GoStreet();
			cts.placeid = PhonePlaceMainPanel.Instance.byPlaceId;
			ManagerScript.Instance.m_ClientNetwork.Send(cts, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_GoStreet);
			break;
		}
		// Advances on every call, whatever the step.
		PhonePlaceMainPanel.Instance.byTalkStep ++;
		
		MainAudioSources.Instance.PlayEffectSound(eButtons.botton02);
	}

	/// <summary>
	/// Each PhonePlace decides its own locked state from the type.
	/// </summary>
	public void ComLock(byte type){
		
		for (int a=0; a<List_PTP.Count; a++) {
			List_PTP[a].ComLock(type);
		}
		
	}
}
