/*
 * Scene-loading bar. Once it receives an AsyncOperation through the EventID.Loading event, it
 * shows that operation's progress every frame as a fill, a percentage label and a moving star
 * marker. It listens for the event only while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class Loading : MonoBehaviour
{
    public Image load_yellow;
    public Text load_text;
    public Transform loadingstar;
    private AsyncOperation async;
    private bool isLoading = false;


    public void SetLoading(string text, float progress)
    {
        load_yellow.fillAmount = progress;
        load_text.text = string.Format("{0}{1:P0}", text, progress);


        Vector3 pos = loadingstar.localPosition;
        // Maps a fill of 0..1 to x from -580 to 394; for example, half progress puts the star at
        // -580 + 487 = -93.
        pos.x = -580 + 974 * load_yellow.fillAmount;
        loadingstar.localPosition = pos;

    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.AddEventListener(EventID.Loading, EventLoading);
    }

    void EventLoading(params object[] obj)
    {
        async = obj[0] as AsyncOperation;
        isLoading = true;
    }

    void OnDisable()
    {
        isLoading = false;
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.Loading, EventLoading);
    }

    void Update()
    {
        if(isLoading==true)
        {
            if(async!=null)
            {
                SetLoading("正在加载资源", async.progress);
            }
        }
    }
}
