/*
 * Shows a score popup with an animation and particles, hides the text after 2 s, and destroys its
 * GameObject once the particle system's duration plus start lifetime has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartDestroy : MonoBehaviour {
  public ParticleSystem _particleSystem;
  public Animation _animation;
  public Text _scoreText;

  private bool b_isShwo;
  private float f_EndTime;
  private float f_timer;
	// Use this for initialization
	void Start () {
    // The end time counts from Start, so duration 1.5 s plus lifetime 1 s destroys the object 2.5
    // s in.
    f_EndTime = _particleSystem.duration + _particleSystem.startLifetime;
	}
	
	// Update is called once per frame
	void Update () {
    f_timer += Time.deltaTime;
    if (f_timer >= 2f)
    {
      _scoreText.enabled = false;
    }
    if (f_timer>= f_EndTime)
    {
      Destroy(gameObject);
    }
  }

  public void SetScore(int score){
    string str = string.Empty;
    // Positive scores get a plus sign and others print as is, so 5 becomes "+5" and -3 stays "-3".
    if (score > 0)
    {
      str = string.Format ("+{0}",score);
    }else{
      str = score.ToString();
    }
    _scoreText.text = str;
    _animation.Play ("ScoreOpen");

    _particleSystem.Play ();
  }

  public void Close(){
    transform.localScale = new Vector3 (1,0,1);
    gameObject.SetActive (false);
  }
}
