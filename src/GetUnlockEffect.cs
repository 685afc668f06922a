/*
 * Plays a staged unlock banner and works through the pending entries in
 * Commons.Instance.List_UnLock one at a time. Each frame RotateWings waits a delay taken from the
 * yumao particle length, swings the wings open, then starts the xian and xing particles and fades
 * the text in. ComputeMis shows the next entry through SetValue every four seconds. SetValue calls
 * PlayEffect to restart the timers. When no entry is left, it asks
 * UIResourceLoadMgr.DestroyUIPanel to remove the panel by its clone name.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
//解锁功能效果

public class GetUnlockEffect : MonoBehaviour
{
    public ParticleSystem yumao;
    public ParticleSystem xian;
    public ParticleSystem xing;  
    public Transform LeftWing;
    public Transform RightWing;
    public CanvasGroup OtherCG;
    public CanvasGroup ContentsCG;
    public Text contentText;
    public GameObject FatherObj;

    private float f_particleDurtion;
    private float f_durtionTimer;
    private float f_wingRotateTimer;
    private bool b_wingRotate;
    private bool b_showContent;
    private float f_autoMisTimer;  
   
    // Use this for initialization
    void Start()
    {
        yumao.Play();
        // Delay before the wings open is the particle duration minus 4.3 seconds, so a 6 s effect
        // waits 1.7 s. At 4.3 s or less the delay is not positive and the check in RotateWings
        // never passes.
        f_particleDurtion = yumao.duration - 4.3f;
    }

    // Update is called once per frame
    void Update()
    {
        RotateWings();
        ComputeMis();
    }
    //翅膀旋转
    private void RotateWings()
    {
        if (f_durtionTimer < f_particleDurtion)
        {
            f_durtionTimer += Time.deltaTime;
            if (f_durtionTimer >= f_particleDurtion)
            {
                OtherCG.alpha = 1;
                b_wingRotate = true;
            }
        }
        if (b_wingRotate)
        {
            // Runs at three times real time, so the swing takes about a third of a second. At a
            // timer of 0.5 each wing sits at 45 degrees, and Mathf.Lerp clamps values past 1 to 0
            // degrees.
            f_wingRotateTimer += Time.deltaTime * 3;
            LeftWing.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(90, 0, f_wingRotateTimer));
            RightWing.localEulerAngles = new Vector3(0, 180, Mathf.Lerp(90, 0, f_wingRotateTimer));
            if (f_wingRotateTimer >= 1)
            {
                b_wingRotate = false;
                xian.gameObject.SetActive(true);
                xian.Play();
                xing.gameObject.SetActive(true);
                xing.Play();
                b_showContent = true;
                // The same timer drives the content fade below, so it must start from zero again.
                f_wingRotateTimer = 0;
            }
        }
        if (b_showContent)
        {
            // Runs at twice real time, so the text fades in over about half a second.
            f_wingRotateTimer += Time.deltaTime * 2;
            ContentsCG.alpha = Mathf.Lerp(0, 1, f_wingRotateTimer);
            if (f_wingRotateTimer >= 1)
            {
                b_showContent = false;
            }
        }
    }

    public void SetValue(string content)
    {
        contentText.text = content;
        PlayEffect();
        MainAudioSources.Instance.PlayEffectSound2(eButtons.success);
    }
    public void PlayEffect()
    {
        yumao.Play();
        f_durtionTimer = 0;
        f_autoMisTimer = 0;
        f_wingRotateTimer = 0;
    }
    //自动解决
    private void ComputeMis()
    {
        f_autoMisTimer += Time.deltaTime;
        // PlayEffect zeroes this timer, so each shown entry stays up for four seconds.
        if(f_autoMisTimer >= 4)
        {
            if (Commons.Instance.List_UnLock.Count > 0)
            {
                OtherCG.alpha = 0;
                ContentsCG.alpha = 0;
                LeftWing.localEulerAngles = new Vector3(0, 0, 90);
                RightWing.localEulerAngles = new Vector3(0, 180, 90);
                xian.gameObject.SetActive(false);
                xing.gameObject.SetActive(false);
                // A byWitch outside 1 to 4 shows nothing and leaves the timer above 4, so that
                // entry is dropped and the next one is handled on the following frame.
                switch (Commons.Instance.List_UnLock[0].byWitch)
                {
                    case 1:
                        {
                            SetValue("恭喜解锁新的回忆！");
                        }
                        break;
                    case 2:
                        {
                            SetValue("恭喜解锁新的约会！");
                        }
                        break;
                    case 3:
                        {
                            SetValue("恭喜解锁新的写真！");
                        }
                        break;
                    case 4:
                        {
                            SetValue("恭喜解锁新的自拍！");
                        }
                        break;
                }
                Commons.Instance.List_UnLock.RemoveAt(0);
            }
            else
            {
                UIResourceLoadMgr.DestroyUIPanel("GetUnlockPanel(Clone)");
            }
        }
    }
}
