/*
 * Wraps one role display element with its position, dress fields and current tween. Showing it
 * toggles the element's first GameObject and fades its first RawImage from transparent to opaque
 * over two seconds, then runs an optional callback.
 */
using DG.Tweening;
using UnityEngine;
public class ShowRoleStrt
{
    public GetElement mGetElement;
    public bool isShow;
    public Vector3 Pos;
    public string dressName;
    public RoleDressAttr mRoleDressAttr;
    public Tween mTween;
    public ShowRoleStrt(GetElement mGetElement, Vector3 Pos)
    {
        this.mGetElement = mGetElement;
        this.isShow = false;
        this.Pos = Pos;
    }
    public void SetActive(bool isTrue)
    {
        if (isTrue == mGetElement.getGameObject(0).activeSelf) return;
        mGetElement.getGameObject(0).SetActive(isTrue);
        isShow = isTrue;
    }
    public void LoadTexture(DELE_VOID callFun = null)
    {
        mGetElement.getRawImage(0).color = new UnityEngine.Color(1, 1, 1, 0);
        SetActive(true);
        if (mTween != null)
        {
            // Kill(false) stops the earlier fade without completing it, so that fade's callback
            // never runs.
            mTween.Kill(false);
        }
        mTween = mGetElement.getRawImage(0).DOFade(1, 2).OnComplete(() => { if (callFun != null) callFun(); });
    }
}
