/*
 * Loads one girl's profile from a JSON file and fills this canvas's name, photo and detail rows.
 * After that it opens the canvas with an animation. Start registers the canvas as the main
 * buttons' return handler and starts the Getjson coroutine. Getjson stores twenty extra fields in
 * Cls_GirlData, then calls DataDetals.SetMesContent, which reads them back by id through the
 * static Instance. The back button's Click reverses the opening: it plays JumpIn and unregisters
 * the handler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Holds the extra profile strings by fixed index, so that collected ids can pick their entries.
/// </summary>
public class GirlData
{
    public string[] strContent;

}

/// <summary>
/// InterFReturn lets MainBtnsCtr route its return action to Return while this canvas is registered
/// as ITReturn.
/// </summary>
public class DataCanvas : MonoBehaviour, InterFReturn
{
    public Animation _animation;
    public Text GirlNameText;
    public RawImage PhotoImg;
    public DataDetals DataDetalsScript;
    public GirlData Cls_GirlData;

    /// <summary>
    /// DataReturnEvent reads this flag once and clears it after creating the new-player guide.
    /// </summary>
    public bool bIsCreateGuild;

    public DataReturn _dataReturn;

    public Text WeiBoTxt;

    /// <summary>
    /// Set in Start, so Instance is null until this component's Start has run.
    /// </summary>
    static DataCanvas _instance;
    public static DataCanvas Instance
    {
        get { return _instance; }
    }

    // Use this for initialization
    void Start () {
        // Set before the coroutine starts, because DataDetals.SetMesContent reaches this object
        // through Instance.
        _instance = this;
        // Created here, before Getjson runs, so that Getjson can fill strContent on it.
        Cls_GirlData=new GirlData();
        MainBtnsCtr.Instance.ITReturn = this;

        SetWeiBo();

        StartCoroutine(Getjson());
        // The guide starts only when the "DataNew" key is absent and byGirlOrder is 0; any other
        // order returns early.
        if (!PlayerPrefs.HasKey("DataNew"))
        {
            if (Commons.Instance.byGirlOrder>0) {
                return;
            }
            Commons.Instance.CreateGuide();
            Commons.Instance.GuideCanvasScript.DataEvent0();
        }
        
    }

    // Update is called once per frame
    void Update () {
	
	}

    public System.Collections.IEnumerator  Getjson()
    {
        // The file number is 1001 plus the girl order, so order 1 loads girlData_1002.json from
        // the assets path.
        string path = string.Format("{0}GirlData/girlData_{1}.json", ManagerScript.Instance.AssetsPath,1001 + Commons.Instance.byGirlOrder);
        WWW content = new WWW(path);
        // Yielding the WWW suspends the coroutine until the download finishes, so content.text is
        // complete when parsed.
        yield return content;

        JsonData girlData = JsonMapper.ToObject(content.text);
        // The file is a JSON array, and only its first element is used.
        JsonData theGirl = girlData[0];

        GirlNameText.text = theGirl["name"].ToString();
        GetSprite(theGirl["photo"].ToString());

        DataDetalsScript.girlName.SetContet(theGirl["name"].ToString());
        DataDetalsScript.sex.SetContet(theGirl["sex"].ToString());
        DataDetalsScript.birthDay.SetContet(theGirl["birthday"].ToString());
        DataDetalsScript.tall.SetContet(theGirl["tall"].ToString());
        DataDetalsScript.weight.SetContet(theGirl["weight"].ToString());
        DataDetalsScript.sanwei.SetContet(theGirl["sanwei"].ToString());

        //20
        Cls_GirlData.strContent = new string[20];
        Cls_GirlData.strContent[0]= theGirl["xingzuo"].ToString();
        Cls_GirlData.strContent[1]= theGirl["nickname"].ToString();
        Cls_GirlData.strContent[2]= theGirl["bloodType"].ToString();
        Cls_GirlData.strContent[3]= theGirl["loveFood"].ToString();
        Cls_GirlData.strContent[4]= theGirl["lovefruit"].ToString();
        Cls_GirlData.strContent[5]= theGirl["hateFood"].ToString();
        Cls_GirlData.strContent[6]= theGirl["lovehoppy"].ToString();
        Cls_GirlData.strContent[7]= theGirl["hatething"].ToString();
        Cls_GirlData.strContent[8]= theGirl["loveFlower"].ToString();
        Cls_GirlData.strContent[9]= theGirl["loveAnimal"].ToString();
        Cls_GirlData.strContent[10]= theGirl["loveSonger"].ToString();
        Cls_GirlData.strContent[11]= theGirl["lovesports"].ToString();
        Cls_GirlData.strContent[12]= theGirl["lovemusic"].ToString();
        Cls_GirlData.strContent[13]= theGirl["lovedance"].ToString();
        Cls_GirlData.strContent[14]= theGirl["lovespace"].ToString();
        Cls_GirlData.strContent[15]= theGirl["wangtospace"].ToString();
        Cls_GirlData.strContent[16]= theGirl["dream"].ToString();
        Cls_GirlData.strContent[17]= theGirl["lovemen"].ToString();
        Cls_GirlData.strContent[18]= theGirl["lovebook"].ToString();
        Cls_GirlData.strContent[19]= theGirl["lovedraw"].ToString();

        // SetMesContent runs only after this 0.4-second wait, and its call to JumpOut starts the
        // canvas's opening animation.
        yield return new WaitForSeconds(0.4f);
        DataDetalsScript.SetMesContent();
    }

    /// <summary>
    /// Hands the photo name to UIResourceLoadMgr, which is given PhotoImg as the target for the
    /// loaded texture.
    /// </summary>
    void GetSprite(string name)
    {
        UIResourceLoadMgr.LoadAsset_Texture(name, null, PhotoImg);
    }

    /// <summary>
    /// Only girl orders 0 and 1 get a fixed label; for any other order the text keeps its current
    /// value.
    /// </summary>
    public void SetWeiBo() {
        if (Commons.Instance.byGirlOrder==0) {
            WeiBoTxt.text = "星星_";
        } else if (Commons.Instance.byGirlOrder == 1) {
            WeiBoTxt.text = "糖糖";
        }
    }

    public void JumpOut()
    {
        _animation.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }


    /// <summary>
    /// Delegates to DataReturn.Click, which plays JumpIn and clears MainBtnsCtr.ITReturn.
    /// </summary>
    public void Return()
    {
        _dataReturn.Click();
    }
}
