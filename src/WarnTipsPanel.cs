/*
 * Plays the tip's entry animation with the given text. A nonzero index also moves the tip to that
 * sibling position.
 */
using UnityEngine;

using UnityEngine.UI;

public class WarnTipsPanel : MonoBehaviour
{
    public Text warnText;
    public Animation mAnimation;

    public void ShowTips(string contStr, int mindex = 0)
    {
        mAnimation.Play("WarnTipsIn");
        warnText.text = contStr;

        if (mindex != 0)
        {
            this.transform.SetSiblingIndex(mindex);
        }
    }
}
