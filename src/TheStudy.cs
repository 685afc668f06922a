/*
 * Cost dialog for a chosen mission. PayStudy fills the gem, time and reward labels and shows how
 * many normal studies remain. IsTip shows or hides the gem shortage label and sets its message.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheStudy : MonoBehaviour
{
    public Text _gemTipText;
    public Text _payGemText;
    public Text _tipText;
    public Text _timeCostText;
    public Text _moenyCostText;

    public Text _normalCountTxt;

    public Transform PerfectBtnTrans;
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 设置为支付学习
    /// </summary>
    /// <param name="pay">付费数量</param>
    /// <param name="timeCost">花费时间</param>
    /// <param name="moeny">获得的金币</param>
    public void PayStudy(string pay, string timeCost, string moeny)
    {
        //设置，然后完成时再使用减去，如果是在学习时完美完成，无需清零
        StudyPanel.Instance.StudyMissionsScript.iImmAddMissPay = System.Convert.ToInt32(pay);
        // pay must be a whole-number string, because Convert.ToInt32 above throws otherwise.
        // StudySSBtn passes the mission's shPerfectGem.
        _payGemText.text = pay;
        _timeCostText.text = "花费: " + timeCost;
        _moenyCostText.text = "花费: " + moeny;
        SetStudyTime();
    }

    /// <summary>
    /// 显示宝石不足标签
    /// </summary>
    public void IsTip(bool tip,string tipContent)
    {
        if (tip)
        {
            _gemTipText.enabled = true;
        }
        else
        {
            _gemTipText.enabled = false;
        }
        _tipText.text = tipContent;
    }

    private void SetStudyTime()
    {
        // Uses the remaining count, so it reflects the VIP limit that JumpOut last loaded.
        _normalCountTxt.text = "普通学习(" + StudyPanel.Instance.VipNSutdyCount + "次)";
    }
}
