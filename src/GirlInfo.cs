/*
 * Shows the current girl's affection progress as a photo, a feeling/maximum text, a fill bar and a
 * capped percentage. The maximum comes from the role_grow_up row whose level equals the girl's
 * Day. Start loads the photo first, OnEnable refreshes the numbers whenever the panel reappears,
 * and the shared Commons.bGirlHeadChange flag makes UpDataUI reload the photo once.
 */
using Mono.Data.Sqlite;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GirlInfo : MonoBehaviour
{
    public RawImage photo1;
    public Text value1;
    public Text percentvalue1;
    public Image percent1;

    private IEnumerator Start()
    {
        // A Day of zero skips all display. The girl's slot is GirlId minus 1001, so id 1001 reads
        // slot 0.
        if (GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day == 0)
            yield break;
        string photo1_path = string.Format("girl{0}_zp_{1}",
            GameMain.m_GirlBinaryData.GirlId,
            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Head);
        bool isload = false;
        UIResourceLoadMgr.LoadAsset_Texture(photo1_path, o => { isload = true; }, photo1);
        // Waits frame by frame until the loader callback sets isload, so the numbers appear only
        // after the photo has loaded.
        while (!isload)
        {
            yield return null;
        }
        var reader =
            SqLiteConnector.Instance.ExecuteQuery("select exp,exp2 from role_grow_up where level = " +
                                                  GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day);
        reader.Read();
        int max_exp = 0;
        // GirlId 1001 reads column exp. Other ids read exp plus (GirlId minus 1000), so 1002 reads
        // exp2.
        if ((GameMain.m_GirlBinaryData.GirlId - 1001) == 0)
            max_exp = reader.GetInt32(reader.GetOrdinal("exp"));
        else
            max_exp = reader.GetInt32(reader.GetOrdinal("exp" + (GameMain.m_GirlBinaryData.GirlId - 1000)));
        value1.text = string.Format("{0}/{1}", GameMain.Girl_Feeling, max_exp);
        var percentvalue = (float)GameMain.Girl_Feeling / (float)max_exp;
        percent1.fillAmount = percentvalue;
        // Only the text is capped. Feeling 150 over max 120 gives 125, shown as 100, and 45 over
        // 120 gives 37.5, truncated to 37.
        percentvalue *= 100f;
        if (percentvalue > 100f)
            percentvalue = 100f;
        percentvalue1.text = ((int)percentvalue).ToString();
        yield return null;
    }

    void OnEnable()
    {
        UpDataUI();
    }

    /// <summary>
    /// 更新主界面中UI显示信息
    /// </summary>
    public void UpDataUI()
    {
        if (GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day == 0)
            return;
        var reader =
            SqLiteConnector.Instance.ExecuteQuery("select exp,exp2 from role_grow_up where level = " +
                                                  GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day);
        reader.Read();
        int max_exp = 0;
        if ((GameMain.m_GirlBinaryData.GirlId - 1001) == 0)
            max_exp = reader.GetInt32(reader.GetOrdinal("exp"));
        else
            max_exp = reader.GetInt32(reader.GetOrdinal("exp" + (GameMain.m_GirlBinaryData.GirlId - 1000)));
        value1.text = string.Format("{0}/{1}", GameMain.Girl_Feeling, max_exp);
        var percentvalue = (float)GameMain.Girl_Feeling / (float)max_exp;
        percent1.fillAmount = percentvalue;
        percentvalue *= 100f;
        if (percentvalue > 100f)
            percentvalue = 100f;
        percentvalue1.text = ((int)percentvalue).ToString();
        // The flag is cleared right after the reload starts, so later refreshes do not reload the
        // photo.
        if (Commons.Instance.bGirlHeadChange)
        {
            StartCoroutine(IEChangeHead());
            Commons.Instance.bGirlHeadChange = false;
        }
    }
    /// <summary>
    /// Reloads the photo from the head index in slot Commons.byGirlOrder and finishes once the load
    /// callback fires.
    /// </summary>
    private IEnumerator IEChangeHead()
    {
        string photo1_path = string.Format("girl{0}_zp_{1}",
            GameMain.m_GirlBinaryData.GirlId,
            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Head);
        bool isload = false;
        UIResourceLoadMgr.LoadAsset_Texture(photo1_path, o => { isload = true; }, photo1);
        while (!isload)
        {
            yield return null;
        }
    }
}
