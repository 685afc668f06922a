/*
 * Tip panel whose visibility is the active state of its own GameObject, mirrored in b_isShow and
 * read through IsShow. Its text comes either directly through SetContent or from a per-girl SQLite
 * table of descriptions.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class MemoryTipPanel : MonoBehaviour {

    #region 本地――非静态――变量

    private bool b_isShow;
    #endregion

    #region 共有――非静态――变量

    public Text ContentTxt;//文本
    #endregion

    #region 本地――非静态――方法

    #endregion

    #region 共有――非静态――方法
    void Start()
    {
      
    }

    void Update()
    {

    }

    public void SetContent(string content)
    {
        ContentTxt.text = content;
        ShowTip();
    }

    /// <summary>
    /// Reads the row with id = order from table scdescribe followed by 1001 + byNowGirlOrder, so
    /// girl order 2 reads scdescribe1003. The tip shows only when the text is longer than 2
    /// characters; a shorter text or no row hides it.
    /// </summary>
    public void SetLockContent(int order)
    {
       SqliteDataReader mSqliteDataReader = SqLiteConnector.Instance.ExecuteQuery("select describe from scdescribe" + (1001 + MemoryPanel.Instance.byNowGirlOrder) + " where id = "+order);
       if (mSqliteDataReader.Read())
       {
           string content = mSqliteDataReader.GetString(mSqliteDataReader.GetOrdinal("describe"));

           ContentTxt.text = content;
           if (content.Length>2)
           {
             ShowTip(); 
           }
           else
           {
             NotShowTip();  
           }
           
       }
       else
       {
           NotShowTip();  
       }
    }

    public void ShowTip()
    {
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        b_isShow = true;
    }

    public void NotShowTip()
    {
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
        b_isShow = false;
    }

    /// <summary>
    /// Same lookup, but with GameMain.m_GirlBinaryData.GirlId as the table suffix; returns an empty
    /// string when no row matches and leaves the panel unchanged.
    /// </summary>
    public string GetDes(int order)
    {
        SqliteDataReader mSqliteDataReader = SqLiteConnector.Instance.ExecuteQuery("select describe from scdescribe" + GameMain.m_GirlBinaryData.GirlId + " where id = " + order);
        if (mSqliteDataReader.Read())
        {
            string content = mSqliteDataReader.GetString(mSqliteDataReader.GetOrdinal("describe"));
            return content;
        }
        return string.Empty;
    }

    #endregion

    public bool IsShow 
    {
        get { return b_isShow; }
    }
}
