/*
 * Shows a progress overlay for the download whose resource name is passed as the page data.
 * Refresh adds a repeating clock that looks up the DownLoadManager entry, reveals the mask once
 * progress is above 0 and fills the image and percent text. The page hides itself when the entry
 * or its file is missing, or when progress reaches 100. Hide removes the clock by the same name.
 */
using UnityEngine;
using UnityEngine.UI;
using PribeZa.UI;
using LitJson;

public class UIDownLoadPage : TTUIPage
{

    private GetElement mGetElement;
    private Image mImage;
    private Text mText;
    private GameObject mMask;

    public UIDownLoadPage()
        : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIDownLoadPage";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mImage = mGetElement.getRectTransform(0).GetComponent<Image>();
        mText = mGetElement.getText(0);
        mMask = mGetElement.getGameObject(0);
    }

    public override void Refresh()
    {
        // The mask stays hidden until the first nonzero progress.
        mMask.SetActive(false);
        string resName = data as string;
        ClockTools.Add("UIDownLoadPageClock", delegate(object o)
        {
            DownLoadDataVo vo = MonoSingletion<DownLoadManager>.Instance.GetDownLoadDataVo(resName);
            if (vo != null && vo.m_HttpDownloadFile != null)
            {
                int proProress = vo.m_HttpDownloadFile.GetProgress();
                if (proProress > 0)
                {
                    if (!mMask.activeSelf)
                    {
                        mMask.SetActive(true);
                    }
                    // Progress runs 0–100 and fillAmount runs 0–1, so 45 gives 0.45.
                    mImage.fillAmount = (float)vo.m_HttpDownloadFile.GetProgress() * 0.01f;
                    mText.text = proProress.ToString() + "%";
                }
                if (proProress >= 100)
                {
                    Hide();
                }
            }
            else
            {
                // With no entry or file to watch, the overlay closes at once.
                Hide();
            }


        }, 0.05f, -1f, 0f, 0, null);

    }

    public override void Hide()
    {
        base.Hide();
        // Stops the polling clock; otherwise it would keep calling Hide and writing to the page.
        ClockTools.Remove("UIDownLoadPageClock");
    }
}
