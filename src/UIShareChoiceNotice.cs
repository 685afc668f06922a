/*
 * A popup whose Refresh replays the DOTweenAnimation on its TweenMove child each time the page is
 * shown. Button 2 closes it.
 */
using PribeZa.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShareChoiceNotice : PribeZa.UI.TTUIPage
{
    GetElement mGetElement;
    DOTweenAnimation mDOTweenAnimation;
    public UIShareChoiceNotice() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "ShareChoice";
    }
    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mDOTweenAnimation = transform.Find("TweenMove").GetComponent<DOTweenAnimation>();
        mGetElement.getButton(0).onClick.AddListener(() =>
        {

        });
        mGetElement.getButton(1).onClick.AddListener(() =>
        {

        });
        mGetElement.getButton(2).onClick.AddListener(() =>
        {
            Hide();
        });
    }
    public override void Refresh()
    {
        // Rewinding first makes every showing play from the tween's start pose instead of its last
        // end state.
        mDOTweenAnimation.DORewind();
        mDOTweenAnimation.DOPlay();
    }
}
