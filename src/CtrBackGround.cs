/*
 * Cycles a scene backdrop among variants 0–3, loading a main texture and a "_mo" texture for each
 * variant and caching both in dictionaries. Awake seeds the candidate list with 1–3, and Start
 * draws the first variant from that list. After SetMo or StartCompute, ComputeTime runs every 0.5
 * s and every 9 s draws another variant without repeats, then calls StartAlpha. StartAlpha fades
 * the front image off to reveal the new one and refills the candidates once the list is empty. The
 * static Instance points at the last component that ran Awake.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class CtrBackGround : MonoBehaviour {

  public RawImage BackGroundImg;//背景右侧
  public RawImage BackGroundMoImg;//背景左侧面
  public RawImage BackFrontGroundImg;//渐变背景

  private byte byWitchEle;
  private byte byWitchBack;//判断时间段
  private Dictionary<byte, UnityEngine.Texture>dic_BackImg = new Dictionary<byte,UnityEngine.Texture> ();
  private Dictionary<byte, Texture> dic_BackMoImg = new Dictionary<byte, Texture>();

  private System.Random rand;
  private Color moColor = new Color (1,1,1,0.001f);
  private Color initColor = new Color (1,1,1,1);

  private float f_timer = 0f;
  private byte initbyWitchBack = 0;//背景更换后第一块出现的背景
  private List<byte> List_RandValue = new List<byte> ();//存好第二块背景可能性
  private bool isInit = true;//模型出现后开始背景刷新
  private bool isMoInit = true;//最初不调用DoFade
  private float f_alphaTimer = 0f;
  private static CtrBackGround _instance;
  void Awake () {
    _instance = this;
    rand = new System.Random ((int)System.DateTime.Now.Ticks);
    // Start overwrites this before any texture loads, because it draws from List_RandValue.
    byWitchBack = (byte)rand.Next (0, 4);
    // Candidates start at 1–3, so the first background shown is never 0.
    for (int i=1; i<4;i++) {
      List_RandValue.Add ((byte)i);
    }
  }

	// Use this for initialization
	public void Start () {

    // Drawing and removing a candidate prevents repeats until StartAlpha refills the list.
    byWitchEle = (byte)rand.Next (0, List_RandValue.Count);
    byWitchBack = List_RandValue [byWitchEle];
    List_RandValue.RemoveAt (byWitchEle);

    GetBackSprit ();
    GetBackMoSprit ();
  }

  public void SetMo(RawImage BackImg){
    BackGroundMoImg = BackImg;
    // If the first variant's _mo texture is already cached, it is shown on the newly supplied
    // image.
    if (dic_BackMoImg.ContainsKey (initbyWitchBack)) {
      BackGroundMoImg.texture = dic_BackMoImg [initbyWitchBack];
    }

    StartCompute ();
  }

  /// <summary>
  /// 外部调用时间推进；
  /// </summary>
  public void StartCompute(){
    // The front layer copies the current main texture, so the first fade starts from what is on
    // screen.
    BackFrontGroundImg.texture = BackGroundImg.texture;
    InvokeRepeating("ComputeTime",0,0.5f);
  }

  void ComputeTime(){
    f_timer += 0.5f;
    // Eighteen ticks of 0.5 s reach 9, so a new background is picked every 9 seconds.
    if (f_timer >= 9f) {
      //因为是随机背景出现顺序，所以首次出现最大值不一定为3；
      byWitchEle = (byte)rand.Next (0, List_RandValue.Count);
      byWitchBack = List_RandValue [byWitchEle];
      List_RandValue.RemoveAt (byWitchEle);
      f_timer = 0;

      //加载背景
      GetBackSprit ();
      GetBackMoSprit ();

      // Suppose the list starts as [1,2,3] and Start removes one; two more draws empty it.
      // StartAlpha then refills it with every index except the current one, so current 2 gives
      // [0,1,3].
      StartAlpha ();
    }
  }

  void GetBackSprit(){
    if (dic_BackImg.ContainsKey (byWitchBack)) {
      BackGroundImg.texture = dic_BackImg [byWitchBack];
    } else {
      //根据场景加载背景
      string loadName = string.Format ("{0}_background_{1}", (1001 + Commons.Instance.byGirlOrder).ToString (), byWitchBack.ToString ());
      UIResourceLoadMgr.LoadAsset_Texture (loadName, new OptionalSingleParams ((System.Object o) => {
        if (null != o && null != dic_BackImg) {
          // The callback reads the field byWitchBack when the load completes, so the cache key is
          // whatever variant is current at that moment.
          dic_BackImg.Add (byWitchBack, o as Texture);
          BackGroundImg.texture = o as Texture;
          //如果为第一次进入，不播背景渐变；
          if (isInit) {
            isInit = false;
            // Records the first loaded variant; SetMo later uses it to pick its initial _mo
            // texture.
            initbyWitchBack = byWitchBack;
            BackFrontGroundImg.texture = BackGroundImg.texture;
            BackGroundImg.color = initColor;
            BackFrontGroundImg.color = initColor;
          }
        }
      }), null);
    }
  }

  void GetBackMoSprit(){
    if (dic_BackMoImg.ContainsKey (byWitchBack)) {
      BackGroundMoImg.texture = dic_BackMoImg [byWitchBack];
    } else {
      //根据场景加载背景
      // 新增本地化 需要女孩ID
      string loadName = string.Format ("{0}_background_{1}_mo", (1001 + Commons.Instance.byGirlOrder).ToString (), Instance.GetWitch.ToString ());
      UIResourceLoadMgr.LoadAsset_Texture (loadName, new OptionalSingleParams ((System.Object o) => {
        if (null != o && null != dic_BackMoImg) {
          dic_BackMoImg.Add (byWitchBack, o as Texture);
          // BackGroundMoImg can be supplied later through SetMo, so it is checked before use.
          if (BackGroundMoImg) {
            BackGroundMoImg.texture = o as Texture;
          }
        }
      }), null);
    }
  }

  public void StopCompute(){
    CancelInvoke ("ComputeTime");
  }

  /// <summary>
  /// 外部调用渐变
  /// </summary>
  public void StartAlpha(){
    f_alphaTimer = 0;
    InvokeRepeating("AlphaBack",0f,0.02f);
    if(List_RandValue.Count == 0)
    {
      // The refill holds every index 0–3 except the one showing, so the next draw always differs
      // from it.
      for (byte i=0; i<4; i++) {
        //往自身添加/将非自身列表
        if (i != byWitchBack) {
          List_RandValue.Add(i);
        }
      }
    }
  }

  void AlphaBack(){
    // At 0.015 per 0.02 s call, the fade from opaque to alpha 0.001 takes about 67 calls, roughly
    // 1.3 s.
    f_alphaTimer += 0.015f;
    BackFrontGroundImg.color = new Color (1f,1f,1f,Mathf.Lerp (1f,0.001f,f_alphaTimer));
    if(f_alphaTimer >= 1f){
      // Once faded, the front layer takes the new texture and returns to opaque, so the next fade
      // starts from it.
      BackFrontGroundImg.texture = BackGroundImg.texture;
      BackFrontGroundImg.color = initColor;
      CancelInvoke ("AlphaBack");
    }
  }

  /// <summary>
  /// Stops both repeating timers, whereas StopCompute stops only the 9-second cycle.
  /// </summary>
  public void CancelAllInvoke(){
    CancelInvoke ("AlphaBack");
    CancelInvoke("ComputeTime");
  }

  public byte GetWitch {
    get {
      return byWitchBack;
    }
  }

  public static CtrBackGround Instance {
    get{ return _instance; }
  }
}
