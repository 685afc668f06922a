/*
 * The main clothing screen page. Refresh opens the role info bar and, once any girl's Day value
 * exceeds 9 and the "is_new" guide has not run, loads the street guide configuration and advances
 * it one step. Hide works in two stages on ClothPanel's state: it does nothing while an outfit is
 * being created or a selection message is being sent, steps back from the clothing change view to
 * the girls view when that view is active, and otherwise closes the page and runs the hide
 * callback once.
 */
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIClothMainPage : TTUIPage
{
    private GetElement mGetElement;

    public UIClothMainPage()
        : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIClothMainPage";
    }


    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        // The back button goes through Hide, so one press may only leave the change view and a
        // second press closes the page.
        mGetElement.getButton(0).onClick.AddListener(Hide);

    }

    public override void Refresh()
    {
        UIRoleInfo.OpenUI(transform);
        bool bIsOpen = false;
        // The guide opens on the first girl found with Day above 9; one is enough.
        for (int i = 0; i < GameMain.m_GirlInfo.Count; i++)
        {
            if (GameMain.m_GirlInfo[i].Day > 9)
            {
                bIsOpen = true;
                break;
            }
        }

        if (bIsOpen == true)
        {
            // The guide step runs only after its configuration has loaded, inside the InitLoad
            // callback.
            if (MonoSingletion<GuideManager>.Instance.IsGuide("is_new") == false)
            {
                MonoSingletion<GuideManager>.Instance.InitLoad("StreetGuideConfig", () =>
                {
                    MonoSingletion<GuideManager>.Instance.Next();
                });
            }
        }
    }

    public override void Hide()
    {
        // Hiding is refused while a creation or a selection send is in progress, so the panel
        // state is not torn down mid-operation.
        if (ClothPanel.Instance.bIsCreateing == true || ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes == true)
        {
            return;
        }

        // Leaving the change view hides every selection entry and stops the current selection's
        // scaling before the girls view is shown again.
        if (ClothPanel.Instance.ClothChangeScript.gameObject.activeSelf == true)
        {
            for (int i = 0; i < ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.List_ClothSelect.Count; i++)
            {
                ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.List_ClothSelect[i].gameObject.SetActive(false);
            }

            if (ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect != null)
            {
                ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.ClothSFFSScript.StopScale();
                ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.ClothSFFSScript.gameObject.SetActive(false);
            }

            ClothPanel.Instance.ClothGirlsScript.SetGirlTextur();
            if (ClothPanel.Instance.ClothChangeScript.EquipClothScript.gameObject.activeSelf == true)
            {
                ClothPanel.Instance.ClothChangeScript.EquipClothScript.gameObject.SetActive(false);
            }

            ClothPanel.Instance.ClothChangeScript.gameObject.SetActive(false);
            ClothPanel.Instance.ClothGirlsScript.gameObject.SetActive(true);

            // Counts are recalculated and byWtichPanel set to 0 as the panel returns to the girls
            // view.
            ClothPanel.Instance.ClothUSScript.GetAllCount();
            ClothPanel.Instance.byWtichPanel = 0;
        }
        else
        {
            // The page itself is closed only from the girls view; the callback is cleared so it
            // fires once.
            base.Hide();
            if (mHindCall != null)
                mHindCall(null);
            mHindCall = null;
        }
    }

}
