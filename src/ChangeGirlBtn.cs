using UnityEngine;

/// <summary>
/// 更换女孩按钮
/// </summary>
public class ChangeGirlBtn : MonoBehaviour {
    

    // Use this for initialization
    void Start () {


    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public void OnClick()
    {
        // Flag set before sending so the reply can be handled as a girl change.
        Commons.Instance.bIsChangeGirl = true;

        ProtoLogin.CTS_BackGirlInfo rechange = new ProtoLogin.CTS_BackGirlInfo();

        ManagerScript.Instance.m_ClientNetwork.Send(rechange, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_BackGirlInfo,false);
    }
  

}
