using UnityEngine;

public class RotateTrans : MonoBehaviour {
  public float rotateSpeed;
  public Transform rotateTrans;

  private float f_timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
    Rotate ();
  }

  void Rotate(){
    f_timer += Time.deltaTime * rotateSpeed;
    // One full turn takes 1/rotateSpeed seconds; 0.5 gives 2 s. A speed of 0 holds the angle at 0.
    rotateTrans.localEulerAngles = new Vector3 (0,0,Mathf.Lerp(0,360,f_timer));
    if (f_timer >= 1f) {
      f_timer = 0;
    }
  }
}
