/*
 * Popup overlay for one guided tutorial step. Awake caches the prefab's parts through its
 * GetElement lookup and wires the cover button to advance GuideManager. Refresh reads the
 * GuideData passed in as data and lays out the step. A step with no ObjPath keeps the button
 * clickable and shows mXinObj. A step with a target disables the button and sizes a frame around
 * the target's RectTransform. A Des text switches on a description box placed from the DesPos
 * JSON.
 */
using UnityEngine;
using UnityEngine.UI;
using PribeZa.UI;
using LitJson;
using UnityEngine.Events;

public class UIGuideMaskNotice : TTUIPage
{
	private GetElement mGetElement;
	private GameObject mButtonKuangObj;
	private GameObject mXinObj;
	private RectTransform mKuangRect;
	private VoiceControl mVoiceControl;

	public UIGuideMaskNotice () : base(UIType.PopUp, UIMode.DoNothing, UICollider.None){
		uiPath = "UIGuideMask";
	}

	//初始化窗口
	public override void Awake (GameObject go)
	{
		mVoiceControl = gameObject.GetComponent<VoiceControl> ();

		mGetElement = gameObject.GetComponent<GetElement> ();
		// Rect 0 is the description box, which Refresh moves and scales from DesPos.
		mKuangRect = mGetElement.getRectTransform (0);

		mButtonKuangObj = mGetElement.getGameObject (0);
		mXinObj = mGetElement.getGameObject (1);

		// Every click advances the guide; Refresh decides whether a click is possible by toggling
		// interactable.
		mGetElement.getButton (0).onClick.AddListener (()=>{
			MonoSingletion<GuideManager>.Instance.Next();
		});

	}

	//数据填充
	public override void Refresh ()
	{

		GuideData _guideData = (GuideData)data;

		if(!string.IsNullOrEmpty(_guideData.mGuideConfig.VoiceName)){
			mVoiceControl.Play (_guideData.mGuideConfig.VoiceName);
		}

		// With no ObjPath there is no target to highlight, so any tap on the cover advances the
		// guide.
		if (string.IsNullOrEmpty (_guideData.mGuideConfig.ObjPath)) {
			mGetElement.getButton (0).interactable = true;
			if (mButtonKuangObj.activeSelf) {
				mButtonKuangObj.SetActive (false);
			}
			if (!mXinObj.activeSelf) {
				mXinObj.SetActive (true);
			}
		} else {
			// With a target the cover button is disabled. mObj must be set and carry a
			// RectTransform, or the lines below throw.
			mGetElement.getButton (0).interactable = false;
			if (!mButtonKuangObj.activeSelf) {
				mButtonKuangObj.SetActive (true);
			}
			if (mXinObj.activeSelf) {
				mXinObj.SetActive (false);
			}
			GameObject _obj = _guideData.mObj;

			RectTransform _rect = _obj.GetComponent<RectTransform> ();
			mGetElement.getRectTransform (1).position = _rect.position;
			// The frame is the target padded by 50 x 45. For example, a 200x80 target gives a
			// 250x125 frame at the same world position.
			mGetElement.getRectTransform (1).sizeDelta = new Vector2 (_rect.sizeDelta.x+50,_rect.sizeDelta.y+45);

			// With no description, rect 2 is fitted to the same padded bounds as the frame.
			if (string.IsNullOrEmpty (_guideData.mGuideConfig.Des)) {
				mGetElement.getRectTransform (2).position = _rect.position;
				mGetElement.getRectTransform (2).sizeDelta = new Vector2 (_rect.sizeDelta.x+50,_rect.sizeDelta.y+45);
			}

		}
		
		if (!string.IsNullOrEmpty (_guideData.mGuideConfig.Des)) {
			mGetElement.getGameObject (2).SetActive (false);
			mGetElement.getGameObject (3).SetActive (true);
			mGetElement.getText (0).text = _guideData.mGuideConfig.Des;
			// DesPos must be a JSON array of at least three numbers: local x, local y, then a
			// uniform scale. For example, [120,-40,0.8] puts the box at (120,-40,0) scaled by 0.8.
			JsonData _dsPos = JsonMapper.ToObject(_guideData.mGuideConfig.DesPos);

			mKuangRect.localPosition = new Vector3(float.Parse(_dsPos[0].ToString()),float.Parse(_dsPos[1].ToString()),0);
			float _scale = float.Parse (_dsPos [2].ToString ());
			mKuangRect.localScale = new Vector3 (_scale, _scale, _scale);
		} else {
			mGetElement.getGameObject (2).SetActive (true);
			mGetElement.getGameObject (3).SetActive (false);
		}
	}

}
