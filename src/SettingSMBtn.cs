/*
 * Sends the text in m_InputField, together with the role name, as feedback by HTTP POST to the
 * feedback path on the web server. Empty text is rejected. Sends are spaced at least 300 seconds
 * apart using a timestamp kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingSMBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public Animation _animation;
    public InputField m_InputField;

    void Start()
    {
    }

    void OnEnable()
    {
        // Each time the panel is shown, the field starts empty.
        if (m_InputField)
        {
            m_InputField.text = string.Empty;
        }
    }

    public void Click()
    {
        if (string.IsNullOrEmpty(m_InputField.text))
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "请输入反馈内容！");
            return;
        }

        string time = PlayerPrefs.GetString("sendTicklingTime");
        if (!string.IsNullOrEmpty(time))
        {
            long iTime = long.Parse(time);
            // For example, with the last send at 1000 and now at 1120, 120 is less than 300, so
            // the message shows 180 seconds left.
            if (Util.GetTimeStamp() - iTime < 300)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "发送间隔限制，剩余时间：" + (300 - (Util.GetTimeStamp() - iTime)) + "秒");
                return;
            }
        }

        // The time is saved before the request goes out, so a send that never gets an answer still
        // starts the wait.
        PlayerPrefs.SetString("sendTicklingTime", Util.GetTimeStamp().ToString());

        // RequestHttp.data is reached statically and may still hold fields from an earlier
        // request, so it is cleared first.
        RequestHttp.data.Clear();
        RequestHttp.data.Add("nickname", GameMain.m_RoleData.Name);
        RequestHttp.data.Add("content", m_InputField.text);
        StartCoroutine(RequestHttp.Post(CurrentBundleVersion.webServerIp + "feedback/?sign=" + Util.CreatSign(), delegate(string text)
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "反馈成功！");
            if (m_InputField)
            {
                m_InputField.text = string.Empty;
            }
        }));
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

}
