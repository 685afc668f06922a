/*
 * Forwards left mouse presses and releases to DragClickScript each frame unless bIsLock is set.
 * ResetIsLock blocks this forwarding for five seconds.
 */
using UnityEngine;

public class ScrollBtns : MonoBehaviour {

    public DragClick DragClickScript;
    public bool bIsLock;

    static ScrollBtns _instance;
	// Use this for initialization
	void Start () {
        // Instance stays null until Start has run.
        _instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        if (bIsLock)
            return;
        // Only one event is forwarded per frame: if a press and a release land in the same frame,
        // only the press is passed on.
        if (Input.GetMouseButtonDown(0))
        {
            DragClickScript.PressRay();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            DragClickScript.UnPressRay();
        }
    }

    public void ResetIsLock()
    {
        bIsLock = true;
        // Invoke looks the method up by its name, so renaming InResetIsLock would leave the lock
        // set.
        Invoke("InResetIsLock", 5);
    }
    void InResetIsLock()
    {
        bIsLock = false;
    }

    public static ScrollBtns Instance
    {
        get
        {
            return _instance;
        }
    }
}
