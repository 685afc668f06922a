using UnityEngine;

public class SetCanvas : MonoBehaviour {
  public Canvas _canvas;
	// Use this for initialization
	void Start () {
    try {
      // Any exception, such as a null GameMain.Instance, is swallowed, and the canvas keeps its
      // current worldCamera.
      _canvas.worldCamera = GameMain.Instance.m_MainCamera;
    } catch
    {
    }
  }
	
	// Update is called once per frame
	void Update () {
	
	}
}
