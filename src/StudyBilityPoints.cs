/*
 * Applies up to three pending reward pairs to the player's four stored ability values and redraws
 * their counters and fill bars. GetValue only stores the (type, amount) pairs. SetValue later adds
 * each amount to the stat its type selects, clamps the result to 0..999, writes it to the matching
 * Text and Image, and then calls GetPay on every study mission in StudyPanel. The pairs wait in
 * private fields between the two calls, so SetValue applies whatever GetValue last stored, or
 * zeros if it was never called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 学习的二级界面
/// </summary>
public class StudyBilityPoints : MonoBehaviour
{


    /// <summary>
    /// Indexed by ability type minus one, so type 1 uses element 0 and type 4 uses element 3; at
    /// least four entries are needed.
    /// </summary>
    public Text[] arr_value;            //四种能力的计数
    /// <summary>
    /// Uses the same index order as arr_value; SetValue sets each fillAmount from the stat and
    /// never leaves it below 0.2.
    /// </summary>
    public Image[] arr_rateImg;         //四种能力的百分比

    /// <summary>
    /// Values 1 to 4 select wh, ys, tn and rz in that order; type1 and type2 use the same mapping.
    /// </summary>
    private byte type;                   //学习属性的类型
    private byte type1;                   //作业属性的类型
    private byte type2;                   //工作属性的类型
    /// <summary>
    /// Signed, so a negative reward lowers the stat; the clamp in SetValue keeps the result at 0 or
    /// above.
    /// </summary>
    private int value;                  //学习属性的奖励
    private int value1;                  //作业属性的奖励
    private int value2;                  //工作属性的奖励
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 增加学习属性
    /// </summary>
    public void GetValue(byte theT, int theV, byte theT1, int theV1, byte theT2, int theV2)
    {
        // Only caches the three pairs; no stat or UI changes until SetValue runs. Calling GetValue
        // twice before that replaces the earlier pairs rather than adding to them.
        type = theT;
        type1 = theT1;
        type2 = theT2;
        value = theV;
        value1 = theV1;
        value2 = theV2;
    }

    /// <summary>
    /// 二级界面关闭时刷新界面
    /// </summary>
    public void SetValue()
    {
        // The first pair is applied even when its value is zero, which still refreshes that stat's
        // text and bar. Its type must be 1 to 4, because the floor check after the switch indexes
        // type - 1 whether or not a case matched.
        switch (type)
        {
            case 1:
                // The reward is narrowed to short before adding, so amounts outside the short
                // range wrap instead of being clamped.
                GameMain.m_RoleData.BinaryData.wh_value += (short)value;
                // Clamped after adding: a stat of 990 with a reward of 20 becomes 1010 and is cut
                // to 999; a stat of 5 with a reward of -8 becomes -3 and is raised to 0.
                if (GameMain.m_RoleData.BinaryData.wh_value > 999)

                {
                    GameMain.m_RoleData.BinaryData.wh_value = 999;
                }
                else if (GameMain.m_RoleData.BinaryData.wh_value < 0)
                {
                    GameMain.m_RoleData.BinaryData.wh_value = 0;
                }
                arr_value[type - 1].text = GameMain.m_RoleData.BinaryData.wh_value.ToString();
                // Bar length is the clamped stat times StudyPanel's PerBility, read at this
                // moment, so the bar follows the stored total rather than the reward amount.
                arr_rateImg[type - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.wh_value;
                break;
            case 2:
                GameMain.m_RoleData.BinaryData.ys_value += (short)value;
                if (GameMain.m_RoleData.BinaryData.ys_value > 999)
                {
                    GameMain.m_RoleData.BinaryData.ys_value = 999;
                }
                else if (GameMain.m_RoleData.BinaryData.ys_value < 0)
                {
                    GameMain.m_RoleData.BinaryData.ys_value = 0;
                }
                arr_value[type - 1].text = GameMain.m_RoleData.BinaryData.ys_value.ToString();
                arr_rateImg[type - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.ys_value;
                break;
            case 3:
                GameMain.m_RoleData.BinaryData.tn_value += (short)value;
                if (GameMain.m_RoleData.BinaryData.tn_value > 999)
                {
                    GameMain.m_RoleData.BinaryData.tn_value = 999;
                }
                else if (GameMain.m_RoleData.BinaryData.tn_value < 0)
                {
                    GameMain.m_RoleData.BinaryData.tn_value = 0;
                }
                arr_value[type - 1].text = GameMain.m_RoleData.BinaryData.tn_value.ToString();
                arr_rateImg[type - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.tn_value;
                break;
            case 4:
                GameMain.m_RoleData.BinaryData.rz_value += (short)value;
                if (GameMain.m_RoleData.BinaryData.rz_value > 999)
                {
                    GameMain.m_RoleData.BinaryData.rz_value = 999;
                }
                else if (GameMain.m_RoleData.BinaryData.rz_value < 0)
                {
                    GameMain.m_RoleData.BinaryData.rz_value = 0;
                }
                arr_value[type - 1].text = GameMain.m_RoleData.BinaryData.rz_value.ToString();
                arr_rateImg[type - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.rz_value;
                break;
        }
        // Gives the updated bar a minimum visible length of 0.2, including when the stat is 0.
        if (arr_rateImg[type - 1].fillAmount < 0.2f)
        {
            arr_rateImg[type - 1].fillAmount = 0.2f;
        }

        // The second and third pairs are skipped when their amount is zero, so an unused slot can
        // carry any type.
        if (value1 != 0)
        {
            // If type1 equals type, the same stat receives both rewards in turn, each clamped
            // separately: 995 with +10 and then -5 gives 999 and then 994, not 1000 clamped to
            // 999.
            switch (type1)
            {
                case 1:
                    GameMain.m_RoleData.BinaryData.wh_value += (short)value1;
                    if (GameMain.m_RoleData.BinaryData.wh_value > 999)
                    {
                        GameMain.m_RoleData.BinaryData.wh_value = 999;
                    }
                    else if (GameMain.m_RoleData.BinaryData.wh_value < 0)
                    {
                        GameMain.m_RoleData.BinaryData.wh_value = 0;
                    }
                    arr_value[type1 - 1].text = GameMain.m_RoleData.BinaryData.wh_value.ToString();
                    arr_rateImg[type1 - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.wh_value;
                    break;
                case 2:
                    GameMain.m_RoleData.BinaryData.ys_value += (short)value1;
                    if (GameMain.m_RoleData.BinaryData.ys_value > 999)
                    {
                        GameMain.m_RoleData.BinaryData.ys_value = 999;
                    }
                    else if (GameMain.m_RoleData.BinaryData.ys_value < 0)
                    {
                        GameMain.m_RoleData.BinaryData.ys_value = 0;
                    }
                    arr_value[type1 - 1].text = GameMain.m_RoleData.BinaryData.ys_value.ToString();
                    arr_rateImg[type1 - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.ys_value;
                    break;
                case 3:
                    GameMain.m_RoleData.BinaryData.tn_value += (short)value1;
                    if (GameMain.m_RoleData.BinaryData.tn_value > 999)
                    {
                        GameMain.m_RoleData.BinaryData.tn_value = 999;
                    }
                    else if (GameMain.m_RoleData.BinaryData.tn_value < 0)
                    {
                        GameMain.m_RoleData.BinaryData.tn_value = 0;
                    }
                    arr_value[type1 - 1].text = GameMain.m_RoleData.BinaryData.tn_value.ToString();
                    arr_rateImg[type1 - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.tn_value;
                    break;
                case 4:
                    GameMain.m_RoleData.BinaryData.rz_value += (short)value1;
                    if (GameMain.m_RoleData.BinaryData.rz_value > 999)
                    {
                        GameMain.m_RoleData.BinaryData.rz_value = 999;
                    }
                    else if (GameMain.m_RoleData.BinaryData.rz_value < 0)
                    {
                        GameMain.m_RoleData.BinaryData.rz_value = 0;
                    }
                    arr_value[type1 - 1].text = GameMain.m_RoleData.BinaryData.rz_value.ToString();
                    arr_rateImg[type1 - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.rz_value;
                    break;
            }
            if (arr_rateImg[type1 - 1].fillAmount < 0.2f)
            {
                arr_rateImg[type1 - 1].fillAmount = 0.2f;
            }
        }

        // Follows the same steps as the second pair and runs after it, so with matching types it
        // builds on the value already clamped there.
        if (value2 != 0)
        {
            switch (type2)
            {
                case 1:
                    GameMain.m_RoleData.BinaryData.wh_value += (short)value2;
                    if (GameMain.m_RoleData.BinaryData.wh_value > 999)
                    {
                        GameMain.m_RoleData.BinaryData.wh_value = 999;
                    }
                    else if (GameMain.m_RoleData.BinaryData.wh_value < 0)
                    {
                        GameMain.m_RoleData.BinaryData.wh_value = 0;
                    }
                    arr_value[type2 - 1].text = GameMain.m_RoleData.BinaryData.wh_value.ToString();
                    arr_rateImg[type2 - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.wh_value;
                    break;
                case 2:
                    GameMain.m_RoleData.BinaryData.ys_value += (short)value2;
                    if (GameMain.m_RoleData.BinaryData.ys_value > 999)
                    {
                        GameMain.m_RoleData.BinaryData.ys_value = 999;
                    }
                    else if (GameMain.m_RoleData.BinaryData.ys_value < 0)
                    {
                        GameMain.m_RoleData.BinaryData.ys_value = 0;
                    }
                    arr_value[type2 - 1].text = GameMain.m_RoleData.BinaryData.ys_value.ToString();
                    arr_rateImg[type2 - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.ys_value;
                    break;
                case 3:
                    GameMain.m_RoleData.BinaryData.tn_value += (short)value2;
                    if (GameMain.m_RoleData.BinaryData.tn_value > 999)
                    {
                        GameMain.m_RoleData.BinaryData.tn_value = 999;
                    }
                    else if (GameMain.m_RoleData.BinaryData.tn_value < 0)
                    {
                        GameMain.m_RoleData.BinaryData.tn_value = 0;
                    }
                    arr_value[type2 - 1].text = GameMain.m_RoleData.BinaryData.tn_value.ToString();
                    arr_rateImg[type2 - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.tn_value;
                    break;
                case 4:
                    GameMain.m_RoleData.BinaryData.rz_value += (short)value2;
                    if (GameMain.m_RoleData.BinaryData.rz_value > 999)
                    {
                        GameMain.m_RoleData.BinaryData.rz_value = 999;
                    }
                    else if (GameMain.m_RoleData.BinaryData.rz_value < 0)
                    {
                        GameMain.m_RoleData.BinaryData.rz_value = 0;
                    }
                    arr_value[type2 - 1].text = GameMain.m_RoleData.BinaryData.rz_value.ToString();
                    arr_rateImg[type2 - 1].fillAmount = StudyPanel.Instance.PerBility * GameMain.m_RoleData.BinaryData.rz_value;
                    break;
            }
            if (arr_rateImg[type2 - 1].fillAmount < 0.2f)
            {
                arr_rateImg[type2 - 1].fillAmount = 0.2f;
            }
        }

        // Runs once, after all three pairs have been applied, so each mission's GetPay is called
        // with the stats already changed.
        for (var i = 0; i < StudyPanel.Instance.StudyMissionsScript.List_SM.Count; i++)
        {
            StudyPanel.Instance.StudyMissionsScript.List_SM[i].GetPay();
        }
    }
}
