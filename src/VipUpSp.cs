/*
 * Holds a background image and title and content text arrays; no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipUpSp : MonoBehaviour {

    //加速背景条
    public Image BackBoardImg;
    //特效--文字
    public Text[] arr_ShowTitle;
    //特效--内容
    public Text[] arr_ShowCont;

	void Start () {
    }
	
	void Update () {
	}
}
