/*
 * Tracks whether one slide-out item sits at its start position. Move plays the tween only when the
 * requested direction changes that state, and Refresh rewinds it to the start.
 */
using DG.Tweening;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIGardenChoiceItem : MonoBehaviour {
    public Transform moveObj;
    public DOTweenAnimation m_DOTweenAnimation;
    public int indexNum;
    public bool mIsLeft=true;
    void Awake() {
    }

    public void Refresh() {
        m_DOTweenAnimation.DORewind();
        mIsLeft = true;
    }

    /// <summary>
    /// A true argument slides the item forward from the start, false slides it back. A repeated
    /// call in the same direction does nothing, because of the mIsLeft guard.
    /// </summary>
    public void Move(bool isfrom) {
        if (isfrom) {
            if (mIsLeft){
                mIsLeft = false;
                m_DOTweenAnimation.DOPlayForward();
            }
        } else {
            if (!mIsLeft) {
                mIsLeft = true;
                m_DOTweenAnimation.DOPlayBackwards();
            }
        }
    }
}
