/*
 * Start button of the detail view; Click, not the empty OnPointerClick, is the entry point. It
 * sends the chosen girl's id in a player-info packet and sets Commons.bIsPRecon. When
 * Commons.isDelayToLogin is set, it also runs Commons.Instance.DelayToLogin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GirlStartGameBt : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{

    public Animation _animation;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    //按下放大
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    //按起变大
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    //点击
    public void OnPointerClick(PointerEventData eventData)
    {

    }
    public void Click()
    {
        StartCoroutine(LoadGame());
    }
    

    private IEnumerator LoadGame()
    {
        yield return StartCoroutine(LoadGameMainCamera());
    }
    private static IEnumerator LoadGameMainCamera()
    {
        ProtoLogin.CTS_PlayerInfo packet = new ProtoLogin.CTS_PlayerInfo();
        // The id comes from the shared moving card, which ToMove filled with 1001 + order.
        packet.girlid = GirlPanel.Instance.MoveGirlScript.ushGirlId;
        ManagerScript.Instance.m_ClientNetwork.Send(packet, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_PlayerInfo);
        Commons.bIsPRecon = true;
        if (Commons.isDelayToLogin)
        {
            Commons.Instance.DelayToLogin();
        }
        // All work happens before this yield, so LoadGame ends one frame later.
        yield return null;
    }
}
