using UnityEngine;
using Utility;

/// <summary>
/// Loads the activity user data ("activities") once the activity feature opens: on day 6 of the
/// tutorial (EventID.OpenActivity from MainBtnsCtr) or at start when the player is past it.
/// isUserDataInit tells the main buttons the data is there; they are laid out again then.
/// </summary>
public class ActivityMainCtr : MonoBehaviour
{
    public static bool isUserDataInit;

    void Awake()
    {
        Singleton<EventManager>.Instance.AddEventListener(EventID.OpenActivity, OnOpenActivity);
    }

    void Start()
    {
        if (GameMain.Instance.IsDay6())
        {
            LoadUserData();
        }
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.OpenActivity, OnOpenActivity);
    }

    void OnOpenActivity(params object[] obj)
    {
        LoadUserData();
    }

    void LoadUserData()
    {
        if (isUserDataInit)
        {
            return;
        }
        NetLinkerManager.Http_Get_Bytes_Sign("activities", (jd) =>
        {
            Singleton<ActivityDataManager>.Instance.UpDataActivityData(jd["data"]);
            if (!isUserDataInit)
            {
                isUserDataInit = true;
                if (MainBtnsCtr.Instance != null)
                {
                    MainBtnsCtr.Instance.StartCoroutine(MainBtnsCtr.Instance.ShowBtns(0));
                }
            }
        }, null, 3);
    }
}
