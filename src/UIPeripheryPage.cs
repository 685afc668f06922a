/*
 * Merchandise redemption page. Refresh asks the server how many qualifying purchases and remaining
 * redemptions the player has, and enables the address and order buttons from those counts. Other
 * controls open the shop, the redemption rules popup, the address form or the order list. One
 * button plays a particle effect, then downloads and plays a video, and SetFinish reopens this
 * page when the movie ends.
 */
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class UIPeripheryPage : TTUIPage
{
    GetElement mGetElement;
    public int buy_times;
    public int convert_times;

    public UIPeripheryPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPeripheryPage";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += delegate (GameObject o)
        {
            TTUIPage.ShowPage<UIMoraGameRuleNotice>(RuleTypeEm.Periphery);
        };
        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate (GameObject o)
        {

            Hide();
        };



        mGetElement.getButton(0).onClick.AddListener(delegate ()
        {
            ShopMain.OpenShop(null, 2);
            Hide();
        });

        mGetElement.getButton(1).onClick.AddListener(delegate ()
        {
            TTUIPage.ShowPage<UIFilloutAddressPage>();
        });

        mGetElement.getButton(2).onClick.AddListener(delegate ()
        {
            // The string "0" puts UIOrderListPage in order mode, where rows can be edited.
            TTUIPage.ShowPage<UIOrderListPage>("0");
        });

        mGetElement.getButton(3).onClick.AddListener(delegate ()
        {
            // The clone is parented under button 3 at rect 2's local position, so the effect
            // appears over the button without moving the template.
            GameObject mClone = (GameObject)MonoBehaviour.Instantiate(mGetElement.getGameObject(2));
            mClone.transform.SetParent(mGetElement.getButton(3).transform);
            mClone.transform.localPosition = mGetElement.getRectTransform(2).transform.localPosition;
            mClone.transform.localScale = Vector3.one;
            ParticleSystem mParticleSystem = mClone.GetComponent<ParticleSystem>();
            mParticleSystem.Play();

            // When the clock fires, the video is downloaded. Its callback starts playback, hooks
            // SetFinish, hides this page and destroys the effect clone.
            ClockTools.Add("zhoubianMoveClock", new OptionalSingleParams((o) =>
            {
                MonoSingletion<DownLoadManager>.Instance.DownLoad("xiameixiezhenshipin", DownLoadTypeEm.Video, true, delegate (string ss)
                {
                    ManagerScript.Instance.StartCoroutine(ManagerScript.Instance.m_PlayMovie.Play("xiameixiezhenshipin", false, false, false));

                    ManagerScript.Instance.m_PlayMovie.SetFinishEvent(SetFinish);

                    Hide();
                    if (mClone != null) GameObject.Destroy(mClone);
                });

            }), 1.5f, -1f, 0f, 1);
            MainAudioSources.Instance.PlayEffectSound(eButtons.begin);
        });
    }

    void SetFinish()
    {
        TTUIPage.ShowPage<UIPeripheryPage>();
        // Unregisters itself so the movie player does not reopen this page after unrelated movies.
        ManagerScript.Instance.m_PlayMovie.DelFinishEvent(SetFinish);
    }

    public override void Refresh()
    {
        NetLinkerManager.Http_Get_Bytes_Sign("user/convert_times", delegate (JsonData jd)
        {
            JsonData mJd = jd["data"];
            buy_times = int.Parse(mJd["buy_times"].ToString());
            convert_times = int.Parse(mJd["convert_times"].ToString());

            // Zero or negative remaining redemptions disable and grey out the address button.
            if (convert_times <= 0)
            {
                mGetElement.getButton(1).interactable = false;
                mGetElement.getRectTransform(0).GetComponent<SetGray>().SetGrayBy(true);
            }
            else
            {
                mGetElement.getButton(1).interactable = true;
                mGetElement.getRectTransform(0).GetComponent<SetGray>().SetGrayBy(false);
            }

            // The order list is enabled only when at least one purchase exists and the two counts
            // differ. For example, 3 bought with 1 left enables it, while 2 and 2, or 0 bought,
            // disable and grey it.
            if (buy_times > 0 && buy_times != convert_times)
            {
                mGetElement.getButton(2).interactable = true;
                mGetElement.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(false);
            }
            else
            {
                mGetElement.getButton(2).interactable = false;
                mGetElement.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
            }

            mGetElement.getText(0).text = "已购买" + buy_times + "次\n" + "还可兑换" + convert_times + "次";
        });
    }
}
