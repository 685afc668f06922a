/*
 * PYValue carries one post's content, image names, likes, comments, and index-paired answer and
 * reply options. FriendMessage.SetMessage fills a post view from it. It records order, day and
 * block, sets the texts, loads up to two photos while waiting on each loader callback, and places
 * the buttons and comments for the photo layout. It then rebuilds the likes and comments, plus the
 * saved answer and reply if the topic was already answered. Topic state is read from Girl_pylist
 * at Day - 1, so day 1 reads entry 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

#region PYValue Define
public class
    PYValue
{
    public string strContent;
    public string[] strImgs;
    public string[] strGoodPY;
    public string[] strMes;
    public string[] strAnswer;
    public string[] strRecv;
    public sbyte[] sbyScore;
    public sbyte sbyPScore;
    public int iGirlId;
    public float fTime;
}
#endregion

public class FriendMessage : MonoBehaviour //单个留言详细消息
{
	public RawImage _headImg; //头像图
	public Text _nameText; //女孩名字
	public Text _contentText; //留言内容
	public FriendImgs FriendImgsScript; //发送图片脚本
	public FriendBtns FriendBtnsScript; //留言好评按钮脚本
	public FriendLveWord FriendLveWordScript; //留言好评详细脚本
	[HideInInspector]
	public string strlistPath; //内容条提取文本路径
	[HideInInspector]
	public byte byWitchBlock; //内容条提取ID
	private ushort ush_MesOrder;//消息ID
	private ushort ush_day;//留言日期
	private int i_girlId; //留言这ID
	private float f_Time;//时间

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    //单个留言信息初始化
	public IEnumerator SetMessage(ushort order,ushort theDay,string name,
        PYValue pyValue,string listPath,byte witchBlock,uint timeStamp)
	{
		strlistPath = listPath; //记录内容条路径
		byWitchBlock = witchBlock; //记录内容条ID
		ush_MesOrder = order;
		ush_day = theDay;
		i_girlId = pyValue.iGirlId;
		f_Time = pyValue.fTime;
		// The avatar texture is shared from FriendMessages, not loaded per post.
		_headImg.texture = FriendCircle.Instance.FriendMessagesScript.headSprite;
		string path = string.Empty;
		_nameText.text = name;//设置消息标题
		_contentText.text = pyValue.strContent; //消息内容
		// With photos, the buttons sit at y -355 and the comments at -410. Without photos they sit
		// at -200 and -250. WholeHeight uses the comments' y value.
		if(pyValue.strImgs.Length>0)	//留言发送图片
		{
			FriendBtnsScript.transform.localPosition = new Vector3(FriendBtnsScript.transform.localPosition.x,-355,0);
			FriendLveWordScript.transform.localPosition = new Vector3(FriendLveWordScript.transform.localPosition.x,-410,0);
			
			path = string.Format("{0}",pyValue.strImgs[0]);

            bool isload = false;
            UIResourceLoadMgr.LoadAsset_Texture(Util.RemoveFileSuffix(path, "."), delegate(object o)
            {
                isload = true;
            }, FriendImgsScript._photoImg1);

            // The coroutine stays suspended, one frame at a time, until the loader callback sets
            // the flag.
            while (!isload)
            {
                yield return null;
            }

			if(pyValue.strImgs.Length>1) //再次加载
			{
				path = string.Format("{0}",pyValue.strImgs[1]);
                bool isload2 = false;
                UIResourceLoadMgr.LoadAsset_Texture(Util.RemoveFileSuffix(path, "."), delegate(object o)
                {
                    isload2 = true;
                }, FriendImgsScript._photoImg2);

                while (!isload2)
                {
                    yield return null;
                }
			}	
			else //第二张图片为空
			{
				// A post with exactly one image hides the second slot.
				FriendImgsScript._photoImg2.enabled = false;
			}
		}
		else 
		{
			FriendBtnsScript.transform.localPosition = new Vector3(FriendBtnsScript.transform.localPosition.x,-200,0);
			FriendLveWordScript.transform.localPosition = new Vector3(FriendLveWordScript.transform.localPosition.x,-250,0);
			FriendImgsScript._photoImg1.enabled = false;
			FriendImgsScript._photoImg2.enabled = false;
		}
		
		FriendLveWordScript.SetGoodText(pyValue.strGoodPY);//设置好评
		FriendLveWordScript.SetLeaveMes(pyValue.strMes);//设置留言
		
		// A good value of 1 greys the like button and re-adds the player's name to the likes.
		if(GameMain.m_GirlBinaryData.Girl_pylist[Day-1].good == 1){//留言对应话题是否好评
			FriendBtnsScript.NotShowGB();//设置好评按钮
			//好评人
			FriendLveWordScript.IniPlayerGood();
		}
		if(GameMain.m_GirlBinaryData.Girl_pylist[Day-1].choose >0)//留言对应话题是否回复
		{
			FriendBtnsScript.NotShowWB();//设置留言按钮
			// choose is 1-based, so 0 means unanswered and choice 2 reads index 1; this uses this
			// post's own block, byWitchBlock.
			FriendLveWordScript.InitAnswer(FriendCircle.Instance.FriendMessagesScript.Dic_Arr_PYValue[ush_day][byWitchBlock].strAnswer[GameMain.m_GirlBinaryData.Girl_pylist[Day-1].choose - 1],
			                               FriendCircle.Instance.FriendMessagesScript.Dic_Arr_PYValue[ush_day][byWitchBlock].strRecv[GameMain.m_GirlBinaryData.Girl_pylist[Day-1].choose - 1],
			                               ush_MesOrder,Commons.Instance.strGirleName);
		}
		// The timestamp is set last, after any photo loading has finished.
		FriendBtnsScript.SetTime(timeStamp);//设置留言时间
	}

	public float WholeHeight(){ //计算留言框大小
		// Height is the comments' depth plus the frame height plus 70. For example, 410 + 208 + 70
		// = 688.
		return (Mathf.Abs(FriendLveWordScript.transform.localPosition.y) + FriendLveWordScript._mesFrameImg.rectTransform.sizeDelta.y + 70);
	}
	
	public void Answer(){
		// Fills one selection slot per answer option. Arr_PYMesSelect and Arr_Rece must each hold
		// at least that many entries.
		for (int a = 0 ; a < FriendCircle.Instance.FriendMessagesScript.Dic_Arr_PYValue[ush_day][byWitchBlock].strAnswer.Length ; a++) //设置发送满信息面板
		{
			FriendCircle.Instance.PYMesFrameScript.Arr_PYMesSelect[a]._wordText.text = FriendCircle.Instance.FriendMessagesScript.Dic_Arr_PYValue[ush_day][byWitchBlock].strAnswer[a];
			FriendCircle.Instance.PYMesFrameScript.Arr_Rece[a] = FriendCircle.Instance.FriendMessagesScript.Dic_Arr_PYValue[ush_day][byWitchBlock].strRecv[a];
		}
	}

	public void CreateAnswer()
	{//创建预留条目
		// The typed text is passed before the field is cleared, so clearing it does not affect the
		// comment being sent.
		StartCoroutine(FriendLveWordScript.SetAnswerMes(FriendCircle.Instance.PYMesFrameScript._sendMesText.text));
        FriendCircle.Instance.PYMesFrameScript._sendMesText.text = string.Empty;
	}

    /// <summary>
    /// Returns true only when the like button is still active and the topic's good flag is nonzero.
    /// In that case it applies the player's like and, unless a reply is being received, clears the
    /// pending-send flag.
    /// </summary>
    public bool CheckOver() //记录文本判空回调
    {
        if (FriendBtnsScript.GBtnG == false && GameMain.m_GirlBinaryData.Girl_pylist[Day - 1].good != 0)
        {//是否已好评与话题是否好评
            if (!TimeCount.Instance.PyIsRecving)//语录接受状态
            {
                //重置点击发送按钮条件
                FriendCircle.Instance.bHasClickSend = false;
            }

            FriendLveWordScript.PlayerGood();
            return true;
        }
        return false;
    }
    //留言列表ID
    public ushort MesOrder { get { return ush_MesOrder; } }
    //30天标号
    public ushort Day { get { return ush_day; } }
    //留言女孩ID
    public int GirlID { get { return i_girlId; } }
    //留言时间
    public float Time { get { return f_Time; } }
}
