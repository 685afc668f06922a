/*
 * Each click toggles a pause of the word display and the movie and shows PlayObj while paused;
 * JumpMovieBtnOnClick stops the movie.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WordBackStop : MonoBehaviour, IPointerClickHandler {
	/// <summary>
	/// Starts false, so the first click pauses and the next click resumes.
	/// </summary>
	private bool isPause;

	void Start () {
	
	}
	
	void Update () {
		
	}

	public void OnPointerClick(PointerEventData eventData){
		if(!isPause){
			WordCanvas.Instance.PauseWord();
            ManagerScript.Instance.m_PlayMovie.PauseMoive();
			WordCanvas.Instance.PlayObj.SetActive(true);
			isPause = true;
		}
		else{
			WordCanvas.Instance.StartAddFM();
            ManagerScript.Instance.m_PlayMovie.StartMoive();
            WordCanvas.Instance.PlayObj.SetActive(false);
			isPause = false;
		}
	}

    public void JumpMovieBtnOnClick()
    {
        ManagerScript.Instance.m_PlayMovie.StopMoive();
    }

}
