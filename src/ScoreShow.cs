/*
 * A reusable score popup: Open sets the text, activates the object and plays "ScoreOpen", and
 * Update calls Close 2 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreShow : MonoBehaviour {
  public Animation _animation;
  public Text _scoreText;

  private bool b_isShwo;
  private float f_timer;
  // Use this for initialization
  void Start () {
    
  }
  
  // Update is called once per frame
  void Update () {
    if (b_isShwo) {
      f_timer += Time.deltaTime;
      if (f_timer >= 2f) {
        Close ();
        b_isShwo = false;
      }
    }
  }

  public void Open(string score){
    _scoreText.text = score;
    // Resetting the timer means a second Open within 2 s keeps the popup up for 2 s from the
    // latest call.
    f_timer = 0;
    b_isShwo = true;
    gameObject.SetActive (true);
    _animation.Play ("ScoreOpen");
  }

  public void Close(){
    transform.localScale = new Vector3 (1,0,1);
    gameObject.SetActive (false);
  }
}
