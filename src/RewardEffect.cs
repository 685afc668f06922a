/*
 * Drives a group of RewardEffectPer particles. Start collects and counts them, SetPos records the
 * BigScale targets they fly to, and StartMove sends each one off after a random delay. The
 * children decrement byPerCount as they arrive, and the last arrival destroys this whole object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardEffect : MonoBehaviour {

    public Animator _animator;

    [HideInInspector]
    public RewardEffectPer[] arr_RewardEffectPers;
    [HideInInspector]
    public BigScale BigScaleScrite;
    [HideInInspector]
    public BigScale MoneyScaleScripte;

    /// <summary>
    /// Shared countdown of children still in flight; as a byte it holds at most 255.
    /// </summary>
    [HideInInspector]
    public byte byPerCount;
    private System.Random rand = null;

    void Start()
    {
        //绑定对象
        arr_RewardEffectPers = gameObject.GetComponentsInChildren<RewardEffectPer>();
        rand = new System.Random((int)System.DateTime.Now.Ticks);
        byPerCount = (byte)arr_RewardEffectPers.Length;
        _animator.Play(0);
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SetPos(BigScale BigScale, BigScale MoneyScale)
    {
        BigScaleScrite = BigScale;
        MoneyScaleScripte = MoneyScale;
        
    }

    public void StartMove()
    {
        Object.DestroyObject(_animator);
        for (int i = 0; i < arr_RewardEffectPers.Length; i++)
        {
            // rand.Next(0, 30) yields 0 to 29, which the child divides by 100, so the starts
            // spread over 0 to 0.29 seconds.
            StartCoroutine(arr_RewardEffectPers[i].StartMove(rand.Next(0, 30)));
        }
    }

    public IEnumerator SetColor(Color color)
    {
        // Waits frame by frame until Start has filled the child array, then applies the colour to
        // every child.
        while (arr_RewardEffectPers.Length == 0)
        {
            yield return null;
        }
        for (int i = 0; i < arr_RewardEffectPers.Length; i++)
        {
            arr_RewardEffectPers[i].SetColor(color);
        }
    } 
}
