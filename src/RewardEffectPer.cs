/*
 * One particle of a reward effect that flies to the parent's BigScale target and pulses it, and
 * the money target when one is set. It reports its arrival by decrementing the parent's shared
 * count. The parent needs its targets from SetPos before StartMove runs, because both movement
 * paths read them.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class RewardEffectPer : MonoBehaviour {

    public ParticleSystem _particleSystem;
    public RewardEffect _rewardEffect;

    float f_timer;
    bool b_isKuoSan;
    bool b_isMove;
    float f_dely;
    Vector3 oriPos;

    // Use this for initialization
    void Start () {
        _particleSystem.Play();
    }
	
	// Update is called once per frame
	void Update () {
	}

    public IEnumerator StartMove(float delay)
    {
        // The delay is given in hundredths of a second, so 25 waits 0.25 seconds.
        float tempde = delay / 100;
        yield return new WaitForSeconds(tempde);
        transform.DOMove(_rewardEffect.BigScaleScrite.transform.position, 0.5f).OnComplete(() =>
        {
            _rewardEffect.BigScaleScrite.StartBig();
            if (_rewardEffect.MoneyScaleScripte != null)
                _rewardEffect.MoneyScaleScripte.StartBig();
            // The particle that brings the count to 0 destroys the parent object, which also
            // removes any particles still under it; earlier arrivals destroy only themselves.
            _rewardEffect.byPerCount--;

            if (_rewardEffect.byPerCount == 0)
                Object.Destroy(_rewardEffect.gameObject);
            else
                Object.Destroy(gameObject);
        });
    }

    public void SetColor(Color color)
    {
        // Affects particles emitted from now on; particles already alive keep their colour.
        _particleSystem.startColor = color;
    }

    /// <summary>
    /// Frame-driven counterpart of the tween in StartMove. It acts only while b_isMove is set and
    /// expects oriPos to hold the start position.
    /// </summary>
    void Move()
    {
        if (b_isMove)
        {
            // Doubling deltaTime makes the interpolation reach 1 in about 0.5 seconds, the same as
            // the tween; Mathf.Lerp clamps values past 1, and z stays at the start depth.
            f_timer += Time.deltaTime * 2;
            transform.position = new Vector3(
                Mathf.Lerp(oriPos.x, _rewardEffect.BigScaleScrite.transform.position.x, f_timer),
                Mathf.Lerp(oriPos.y, _rewardEffect.BigScaleScrite.transform.position.y, f_timer),
                oriPos.z);
            if (f_timer >= 1)
            {
                _rewardEffect.BigScaleScrite.StartBig();
                if (_rewardEffect.MoneyScaleScripte != null)
                    _rewardEffect.MoneyScaleScripte.StartBig();
                _rewardEffect.byPerCount--;

                if (_rewardEffect.byPerCount == 0)
                    Object.Destroy(_rewardEffect.gameObject);
                else
                    Object.Destroy(gameObject);
            }
        }
        
    }
}
