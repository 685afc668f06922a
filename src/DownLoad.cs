/*
 * Progress widget that polls LoadAsset.Dic_Progress every frame for its filename and draws the
 * percentage and fill. It removes its parent object one second after the entry reaches exactly 1
 * or is found missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownLoad : MonoBehaviour
{
    public Image Load_out;
    public Text Percent;

    public string filename;

    public bool bDownLoad;
  
	// Update is called once per frame
	void Update ()
    {
        if (bDownLoad)
        {
            if (LoadAsset.Dic_Progress.ContainsKey(filename))
            {
                SetPercent(LoadAsset.Dic_Progress[filename].progress);
            }
            else
            {
                Debug.Log("-----------DownLoad--不存在资源：" + filename);
                Invoke("DeleteThis", 1.0f);
                bDownLoad = false;
            }
        }
	}

    /// <summary>
    /// 设置百分比
    /// </summary>
    public void SetPercent(float value)
    {
        // The cast truncates rather than rounds, so 0.999 shows 99% and only an exact 1.0 shows
        // 100%.
        Percent.text = string.Format("{0}%", (int)(value * 100));
        Load_out.fillAmount = value;

        if (value == 1.0f)
        {
            MainAudioSources.Instance.PlayEffectSound2(eButtons.turnon);

            bDownLoad = false;
            Invoke("DeleteThis", 1.0f);
        }
    }

    void DeleteThis()
    {
        // Destroys the parent object, which also removes this widget.
        GameObject.Destroy(gameObject.transform.parent.gameObject);
    }
}
