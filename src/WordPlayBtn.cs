/*
 * Play button with press and release animations; a click resumes comments, starts the movie and
 * hides PlayObj.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WordPlayBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;

    #region Mono
    void Start()
    {

    }

	void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    	WordCanvas.Instance.StartAddFM();
        ManagerScript.Instance.m_PlayMovie.StartMoive();
    	WordCanvas.Instance.PlayObj.SetActive(false);
    }
    #endregion
    #region DataMethod
    public void Click()
    {
    }
	#endregion
}
