/*
 * Shows a single profile value in pink rich-text colour and toggles that row's "new" marker
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataDetal : MonoBehaviour
{
    public Text _contentText;

    public GameObject NewTipObj;
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public void SetContet(string content)
    {
        // The colour tag renders only if rich text is enabled on _contentText; otherwise the tag
        // characters appear literally.
        _contentText.text = "<color=#E36280FF>" + content + "</color>";
    }

    public void NewTip()
    {
        NewTipObj.SetActive(true);
    }

    public void NotShowNewTip()
    {
        NewTipObj.SetActive(false);
    }
}
