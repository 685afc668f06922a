/*
 * Popup with two button actions: CloseBtn destroys the popup's own GameObject, and DownLoad opens
 * a fixed external URL.
 */
using UnityEngine;

public class ChangeVersion : MonoBehaviour {
    void Start(){
    }
	// Update is called once per frame
	void Update () {
	}

    public void CloseBtn()
    {
        GameObject.Destroy(gameObject);
    }

    public void DownLoad()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.nornero.belle");
    }
}
