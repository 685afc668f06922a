using UnityEngine;

public class HotSale : MonoBehaviour {
  public Transform _shineTransform;//闪光Ef
  private float f_timer;
  private Vector2 ve2_oriPos;
  private Vector2 ve2_endPos;
	// Use this for initialization
	void Start () {
    ve2_oriPos = _shineTransform.localPosition;
    // The end point is a fixed local position, whatever the starting position is.
    ve2_endPos = new Vector2 (58.3f,91.3f);
	}
	
	// Update is called once per frame
	void Update () {
    MoveShine ();
  }

  /// <summary>
  /// 闪光Ef移动
  /// </summary>
  void MoveShine(){
    f_timer += Time.deltaTime * 1.5f;
    _shineTransform.localPosition = new Vector2 (Mathf.Lerp(ve2_oriPos.x,ve2_endPos.x,f_timer),
                                                 Mathf.Lerp(ve2_oriPos.y,ve2_endPos.y,f_timer));
    // At 1.5x speed the shine reaches the end at 0.67 s. Lerp clamps, so it rests there until 3 (2
    // s in total) and then jumps back.
    if (f_timer >= 3f) {
      f_timer = 0;
    }
  }
}
