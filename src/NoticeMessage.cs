/*
 * Holds a Text component whose content SetContent replaces.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeMessage : MonoBehaviour
{
    public Text _contentText;


    void Start()
    {

    }
    void Update()
    {

    }

    public void SetContent(string content)
    {
        _contentText.text = content;
    }
}
