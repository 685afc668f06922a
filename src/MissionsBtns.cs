/*
 * Shows one of a task's four action buttons at a time and starts a BigScale effect on request.
 */
using UnityEngine;

public class MissionsBtns : MonoBehaviour
{
    public GameObject GetRewardBtn;
    public GameObject StartWorkBtn;
    public GameObject ImmiditlyBtn;
    public GameObject StartWorkGreyBtn;
    public BigScale BigScaleScript;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetBtn(byte state)
    {
        // All four are hidden first, so a state outside 0–3 leaves none visible: 0 start, 1
        // immediate, 2 reward, 3 greyed start.
        GetRewardBtn.SetActive(false);
        StartWorkBtn.SetActive(false);
        ImmiditlyBtn.SetActive(false);
        StartWorkGreyBtn.SetActive(false);

        switch (state)
        {
            case 0:
                StartWorkBtn.SetActive(true);
                break;
            case 1:
                ImmiditlyBtn.SetActive(true);
                break;
            case 2:
                GetRewardBtn.SetActive(true);

                // Entering the reward state releases bIsImi, which blocks MissionImBtn and
                // MissionReturn.Click.
                MissionPanel.Instance.MissionsScript.bIsImi = false;

                break;
            case 3:
                StartWorkGreyBtn.SetActive(true);
                break;
        }
    }

    public void StartBig()
    {
        BigScaleScript.StartBig();
    }
}
