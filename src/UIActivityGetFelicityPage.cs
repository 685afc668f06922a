/*
 * Announces a newly earned blessing card and then plays a sequence of effects. Refresh turns data
 * into a numeric id, maps it through EmFuId to a prop id and a title, loads that sprite and shows
 * the first panel. Clicking button 0 switches to the second panel, restarts the icon tween and
 * starts ShowTX. ShowTX plays each particle system in txGetElement at 0.3 s steps, waits 2 s after
 * the last one, runs mDELE_VOID once and hides the page.
 */
using UnityEngine;
using PribeZa.UI;
using DG.Tweening;
using LitJson;

public class UIActivityGetFelicityPage : TTUIPage {
	
	private GetElement mGetElement;
	private DOTweenAnimation mOtherDOTweenAnimation;
	private DOTweenAnimation mInconDOTweenAnimation;
	private GetElement txGetElement;

    /// <summary>
    /// This static callback is cleared after it runs, so a caller must set it again before each
    /// showing.
    /// </summary>
    public static DELE_VOID mDELE_VOID;
	public UIActivityGetFelicityPage( ):base(UIType.Normal, UIMode.DoNothing, UICollider.None){
		uiPath="UIActivityGetFelicity";
	}
	
	public override void Awake (GameObject go)
	{
		mGetElement = gameObject.GetComponent<GetElement> ();
		
		mOtherDOTweenAnimation = mGetElement.getRectTransform (0).GetComponent<DOTweenAnimation> ();
		mInconDOTweenAnimation = mGetElement.getImage (0).GetComponent<DOTweenAnimation> ();
		txGetElement = mGetElement.getGetElement (0);
		mGetElement.getButton (0).onClick.AddListener (() => {
			mGetElement.getGameObject (0).SetActive (false);
			mGetElement.getGameObject (1).SetActive (true);
			mInconDOTweenAnimation.DORestart (false);
			// Resetting the index makes every click replay the effects from the first one.
			index = 0;
			ShowTX();
		});
	}
	int index = 0;
	/// <summary>
	/// 遍历集五福的特效
	/// </summary>
	private void ShowTX(){
		if (index < txGetElement.getGameObjectLength ()) {
			txGetElement.getGameObject (index).GetComponent<ParticleSystem> ().Play ();
			// The tween is only used as a timer: its OnComplete schedules the next step 0.3 s
			// later.
			transform.DOScale (1f, 0.3f).OnComplete (()=> {
				ShowTX ();
			});
		} else {
			transform.DOScale (1f, 2f).OnComplete (()=> {
               if (mDELE_VOID != null)
               {
                   mDELE_VOID();
               }
               mDELE_VOID = null;
				Hide();
			});


		}
		// The index rises before the scheduled callback fires. With 5 effects, indexes 0–4 play in
		// turn, and the call with index 5 takes the final branch.
		index++;
	}
	
	public override void Refresh ()
	{
		// data must be numeric text, because uint.Parse throws on anything else.
		uint id = uint.Parse (data.ToString());
		string tatle = string.Empty;
        string propid = string.Empty;
		switch ((EmFuId)id) {
		case EmFuId.pingan:
            propid = "1401";
			tatle = "恭喜获得 平安福";
			break;
		case EmFuId.changshou:
            propid = "1403";
			tatle = "恭喜获得 长寿福";
			break;
		case EmFuId.jingye:
            propid = "1402";
			tatle = "恭喜获得 敬业福";
			break;
		case EmFuId.youshan:
            propid = "1400";
			tatle = "恭喜获得 友善福";
			break;
		case EmFuId.fugui:
            propid = "1404";
			tatle = "恭喜获得 富贵福";
			break;
		// An id outside the five cases leaves both the prop id and the title as empty strings.
		default:
			break;
        }
        UIResourceLoadMgr.LoadAsset_Sprite(propid, null, mGetElement.getImage(0));
		mGetElement.getText (0).text = tatle;
		mGetElement.getGameObject (0).SetActive (true);
		mGetElement.getGameObject (1).SetActive (false);
	}
}
