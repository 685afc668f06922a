/*
 * Shows the mail list and the title, body and items of one selected mail, and plays the panel's in
 * and out animations. by_nowId holds the selected index into MailBtn.List_Mails, with 100 meaning
 * nothing is selected. SetContent fills the detail view, ClearContent empties it, and CompareId
 * tells whether by_sendId matches the current selection.
 */
using UnityEngine;
using UnityEngine.UI;


public class MailPanel : MonoBehaviour {

    //邮箱数量文本
    public Text mailCountTxt;
    ////标题内容
    public Text mailTitleTxt;
    //正文内容
    public Text mailContTxt;
    //展示物品脚本
    public MailItems MailItemsScript;
    //邮箱脚本
    public Mails MailsScript;
    //动画组件
    public Animation _animation;

    [HideInInspector]
    //当前选中的邮件ID
    public byte by_nowId;
    //点击发送选中的ID
    [HideInInspector]
    public byte by_sendId;

    public GameObject ShowPartObj;

    static MailPanel _instance;
    // Use this for initialization
    void Start () {

        _instance = this;

        // 100 is the no-selection value, so the first SetContent call with any lower index always
        // fills the view.
        by_nowId = 100;

        // JumpOut builds the mail rows from List_Mails, so that list must be filled before the
        // panel starts.
        JumpOut();

    }
	
	// Update is called once per frame
	void Update () {


    }

    /// <summary>
    /// 设置邮件内容
    /// </summary>
    /// <param name="id"></param>
    public void SetContent(byte id)
    {
        // Selecting the mail already shown does nothing; ClearContent resets by_nowId so that the
        // same mail can be shown again.
        if (by_nowId == id) 
            return;

        by_nowId = id;

        mailTitleTxt.text = string.Format("标题:{0}", MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_nowId].title);
        mailContTxt.text = MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_nowId].content;

        //物品展示
        MailItemsScript.SetItem(id);

        ShowPartObj.SetActive(true);
    }

    /// <summary>
    /// 邮箱数量
    /// </summary>
    public void MailCount()
    {
        // Shows the count against 20; for example, 7 mails give 7/20.
        mailCountTxt.text = string.Format("{0}/20", MainBtnsCtr.Instance.MailBtnScript.List_Mails.Count);
    }

    /// <summary>
    /// 弹出
    /// </summary>
    public void JumpOut()
    {
        _animation.Play("JumpOut");
       

        MailsScript.CreateItems();

        MailCount();
    }

    /// <summary>
    /// 收回
    /// </summary>
    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }

    /// <summary>
    /// 比较是否是同id
    /// </summary>
    public bool CompareId()
    {
        if (Instance.by_sendId == Instance.by_nowId)
            return true;
        return false;
    }

    /// <summary>
    /// 清除正确内容记录
    /// </summary>
    public void ClearContent()
    {
        ShowPartObj.SetActive(false);

        mailContTxt.text = string.Empty;
        mailTitleTxt.text = string.Empty;

        //物品展示
        MailItemsScript.ClearItem();


        Instance.by_nowId = 100;
    }



    public static MailPanel Instance
    {
        get { return _instance; }
    }
}
