/*
 * Wires this object's Button so that a click closes the enlarged photo through the gallery's
 * StartBack.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class XieZhenBackBlack : MonoBehaviour {

    private void Start() {
        transform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        MemoryPanel.Instance.MemoryXieZhensScript.StartBack();
    }
}
