/*
 * Builds a scrolling feed of one girl's posts and pages older days in on demand. Init loads the
 * head texture and then the newest listed day other than today. LoadJson fetches a day's JSON,
 * LoadValue turns each entry into a PYValue, and CreateMessage stacks a FriendMessage under the
 * previous one, with CatchPoint moving the UpPoint and DownPoint bounds. Drag input feeds
 * ComputeMomentum, and Update applies and decays it through MoveWithLerp and SpringDampen. When
 * DownPoint reaches the lower anchor, LoadHistory loads the next older day; iLoadDay counts down,
 * and b_load holds the content still meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class FriendMessages : MonoBehaviour {

	public Vector2 mMomentum = Vector2.zero;
	float f_momentumAmount = 5.0f; //可调的参数

	public Transform ContentTrans,UpPoint,DownPoint;
	public Transform InternalDownPoint,InternalUpPoint;
	[HideInInspector]
	public Texture headSprite;
	
	/// <summary>
	/// Kept in layout order; a message's index here is the order it receives, and ReSetMesPos
	/// relies on it.
	/// </summary>
	public List<FriendMessage> List_FriendMes = new List<FriendMessage>();
	public Dictionary<ushort,PYValue[]> Dic_Arr_PYValue = new Dictionary<ushort, PYValue[]>();

	public bool bIsDragObj = false;

	Vector2 offset;
	float f_add = 0;
	
	/// <summary>
	/// Set while LoadHistory runs; MoveWithLerp won't move the content then, and IsLoad exposes the
	/// flag.
	/// </summary>
	bool b_load = false;

	const int i_DateGap = 120;

	const int i_MesGap = 185;

	const float f_MesFrameHeight = 85.0f;

	const int i_DisBottom = 90;

	JsonData contents;

	PYValue[] Arr_PYValue;
	int iLoadDay;
	
	GameObject MessObj;

	byte by_GirlFirstDay;
	
	void Start(){
		StartCoroutine(Init());
	}

	void Update(){
		// A press stops any glide; releasing ends drag mode, so Update starts applying the
		// gathered momentum.
		if (Input.GetMouseButtonDown(0)){ //鼠标按下
			mMomentum = Vector2.zero; //动力为0
		}
		else if (Input.GetMouseButtonUp(0)){ //鼠标松起
			if(bIsDragObj){ //如果发生拖拽
				bIsDragObj = false;
			}
		}
		
		if (Mathf.Abs(mMomentum.y) < 0.00001f) //如果动力小于这个值，之后就不走了
			return;
		
		if (!bIsDragObj) //如果没有发生拖动
			MoveWithLerp(mMomentum.y);

		SpringDampen(ref mMomentum, 8f, RealTime.deltaTime);
		// Momentum decays every frame, dragging or not, and is cleared once it falls under 0.1
		// after release.
		if (Mathf.Abs(mMomentum.y) < 0.1f && !bIsDragObj) {
			mMomentum = Vector2.zero;
		}
	}

	public void TheInit(){
		StartCoroutine(Init());
	}
	
	public IEnumerator Init(){

		// Girl_pylist holds day d at d-1 (as FriendHanlder reads it) and PassTime[i-1] dates entry i, so entry 0
		// (day 1) has no time: history stops above it, for every girl.
		by_GirlFirstDay = 0;

		bool isload = false;
		string path = string.Format("girl{0}_zp_{1}",GameMain.m_GirlBinaryData.GirlId,GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Head);
		UIResourceLoadMgr.LoadAsset_Texture(path,(o)=>{
			isload = true;
			headSprite = o as Texture;
		},null);
		// The loader's callback sets isload; waiting here keeps posts from being built before
		// headSprite is set.
		while(!isload){
			yield return null;
		}

		// Example: five entries ending with today give iLoadDay 3, so entry 3 loads and 2 is left
		// for LoadHistory. An empty list gives 0, which no loading check passes.
		if(GameMain.m_GirlBinaryData.Girl_pylist.Count > 0){
			iLoadDay = GameMain.m_GirlBinaryData.Girl_pylist.Count - 1;

			//把当日的消息排除掉
			if(GameMain.m_GirlBinaryData.Girl_pylist[iLoadDay].day == Commons.ByNowGirlDay){
				// Today's posts are excluded here, so with only today's entry in the list iLoadDay
				// becomes -1 and the lookup below is skipped.
				iLoadDay--;
			}

			// Entry 0 (day 1) has no pass time, so it is skipped here as LoadHistory skips it.
			if(iLoadDay > by_GirlFirstDay){
				string name = string.Format("py_{0}_{1}_{2}",GameMain.m_GirlBinaryData.GirlId,GameMain.m_GirlBinaryData.Girl_pylist[iLoadDay].day,GameMain.m_GirlBinaryData.Girl_pylist[iLoadDay].path);
				yield return StartCoroutine(LoadJson(name,GameMain.m_GirlBinaryData.Girl_pylist[iLoadDay].day));
				iLoadDay--;
			}
		}else{
			iLoadDay = 0;
		}
		FriendCircle.Instance.FriendPlayerScript.SetHeadSprite(FriendCircle.Instance.Open);
	}

	#region 读取大段数据
	/// <summary>
	/// Files of five characters or fewer are treated as empty: no posts are built.
	/// </summary>
	public IEnumerator LoadJson(string name,ushort day)
	{
		// LoadValue reads the parsed array from contents and fills Arr_PYValue, so both are set
		// before it starts.
		string path = string.Format("{0}textfiles_py/{1}.json",ManagerScript.Instance.AssetsPath,name);
		WWW Mes = new WWW(path);
		yield return Mes;
		if(Mes.text.Length >5){
		contents = JsonMapper.ToObject(Mes.text);
		
       	Arr_PYValue = new PYValue[contents.Count];
		yield return StartCoroutine(LoadValue(name,day));
        }

		Mes.Dispose();
	}	
	

	
    /// <summary>
    /// Builds one post per entry and waits for it before parsing the next. The post's day and pass
    /// time come from Girl_pylist[iLoadDay] and PassTime[iLoadDay-1], not from the parameters, so
    /// iLoadDay must stay unchanged until the file is done.
    /// </summary>
    IEnumerator LoadValue(string name,ushort day)
    {
            for (int i = 0; i < Arr_PYValue.Length; i++)
            {
                Arr_PYValue[i] = new PYValue();
                JsonData content = contents[i];
                Arr_PYValue[i].strContent = content["content"].ToString();
				Arr_PYValue[i].strImgs = new string[content["img"].Count];
				for (int ii = 0; ii < Arr_PYValue[i].strImgs.Length; ii++) {
						Arr_PYValue[i].strImgs[ii] = content["img"][ii].ToString ();
				}
				Arr_PYValue[i].strGoodPY = new string[content["good"].Count];
				for (int x = 0; x < Arr_PYValue[i].strGoodPY.Length; x++) {
					Arr_PYValue[i].strGoodPY[x] = content ["good"][x].ToString ();
				}
				Arr_PYValue[i].strMes = new string[content["mes"].Count];
				for (int c = 0; c < Arr_PYValue[i].strMes.Length; c++) {
					Arr_PYValue[i].strMes[c] = content ["mes"][c].ToString ();
				}
                Arr_PYValue[i].strAnswer = new string[content["answer"].Count];
				for (int cc = 0; cc < Arr_PYValue[i].strAnswer.Length; cc++) {
						Arr_PYValue[i].strAnswer [cc] = content ["answer"] [cc].ToString ();
				}
				Arr_PYValue[i].strRecv = new string[content["recv"].Count];
				for (int tt = 0; tt < Arr_PYValue[i].strRecv.Length; tt++) {
						Arr_PYValue[i].strRecv [tt] = content ["recv"] [tt].ToString ();
				}
                Arr_PYValue[i].sbyScore = new sbyte[content["score"].Count];
				for (int ss = 0; ss < Arr_PYValue[i].sbyScore.Length; ss++) {
					Arr_PYValue[i].sbyScore [ss] = (sbyte)((int)content["score"] [ss]);
				}
				Arr_PYValue[i].sbyPScore = (sbyte)(int)content["p_score"];
                Arr_PYValue[i].fTime = (int)content["time"];
                this.Dic_Arr_PYValue[day] = this.Arr_PYValue;
				

                Arr_PYValue[i].iGirlId = GameMain.m_GirlBinaryData.GirlId;

				yield return StartCoroutine(CreateMessage(GameMain.m_GirlBinaryData.Girl_pylist[iLoadDay].day,Commons.Instance.strGirleName,Arr_PYValue[i],name,(byte)i,GameMain.m_GirlBinaryData.PassTime[iLoadDay-1]));
				
				CatchPoint();
            }

    }

	/// <summary>
	/// The prefab is loaded from Resources once and cached in MessObj. The first message sits at y
	/// -180, and each later one at the previous y minus its WholeHeight, so -180 with height 300
	/// gives -480.
	/// </summary>
	public IEnumerator CreateMessage(ushort theDay,string name,PYValue pyValue,string listPath,byte witchBlock,uint timeStamp){

		GameObject clone = null;

		if(MessObj == null){
			MessObj = Resources.Load("FriendCircle/Message") as GameObject;
			clone = (GameObject)Instantiate(MessObj);
		}else{
			clone = (GameObject)Instantiate(MessObj);
		}
		
		clone.transform.SetParent(this.ContentTrans);
		clone.transform.localScale = Vector3.one;
		if(List_FriendMes.Count == 0){
			clone.transform.localPosition = new Vector3(0,-180,0);
		}else{
			clone.transform.localPosition = new Vector3(0,List_FriendMes[List_FriendMes.Count-1].transform.localPosition.y - List_FriendMes[List_FriendMes.Count-1].WholeHeight(),0);
		}

		List_FriendMes.Add(clone.GetComponent<FriendMessage>());
		
		yield return StartCoroutine(List_FriendMes[List_FriendMes.Count-1].SetMessage((ushort)(List_FriendMes.Count-1),theDay,name,pyValue,listPath,witchBlock,timeStamp));
	}

	/// <summary>
	/// The 0.67 Lerp adds 0.67 × 7.5 ≈ 5 times the offset: y 10 at 0.02 s per frame gives 0.4 and
	/// adds about 2. Drag mode keeps Update from applying momentum until release.
	/// </summary>
	public void ComputeMomentum(float y){
		float velocity = 0;
		velocity += y * Time.deltaTime * 2;
		offset = new Vector2(0,velocity);
			mMomentum = Vector2.Lerp(mMomentum,mMomentum + offset * (1.5f * f_momentumAmount), 0.67f); //动力的运算
		if(!bIsDragObj){
			bIsDragObj = true;
		}
	}

	/// <summary>
	/// Decays velocity by a factor of 1 - strength/1000 per millisecond, with a frame counting as
	/// at most one second. Strength 8 over 16 ms gives 0.992^16 ≈ 0.88. Returns the velocity
	/// integrated over the frame times 0.06, here about 0.9 times the starting velocity.
	/// </summary>
	public Vector2 SpringDampen(ref Vector2 velocity, float strength,float deltaTime) //动力运算
	{
		if (deltaTime > 1f) deltaTime = 1f;
		float dampeningFactor = 1f - strength * 0.001f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float totalDampening = Mathf.Pow(dampeningFactor, ms);
		Vector2 vTotal = velocity * ((totalDampening - 1f) / Mathf.Log(dampeningFactor));
		velocity = velocity * totalDampening;
		return vTotal * 0.06f; //值越大，滚动的越慢
	}

	/// <summary>
	/// Content and both markers move by the same f_add, so the bounds track the content. A step
	/// past an anchor is cut to the remaining gap: DownPoint -50, lower anchor -40 and y 20 give
	/// 10; UpPoint 30, top anchor 20 and y -15 give -10.
	/// </summary>
	public void MoveWithLerp(float y){
		 f_add = y;

		if(b_load){ //如果正在加载页面,不允许拖动
			return;
		}
		if(y > 0 ){ //如果是向下拖动,往下拖情况
			// At the lower anchor, a history load starts if older days remain; otherwise movement
			// stops.
			if(DownPoint.position.y >= FriendCircle.Instance.DownAnchorPointTrans.position.y && iLoadDay > by_GirlFirstDay){ //如果必须加载新的json文件
				y = 0;
				b_load = true;
				StartCoroutine(LoadHistory());
				mMomentum = Vector2.zero;
			}else if(DownPoint.position.y >= FriendCircle.Instance.DownAnchorPointTrans.position.y){ //如果不需要加载文件
				y = 0;
				mMomentum = Vector2.zero;
				return; //退出
			}
	
			if(DownPoint.localPosition.y + y > FriendCircle.Instance.DownAnchorPointTrans.localPosition.y){
				f_add = Mathf.Abs(DownPoint.localPosition.y - FriendCircle.Instance.DownAnchorPointTrans.localPosition.y);
			}

		}else if(y < 0){ //如果是往上拖动
		    if(UpPoint.position.y <= FriendCircle.Instance.TopAnchorPointTrans.position.y){
				y = 0;
				mMomentum = Vector2.zero;
				return;
			}

			if(UpPoint.localPosition.y + y < FriendCircle.Instance.TopAnchorPointTrans.localPosition.y){
				f_add = (FriendCircle.Instance.TopAnchorPointTrans.localPosition.y - UpPoint.localPosition.y);
			}
		}

		ContentTrans.localPosition += new Vector3(0,f_add,0);
		UpPoint.localPosition += new Vector3(0,f_add,0);
		DownPoint.localPosition += new Vector3(0,f_add,0);
	}

	/// <summary>
	/// Puts DownPoint at the bottom edge of the last message, found the same way CreateMessage
	/// places the next one; the list must not be empty.
	/// </summary>
	void CatchPoint(){
		UpPoint.position = InternalUpPoint.position;
		
		InternalDownPoint.localPosition = new Vector3(0,List_FriendMes[List_FriendMes.Count-1].transform.localPosition.y - List_FriendMes[List_FriendMes.Count-1].WholeHeight(),0);

		DownPoint.position = InternalDownPoint.position;
	}

	/// <summary>
	/// Restacks each message after order under its predecessor using current heights, so a height
	/// change at order shifts all later posts.
	/// </summary>
	public void ReSetMesPos(ushort order){
		for(int i = order+1;i < List_FriendMes.Count;i++){
			List_FriendMes[i].transform.localPosition = new Vector3(0,List_FriendMes[i-1].transform.localPosition.y - List_FriendMes[i-1].WholeHeight(),0);
		}
		
		CatchPoint();
	}

	/// <summary>
	/// Afterwards iLoadDay moves one day older and b_load clears, letting scrolling resume.
	/// </summary>
	IEnumerator LoadHistory(){
		if(iLoadDay < 0) 
			yield break;

		string name = string.Format("py_{0}_{1}_{2}",GameMain.m_GirlBinaryData.GirlId,GameMain.m_GirlBinaryData.Girl_pylist[iLoadDay].day,GameMain.m_GirlBinaryData.Girl_pylist[iLoadDay].path);
		yield return StartCoroutine(LoadJson(name,GameMain.m_GirlBinaryData.Girl_pylist[iLoadDay].day));

		iLoadDay--;
		b_load = false;
	}

	/// <summary>
	/// iLoadDay and the bound markers keep their values.
	/// </summary>
	public void Clear(){
		
		for(int i = 0;i < List_FriendMes.Count;i++){
			Destroy(List_FriendMes[i].gameObject);
		}
		
		List_FriendMes.Clear();
		
		Dic_Arr_PYValue.Clear();
		
		ContentTrans.localPosition = new Vector3(0,0,0);

		FriendCircle.Instance.WaitInActive();
	}

	public bool IsLoad{
		get{return b_load;}
	}
	#endregion
}
