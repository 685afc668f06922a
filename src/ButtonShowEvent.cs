/*
 * Relays an animation event to the linked ButtonShow, calling PlayScale on its btnIF.
 */
using UnityEngine;

public class ButtonShowEvent : MonoBehaviour
{
    public ButtonShow ButtonShowScript;
    void Start()
    {

    }

    void Update()
    {

    }
    public void EndEvent()
    {
        ButtonShowScript.btnIF.PlayScale();
    }
}
