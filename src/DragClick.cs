/*
 * Separates a tap from a drag on 3D objects carrying the tag strTagName. PressRay raycasts from
 * the pointer and, on a hit, sums pointer movement every 0.02 s. UnPressRay calls RayClick only if
 * the release ray also hits a tagged object and the summed movement stays below iMaxDisX and
 * iMaxDisY. Callers invoke PressRay first and then UnPressRay.
 */
using UnityEngine;

public class DragClick : MonoBehaviour {
    public string strTagName;//查找Tag；
    public int iMaxDisX;//计算Ray点距离最大范围；
    public int iMaxDisY;
    public Camera theCamera;//施法目标相机，为空则使用MainCamera；

    private RayInterface nowRayInter;
    private Vector2 v2_computePos;//Ray点击时计算段内，鼠标一致移动的距离值；
    private Vector2 v2_nowMousePos;

    private Ray ray;
    private RaycastHit hit;
    private Camera castCamera;

    public void Start()
    {
        if (theCamera != null)
        {
            castCamera = theCamera;
        }
        else
        {
            castCamera = GameMain.Instance.m_MainCamera;
        }
    }
    
    public void Update () {
    }
    
  public void PressRay(){
    ray = castCamera.ScreenPointToRay(Input.mousePosition);
    // Rays reach 200 units, and the tag is read from the hit collider's own GameObject.
    if (Physics.Raycast(ray, out hit, 200) && hit.collider.gameObject.tag == strTagName)
    {
      v2_nowMousePos = Input.mousePosition;
      v2_computePos = Vector2.zero;
      nowRayInter = hit.collider.GetComponent<RayInterface>();
      InvokeRepeating("ComputePos", 0, 0.02f);
    }
  }
  public void UnPressRay(){
    if (nowRayInter == null)return;
    ray = castCamera.ScreenPointToRay(Input.mousePosition);
    // Release checks only the tag, and RayClick goes to the object recorded in PressRay.
    if (Physics.Raycast(ray, out hit, 200) && hit.collider.gameObject.tag == strTagName
        && (v2_computePos.x < iMaxDisX && v2_computePos.y < iMaxDisY))
    {
      nowRayInter.RayClick();
      nowRayInter = null;
    }
    // Tracking stops on every release, click or not, but nowRayInter is cleared only after a
    // click.
    CancelInvoke("ComputePos");
  }
  
  /// <summary>
  /// Adds the absolute x and y movement since the last call, so moving 10 px right then 10 px left
  /// still totals 20 in x.
  /// </summary>
  void ComputePos()
  {
    //计算当前帧与前一帧的鼠标距离值，加入能够容忍的相差值，实现'UnPressRay'方法；
    v2_computePos += new Vector2(Mathf.Abs(v2_nowMousePos.x - Input.mousePosition.x), Mathf.Abs(v2_nowMousePos.y - Input.mousePosition.y));
    v2_nowMousePos = Input.mousePosition;
  }

}
