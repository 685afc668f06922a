/*
 * Plays "Press" and "Normal" on pointer down and up. Click looks up a delegate by strWitchFunc in
 * Commons' Dic_delBtnFunc and invokes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NormalBtn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {

  public string strWitchFunc;//点击事件名
  public Animation _animtaion;//点击动画；

  private Commons.DeleBtnFunc _delReturnFunc;
  void Start () {
	
	}

  void Update () {
	
	}

  public void OnPointerDown(PointerEventData eventDate){
    _animtaion.Play ("Press");
  }
  public void OnPointerUp(PointerEventData eventDate){
    _animtaion.Play ("Normal");
  }

  public void Click(){
    // The Dictionary indexer throws KeyNotFoundException if strWitchFunc has no entry.
    _delReturnFunc = Commons.Instance.Dic_delBtnFunc [strWitchFunc];
    _delReturnFunc ();
  }
}
