/*
 * One scrolling comment. SetContent places it, tints the text by its good count and starts Move
 * every 0.02 s, which shifts the comment left by its speed each step. When it crosses its spawn
 * line, it frees its row and asks WordCanvas once for the next comment on that row. When it passes
 * the left exit, it returns itself to the pool and stops. Hide does that return at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WordMessage : MonoBehaviour, IPointerClickHandler
{
    public Text MessageTxt;
    private int i_moveDis;
    private int i_newCreatePos;
    private int i_selfLenegh; //字符串长度一半
    private bool b_hasCreate = false;
    private byte by_witchLayer;
    private float f_speed; //用于方法使用
    
    #region Mono
    void Start()
    {

    }

    void Update()
    {

    }

	public void OnPointerClick(PointerEventData eventData)
    {
    }
    #endregion

    #region MyMethod
    //CreateMes
    public void SetContent(string content, int length, Vector3 pos, byte layer,short good ,float speed)
    {
        // Tint by good: 50 or less stays plain, while 51-300, 301-600 and above 600 each get a
        // different rich-text color tag.
        f_speed = speed;
        if (good <= 50)
        {
            MessageTxt.text = content;
        }
        else if (good <= 300)
        {
            MessageTxt.text = "<color=#F0EBA5>" + content + "</color>";
        }
        else if (good <= 600)
        {
            MessageTxt.text = "<color=#8EF3F9>" + content + "</color>";
        }
        else
        {
            MessageTxt.text = "<color=#FE4040>" + content + "</color>";
        }
        by_witchLayer = layer;
        // Integer math on screen width 1280 and width 150: self length 170, exit at -(640+170+200)
        // = -1010, spawn line at (1280-170)/2 = 555.
        i_selfLenegh = length + 20;
        i_moveDis = (Screen.width / 2 + i_selfLenegh + 200) * -1;
        i_newCreatePos = (Screen.width - i_selfLenegh) / 2;
        MessageTxt.rectTransform.sizeDelta = new Vector2(length, 50);
        transform.localPosition = pos;
        // Reset so a reused item can chain a follower again.
        b_hasCreate = false;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        
        InvokeRepeating("Move", 0f, 0.02f);

    }

    private void Move()
    {
        //暂停弹幕
        if (WordCanvas.Instance.IsPuase || !WordCanvas.Instance.bOpenWord)
            return;
        transform.localPosition -= new Vector3(f_speed, 0, 0);
        if (transform.localPosition.x <= i_newCreatePos)
        {
            //第一次创建才会调用
            if (!b_hasCreate && WordCanvas.Instance.ListWordCount() > 0 && WordCanvas.Instance.bOpenWord)
            {
                // Frees the row before calling the spawner, which sets it busy again after placing
                // the follower.
                WordCanvas.Instance.dicMesRow[by_witchLayer] = true;
                if (WordCanvas.Instance.listPlayerWord.Count == 0)
                {
                    WordCanvas.Instance.MesCreateMessage(by_witchLayer, f_speed, transform.localPosition.x);
                }
                else
                {
                    WordCanvas.Instance.CreateSendMessage(by_witchLayer, f_speed, transform.localPosition.x);
                }
                    
                // Allows only one follower per pass across the screen.
                b_hasCreate = true;
            }
            if (transform.localPosition.x <= i_moveDis)
            {
                //此时弹幕已经消失
                if (!b_hasCreate && WordCanvas.Instance.ListWordCount() == 0)
                {
                    WordCanvas.Instance.dicMesRow[by_witchLayer] = true;
                }
                b_hasCreate = true;
                // Back into the pool, and stepping stops until the next SetContent.
                WordCanvas.Instance.List_UnUseMes.Add(this);
                WordCanvas.Instance.List_UseMes.Remove(this);
                CancelInvoke("Move");
            }
        }
    }

    /// <summary>
    /// Parks the item off screen at (1000, 1000) and deactivates it; SetContent reactivates it on
    /// reuse.
    /// </summary>
    public void Hide()
    {
        WordCanvas.Instance.List_UseMes.Remove(this);
        WordCanvas.Instance.List_UnUseMes.Add(this);
        transform.localPosition = new Vector3(1000, 1000, 0);
        CancelInvoke("Move");
        gameObject.SetActive(false);
    }
    #endregion
}
