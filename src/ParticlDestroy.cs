/*
 * Destroys its GameObject after the particle system's duration plus start lifetime. On destroy it
 * decrements the shared Commons.sbyScorePCount, never taking it below zero.
 */
using UnityEngine;

public class ParticlDestroy : MonoBehaviour {
  public ParticleSystem _particleSystem;

  private float f_EndTime;
  private float f_timer;

  void Start () {
    f_EndTime = _particleSystem.duration + _particleSystem.startLifetime;
  }

  void Update () {
    f_timer += Time.deltaTime;
    if (f_timer >= f_EndTime) {
      Destroy (gameObject);
    }
  }

  void OnDestroy(){
    if (Commons.sbyScorePCount > 0) {
      Commons.sbyScorePCount --;
    }
  }
}
