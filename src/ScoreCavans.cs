/*
 * Plays feedback for a score change. Each call spawns a particle prefab as a child at the local
 * origin at scale 7, opens the matching ScoreShow with the score text and plays a sound.
 */
using UnityEngine;

public class ScoreCavans : MonoBehaviour {

  public GameObject increaseParticl;//增加播放特效
  public GameObject reduceParticl;//减少播放特效
  public ScoreShow increaseScore;//增加分数显示
  public ScoreShow reduceScore;//减少分数显示
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  public void CreateIncrease(int score){
    GameObject objParticle = Instantiate (increaseParticl);
    objParticle.transform.SetParent (transform);
    objParticle.transform.localScale = new Vector3 (7,7,7);
    objParticle.transform.localPosition = Vector3.zero;

    // Increase text gets a "+" prefix, so 5 shows "+5".
    increaseScore.Open ("+" + score);

    MainAudioSources.Instance.PlayEffectSound2(eButtons.loveup);
  }

  public void CreateReduce(int score){
    GameObject objParticle = Instantiate (reduceParticl);
    objParticle.transform.SetParent (transform);
    objParticle.transform.localScale = new Vector3 (7,7,7);
    objParticle.transform.localPosition = Vector3.zero;

    // The reduce side prints the number as given, so a negative score shows its own minus sign.
    reduceScore.Open (score.ToString ());

    MainAudioSources.Instance.PlayEffectSound2(eButtons.lovedown);
  }
}
