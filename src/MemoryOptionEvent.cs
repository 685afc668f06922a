using UnityEngine;

public class MemoryOptionEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void StartTie()
	{
		// Moves the top anchor to the final point before the fade-in starts, so the list starts
		// from there.
		MemoryPanel.Instance.TopAnchorPointTrans.position = MemoryPanel.Instance.FinalPointTrans.position;
		
		MemoryPanel.Instance.StartTie.StartTie();
		MemoryPanel.Instance.StartTie.CatchPoint();
	}

    public void JumpIn()
    {
        
    }
}
