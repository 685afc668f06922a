using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bought-item effect: shows each entry of Commons.List_BuyShow in turn, removing it once shown,
/// and destroys itself when the list is empty, so Commons builds a new one for the next purchase.
/// </summary>
public class BuyEffCanvas : MonoBehaviour
{
    public Text NameText;
    public Text CountText;

    public void StartScale()
    {
        StartCoroutine(ShowAll());
    }

    IEnumerator ShowAll()
    {
        while (Commons.Instance.List_BuyShow.Count > 0)
        {
            Commons.BuyShow mBuyShow = Commons.Instance.List_BuyShow[0];
            NameText.text = mBuyShow.str_name;
            CountText.text = "x" + mBuyShow.ush_count;
            transform.localScale = Vector3.one;
            MainAudioSources.Instance.PlayEffectSound(eButtons.success);
            yield return new WaitForSeconds(1.5f);
            Commons.Instance.List_BuyShow.RemoveAt(0);
        }
        Destroy(gameObject);
    }
}
