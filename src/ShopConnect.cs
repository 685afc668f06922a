/*
 * Shows a connecting overlay with a looping star animation and a growing status text while a shop
 * request is pending. StartConnect resets the star cycle, starts two repeating timers every 0.02 s
 * and brings the overlay to the centre. ConnectSuccess (after 2 s), ConnectFailed and Cancel all
 * end in MovePos, which stops both timers and parks the overlay off-screen. Instance is set only
 * once Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopConnect : MonoBehaviour
{
    public GameObject BackObj;
    public Image StarImg;
    public Sprite[] Arr_Img_stars;
    public Text ConentTxt;
    public Transform CenterTrans;
    sbyte sby_starStep;
    float f_starTimer;
    byte by_contentStep;
    float f_contentTimer;

    static ShopConnect _instance;

    public static ShopConnect Instance { get { return _instance; } }

    // Use this for initialization
    void Start()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartConnect()
    {
        sby_starStep = 0;
        InvokeRepeating("StartAing", 0.0f, 0.02f);
        InvokeRepeating("StartContent", 0.0f, 0.02f);
        CenterTrans.localPosition = Vector3.zero;
        BackObj.SetActive(true);
    }

    //连接中的动画
    void StartAing()
    {
        // Adds 0.11 per 0.02 s tick, so the sprite changes every 10 ticks, about every 0.2 s.
        f_starTimer += 0.11f;
        if(f_starTimer >= 1.0f)
        {
            sby_starStep++;
            StarImg.sprite = Arr_Img_stars[sby_starStep];
            // Setting -1 makes the next increment land on 0, so frames 0 to 6 loop and
            // Arr_Img_stars needs at least seven sprites.
            if (sby_starStep >= 6)
                sby_starStep = -1;
            f_starTimer = 0.0f;
        }
    }

    void StartContent()
    {
        // Adds 0.09 per tick, so a step happens every 12 ticks (about 0.24 s). Each step shows one
        // more character of the text, and after step 4 the counter returns to 0.
        f_contentTimer += 0.09f;
        if(f_contentTimer>=1.0f)
        {
            by_contentStep++;
            switch(by_contentStep)
            {
                case 1:
                    ConentTxt.text = "正";
                    break;
                case 2:
                    ConentTxt.text = "正在";
                    break;
                case 3:
                    ConentTxt.text = "正在连";
                    break;
                case 4:
                    ConentTxt.text = "正在连接";
                    break;
            }
            f_contentTimer = 0.0f;
            if (by_contentStep == 4)
                by_contentStep = 0;
        }
    }

    public void ConnectSuccess()
    {
        Invoke("WaitSuccess", 2.0f);
    }

    void WaitSuccess()
    {
        MovePos();
    }

    void DestoryRec()
    {
        CancelInvoke("StartAing");
        Destroy(gameObject);
    }

    public void ConnectFailed()
    {
        MovePos();
        SystemMessage.Instance.SetMessage("提示", "连接超时", "", new SystemMsgHandler(FailedRe));
    }

    public void Cancel()
    {
        MovePos();
    }

    void WaitFailed()
    {
        CancelInvoke("StartContent");
        ConentTxt.text = "连接超时";
        Invoke("MovePos", 1.0f);
    }

    void MovePos() {
        BackObj.SetActive(false);
        CancelInvoke("StartAing");
        CancelInvoke("StartContent");
        // Moving the panel to y 3000 hides it without deactivating the object.
        CenterTrans.localPosition = new Vector3(0.0f, 3000.0f, 0.0f);
    }

    void FailedRe()
    {
    }
}
