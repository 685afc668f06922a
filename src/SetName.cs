/*
 * Lets the player choose a character name. Start fills the field with a random first name plus a
 * second name from the local database and points the canvas at SystemCamera. The confirm button
 * validates the text and then sends a set-name request to the server. Validation stops at the
 * first failing check and shows its message in TintText.
 */
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using ProtoLogin;
using UnityEngine;
using UnityEngine.UI;

public class SetName : MonoBehaviour
{
    public Text TintText;
    public InputField InputField_;
    public Animation _animation;
    public Canvas _SelfCanvas;
    void Start()
    {
        RandName();
        _SelfCanvas.worldCamera = GameObject.Find("SystemCamera").GetComponent<Camera>();
    }

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    public void OnClickButton()
    {
        if (InputField_.text == string.Empty)
        {
            TintText.gameObject.SetActive(true);
            TintText.text = "*名字不能为空*";
            return;
        }
        // Rejects the name if it contains any shield_font entry as a substring, checking every row
        // until one matches.
        var reader = SqLiteConnector.Instance.ExecuteQuery("select * from shield_font");
        while (reader.Read())
        {
            var db_name = reader.GetString(reader.GetOrdinal("name"));
            if (InputField_.text.Contains(db_name))
            {
                TintText.gameObject.SetActive(true);
                TintText.text = "*名字中存在屏蔽词组*";
                return;
            }
        }
        // Allows only characters from 一 through 龥, ASCII letters, digits and underscore, with at
        // least one character.
        var regex = new Regex(@"^[一-龥A-Za-z0-9_]+$");
        if (!regex.IsMatch(InputField_.text))
        {
            TintText.gameObject.SetActive(true);
            TintText.text = "*名字存在非法字符*";
            return;
        }
        CTS_PlayerSetName ctspname = new CTS_PlayerSetName();
        ctspname.name = InputField_.text;
        ManagerScript.Instance.m_ClientNetwork.Send(ctspname, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_PlayerSetName);
    }

    public void RandName()
    {
        // Each query picks one random row, so both tables must be non-empty for Read to return a
        // name.
        var reader = SqLiteConnector.Instance.ExecuteQuery("SELECT name FROM firstname ORDER BY RANDOM() limit 1");
        reader.Read();
        var firstname = reader.GetString(reader.GetOrdinal("name"));
        reader = SqLiteConnector.Instance.ExecuteQuery("SELECT name FROM secondname ORDER BY RANDOM() limit 1");
        reader.Read();
        var secondname = reader.GetString(reader.GetOrdinal("name"));
        InputField_.text = string.Format("{0}{1}", firstname, secondname);
    }

    public void JumpOut()
    {
        _animation.Play("JumpOut");
    }
}
