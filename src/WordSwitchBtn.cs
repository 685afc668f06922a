/*
 * Comment toggle. A click flips bOpenWord at once, then slides SwitchTrans between x = 10 and x =
 * -10, and further clicks are ignored until the slide ends. Opening shows the send objects at the
 * end; closing hides all comments and those objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WordSwitchBtn : MonoBehaviour, IPointerClickHandler
{
    public Transform SwitchTrans;
    float f_timer = 0f;
    bool b_isSwitching = false;
    #region Mono
    void Start()
    {

    }

    void Update()
    {
        
    }

	public void OnPointerClick(PointerEventData eventData)
    {
        if (b_isSwitching) 
        {
            return;
        }
            
        SwitchWord();
    }
    #endregion
    #region MyMethod
    private void SwitchWord()
    {
        if (WordCanvas.Instance.bOpenWord)
        {
            WordCanvas.Instance.bOpenWord = false;
            //左移动
            StartClose();
        }
        else
        {
            WordCanvas.Instance.bOpenWord = true;
            //右移动
            StartOpen();
        }

    }

    private void StartOpen()
    {
        f_timer = 0;
        b_isSwitching = true;
        InvokeRepeating("Openling", 0f, 0.02f);
    }

    private void Openling()
    {
        // 0.05 per 0.02 s step gives 20 steps, about 0.4 s, to finish the lerp.
        f_timer += 0.05f;
        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(10,-10,f_timer), 0, 0);
        if(f_timer >= 1f)
        {
            CancelInvoke("Openling");
            b_isSwitching = false;
            WordCanvas.Instance.ShowSendObj();
        }
    }

    private void StartClose()
    {
        f_timer = 0;
        b_isSwitching = true;
        InvokeRepeating("Closeing", 0f, 0.02f);
    }

    private void Closeing()
    {
        f_timer += 0.05f;
        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(-10, 10, f_timer), 0, 0);
        if (f_timer >= 1f)
        {
            CancelInvoke("Closeing");
            b_isSwitching = false;
            WordCanvas.Instance.HideMes();
            WordCanvas.Instance.NotShowObj();
        }
    }
    #endregion
}
