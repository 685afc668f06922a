/*
 * Pop-in animation: StartBig grows ScaleTrans from 0 to 1.1 and then settles it back to 1, in two
 * InvokeRepeating phases that share f_timer.
 */
using UnityEngine;

public class PayGuildPanel : MonoBehaviour
{
    public Transform ScaleTrans;
    float f_timer;

	void Start () {
	
	}
	void Update () {
	
	}

    public void StartBig()
    {
        InvokeRepeating("Biging", 0f, 0.02f);
    }

    void Biging()
    {
        // A step of 0.07 takes 15 ticks of 0.02 s to reach 1.05, and Lerp clamps that to the full
        // 1.1.
        f_timer += 0.07f;
        ScaleTrans.localScale = new Vector3(Mathf.Lerp(0f, 1.1f, f_timer), Mathf.Lerp(0f, 1.1f, f_timer), 1f);
        if (f_timer >= 1f)
        {
            f_timer = 0f;
            InvokeRepeating("Biging2", 0f, 0.02f);
            CancelInvoke("Biging");
        }
    }
    void Biging2()
    {
        // The step is twice as large here, so the settle phase takes 8 ticks (1.12) against 15 for
        // the growth phase.
        f_timer += 0.14f;
        ScaleTrans.localScale = new Vector3(Mathf.Lerp(1.1f, 1f, f_timer), Mathf.Lerp(1.1f, 1f, f_timer), 1f);
        if (f_timer >= 1f)
        {
            CancelInvoke("Biging2");
        }
    }
}
