/*
 * Shows one mission row: SetCont fills the title and count, and StartBig pops the count text from
 * zero to 1.2 scale, then settles it to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipUpMissionCont : MonoBehaviour {

    //挑战值
    public Text AddCountTxt;
    //Title
    public Text Arr_Title;
    //动画计时
    float f_timer;

	void Start () {
	}
	
	void Update () {
	}

    //赋值
    public void SetCont(string title, string count)
    {
        Arr_Title.gameObject.SetActive(true);
        AddCountTxt.text = "+" + count;
        // Width grows 22 units per character, so a 5-character title is 110 wide; height is kept.
        Arr_Title.rectTransform.sizeDelta = new Vector2(22 * title.Length, Arr_Title.rectTransform.sizeDelta.y);
        Arr_Title.text = title;
    }
    
    //开启变大动画
    public void StartBig()
    {
        f_timer = 0;
        InvokeRepeating("Big", 0, 0.02f);
    }
    void Big()
    {
        f_timer += 0.1f;
        // Steps of 0.1 every 0.02 s make each phase last roughly 0.2 s.
        AddCountTxt.transform.localScale = new Vector3(Mathf.Lerp(0f, 1.2f, f_timer), Mathf.Lerp(0f, 1.2f, f_timer), 1);
        if (f_timer >= 1)
        {
            f_timer = 0;
            // Small starts before Big is cancelled; both share f_timer, which is reset just above.
            InvokeRepeating("Small", 0, 0.02f);
            CancelInvoke("Big");
        }
    }

    //开启变小动画
    void Small()
    {
        f_timer += 0.1f;
        AddCountTxt.transform.localScale = new Vector3(Mathf.Lerp(1.2f,1f, f_timer), Mathf.Lerp(1.2f, 1f, f_timer), 1);
        if (f_timer >= 1)
        {
            f_timer = 0;
            CancelInvoke("Small");
        }
    }
}
