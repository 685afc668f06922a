/*
 * Plays a one-shot button effect: Play starts every listed particle system and the animator's
 * first state, while Update destroys the object after five seconds.
 */
using UnityEngine;

public class ButtonShow : MonoBehaviour
{
    public ParticleSystem[] arr_Particle;
    public Animator _animator;
    [HideInInspector]
    public BtnUseInterface btnIF;

    private float deadTimeer;
    void Start()
    {

    }

    void Update()
    {
        deadTimeer += Time.deltaTime;
        if (deadTimeer >= 5f)
        {
            Destroy(this.gameObject);
        }
    }

    public void Play()
    {
        for (int i = 0; i < arr_Particle.Length; i++)
        {
            arr_Particle[i].Play();
        }
        _animator.Play(0);
    }
}
