/*
 * Fills the profile texts from PhonePanel's strGirlName, strBirthDay and strXueYuan, with the sex
 * field set to a fixed literal. Call SetGirlInfo after those strings are set.
 */
using UnityEngine;
using UnityEngine.UI;
public class PhoneInfo : MonoBehaviour
{
    public Text nameTxt;

    public Text sexTxt;

    public Text birthDayTxt;

    public Text CollageTxt;

	void Start () {
       
	}
    void Update()
    {

    }

    public void SetGirlInfo()
    {
        nameTxt.text = PhonePanel.Instance.strGirlName;
        sexTxt.text = "女";
        birthDayTxt.text = PhonePanel.Instance.strBirthDay;
        CollageTxt.text = PhonePanel.Instance.strXueYuan;
    }
}
