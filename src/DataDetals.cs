/*
 * Groups the profile rows of the data canvas. Six rows are filled directly by DataCanvas, and the
 * mes array is filled by collected item id. Start shows one-time "new" markers from PlayerPrefs
 * flags.
 */
using UnityEngine;

public class DataDetals : MonoBehaviour
{
    public DataDetal girlName;
    public DataDetal sex;
    public DataDetal birthDay;
    public DataDetal tall;
    public DataDetal weight;
    public DataDetal sanwei;

    /// <summary>
    /// Indexed by the same ids as GirlData.strContent, so it needs at least as many entries as the
    /// largest collected id plus one.
    /// </summary>
    public DataDetal[] mes;

    // Use this for initialization
    void Start () {
        NewTip();
    }

    // Update is called once per frame
    void Update () {

    }

    public void SetMesContent()
    {
        // Only ids the player has collected for the current girl are revealed; the other mes rows
        // keep their existing text.
        for (int i = 0; i < GameMain.m_RoleData.Collect_List[Commons.Instance.byGirlOrder].zl.Count; i++)
        {
            mes[GameMain.m_RoleData.Collect_List[Commons.Instance.byGirlOrder].zl[i].id]._contentText.text = "<color=#E36280FF>" + DataCanvas.Instance.Cls_GirlData.strContent[GameMain.m_RoleData.Collect_List[Commons.Instance.byGirlOrder].zl[i].id] + "</color>";
        }


        // Opening the canvas here means the animation starts only after the collected rows are
        // filled.
        DataCanvas.Instance.JumpOut();
    }

    public void NewTip()
    {
        for (int i = 0; i < mes.Length; i++)
        {
            // The key is "MZL" followed by the girl order and row index; for order 0 and row 3 it
            // is "MZL03".
            if (PlayerPrefs.HasKey("MZL" + Commons.Instance.byGirlOrder + i))
            {
                if (PlayerPrefs.GetInt("MZL" + Commons.Instance.byGirlOrder + i)==1)
                {
                    // Resetting the flag to 0 makes each marker show once; the next Start finds 0
                    // and leaves it hidden.
                    PlayerPrefs.SetInt("MZL" + Commons.Instance.byGirlOrder + i, 0);
                    mes[i].NewTip();
                }
            }
        }
    }

    /// <summary>
    /// Called by DataReturnEvent before the canvas is deactivated, so markers are hidden on
    /// leaving.
    /// </summary>
    public void NotShowNewTip()
    {
        for (int i = 0; i < mes.Length; i++)
        {
            
                mes[i].NotShowNewTip();
            
        }
    }
}
