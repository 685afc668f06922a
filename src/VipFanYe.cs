/*
 * Page-turn arrow for the VIP panel. Press and release play the Press and Normal animations. A
 * click moves VipPanel.byLevel one step, refills whichever of the two VipContent pages is not at x
 * = 0, parks it 997 units to one side and hands the slide to VipPanel through offset and
 * StartToMove. Clicks are ignored while bIsContMoving is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VipFanYe : MonoBehaviour, IPointerDownHandler,IPointerUpHandler, IPointerClickHandler
{
    //1 Left, otherwise Right
    public byte byWitchDir;
    public Animation _animation;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Click()
    {
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (VipPanel.Instance.bIsContMoving)
        {
            return;
        }
        // byWitchDir 1 steps to the previous level, any other value to the next.
        if (byWitchDir == 1)
        {
            if (VipPanel.Instance.byLevel - 1 >= 0)
            {
                VipPanel.Instance.byLevel--;
                // The page at x = 0 is the one on screen, so the other one is reused; SetValue
                // fills it before it is moved into its start position.
                if (VipPanel.Instance.arr_VipContents[0].transform.localPosition.x != 0)
                {
                    StartCoroutine(VipPanel.Instance.arr_VipContents[0].SetValue(VipPanel.Instance.byLevel));
                    VipPanel.Instance.arr_VipContents[0].transform.localPosition = new Vector3(997, 0, 0);
                }
                else
                {
                    StartCoroutine(VipPanel.Instance.arr_VipContents[1].SetValue(VipPanel.Instance.byLevel));
                    VipPanel.Instance.arr_VipContents[1].transform.localPosition = new Vector3(997, 0, 0);
                }
                VipPanel.Instance.offset = -997;
                VipPanel.Instance.StartToMove();
            }
        }
        else
        {
            // The upper bound is the number of VipJson entries; with 8 entries, byLevel stops at
            // 7.
            if (VipPanel.Instance.byLevel + 1 < VipPanel.Instance.VipJson.Count)
            {
                VipPanel.Instance.bIsContMoving = true;
                VipPanel.Instance.byLevel++;
                if (VipPanel.Instance.arr_VipContents[0].transform.localPosition.x != 0)
                {
                    StartCoroutine(VipPanel.Instance.arr_VipContents[0].SetValue(VipPanel.Instance.byLevel));
                    VipPanel.Instance.arr_VipContents[0].transform.localPosition = new Vector3(-997, 0, 0);
                }
                else
                {
                    StartCoroutine(VipPanel.Instance.arr_VipContents[1].SetValue(VipPanel.Instance.byLevel));
                    VipPanel.Instance.arr_VipContents[1].transform.localPosition = new Vector3(-997, 0, 0);
                }
                VipPanel.Instance.offset = 997;
                VipPanel.Instance.StartToMove();
            }
        }
    }
}
