/*
 * A floating tip that sets its text and then, every 0.02 s, rises and destroys itself when
 * progress reaches 1. Moving rises 200 units, while MoveAplha rises 300 units and fades the text
 * to transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemTip : MonoBehaviour {

  public Text _contentText;

  private float f_timer;
  private float f_timeDouble;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  public void SetTip(string content, bool isAlpha, float timeDouble = 1f){
    f_timeDouble = timeDouble;
    _contentText.text = content;
    if (isAlpha) {
      InvokeRepeating ("MoveAplha",0,0.02f);
    }else{
      InvokeRepeating ("Moving",0,0.02f);
    }
  }

  void Moving(){
    // timeDouble scales the speed: at 1 each call adds 0.02, so 50 calls, about 1 s, finish the
    // move, and at 2 it takes about 0.5 s.
    f_timer += 0.02f * f_timeDouble;
    transform.localPosition = new Vector3 (0,Mathf.Lerp(0f,200f,f_timer),0);
    if (f_timer >= 1f) {
      Destroy (gameObject);
    }
  }

  void MoveAplha(){
    f_timer += 0.02f * f_timeDouble;
    transform.localPosition = new Vector3 (0,Mathf.Lerp(0f,300f,f_timer),0);
    _contentText.color =new Color(1f,1f,1f,Mathf.Lerp(1f,0f,f_timer));
    if (f_timer >= 1f) {
      Destroy (gameObject);
    }
  }
}
