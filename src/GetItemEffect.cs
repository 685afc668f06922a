/*
 * Plays a reward popup and works through the queue in Commons.Instance.List_GetItem. PlayEffect
 * restarts the feather particles; once their duration minus 4.3 s has passed, the wings turn open,
 * then the line and star particles start and the contents fade in. Four seconds after PlayEffect,
 * ComputeMis either shows the next queued item or destroys FatherObj. SetValue1 removes the head
 * of the queue after showing it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GetItemEffect : MonoBehaviour {

	public ParticleSystem yumao,xian,xing;
	public Transform LeftWing,RightWing;
	public CanvasGroup OtherCG,ContentsCG;
	public GetItemItem[] arr_getItemItem;
	public GameObject FatherObj;

	float f_particleDurtion;
	float f_durtionTimer;

	float f_wingRotateTimer;

	bool b_wingRotate = false;
	bool b_showContent = false;

	float f_autoMisTimer;
	
	void Start () {
		yumao.Play();

		f_particleDurtion = yumao.duration - 4.3f;
	}
	
	void Update () {
		RotateWings();

		ComputeMis();
	}
	
	void RotateWings(){
		if(f_durtionTimer < f_particleDurtion){
			f_durtionTimer += Time.deltaTime;
			if(f_durtionTimer >= f_particleDurtion){
				OtherCG.alpha = 1;
				b_wingRotate = true;
			}
		}

		if(b_wingRotate){
			// At 2.5 per second the wings open from 90 to 0 degrees in 0.4 s.
			f_wingRotateTimer += Time.deltaTime * 2.5f;

			LeftWing.localEulerAngles = new Vector3(0,0,Mathf.Lerp(90,0,f_wingRotateTimer));
			RightWing.localEulerAngles = new Vector3(0,180,Mathf.Lerp(90,0,f_wingRotateTimer));
			if(f_wingRotateTimer >= 1){ //够1秒,全亮了
				b_wingRotate = false;
				xian.gameObject.SetActive(true);
				xian.Play();
				xing.gameObject.SetActive(true);
				xing.Play();
				b_showContent = true;
				f_wingRotateTimer = 0;
			}
		}

		if(b_showContent){
			// The same timer drives the content fade, which takes 0.5 s at this rate.
			f_wingRotateTimer += Time.deltaTime * 2;

			ContentsCG.alpha = Mathf.Lerp(0,1,f_wingRotateTimer);
			if(f_wingRotateTimer >= 1){ //够1秒,全亮了
				b_showContent = false;
			}
		}
	}

	public void SetValue1(uint id,int count){
		arr_getItemItem[0].SetShow(id,count);
		PlayEffect();

		MainAudioSources.Instance.PlayEffectSound2 (eButtons.success);

		Commons.Instance.List_GetItem.RemoveAt(0);
	}

	/// <summary>
	/// Count doubles when the current sign-in day is a double day and Money is at least 1, and
	/// doubles again when SignCanvas.Instance.bHasVedio is set, so 5 can become 20. That flag is
	/// then cleared. SigninCount must be at least 1.
	/// </summary>
	public void SetValue1Overri(uint id,int count){
		if(GameMain.m_RoleData.BinaryData.Money >= 1 && SignCanvas.Instance.SignsScript.arr_signs[GameMain.m_RoleData.BinaryData.SigninCount-1].IsDouble)
			count *= 2;

		if(SignCanvas.Instance.bHasVedio)
			count *= 2;

		SignCanvas.Instance.bHasVedio = false;

		arr_getItemItem[0].SetShow(id,count);

		PlayEffect();
		
		MainAudioSources.Instance.PlayEffectSound2 (eButtons.success);
		
		Commons.Instance.List_GetItem.RemoveAt(0);
	}

	public void Setvalue2(uint id,int count){
		arr_getItemItem[1].SetShow(id,count);
	}

	public void SetItemPos(bool middle){
		if(middle){
			arr_getItemItem[0].transform.localPosition = new Vector3(55,arr_getItemItem[0].transform.localPosition.y,0);
		}else{
			arr_getItemItem[0].transform.localPosition = new Vector3(-63,arr_getItemItem[0].transform.localPosition.y,0);
		}
	}

	public void PlayEffect(){
		yumao.Play();
		f_durtionTimer = 0;
		
		f_autoMisTimer = 0;

		f_wingRotateTimer = 0;
	}

	/// <summary>
	/// Before the next item, the wings, alphas and particles are put back to their closed state,
	/// since SetValue1 restarts the whole sequence.
	/// </summary>
	void ComputeMis(){
		f_autoMisTimer += Time.deltaTime;
		if(f_autoMisTimer >= 4){ //自动消失时间
			if(Commons.Instance.List_GetItem.Count > 0){
				OtherCG.alpha = 0;
				ContentsCG.alpha = 0;
				LeftWing.localEulerAngles = new Vector3(0,0,90);
				RightWing.localEulerAngles = new Vector3(0,180,90);
				xian.gameObject.SetActive(false);
				xing.gameObject.SetActive(false);

				SetValue1(Commons.Instance.List_GetItem[0].id,Commons.Instance.List_GetItem[0].count);
			}else{
				Destroy(FatherObj);
			}
		}
	}
}
