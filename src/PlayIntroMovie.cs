/*
 * Plays the intro movie through the shared player on ManagerScript, then hands over to the login
 * screen. PlayMovie preloads the LoginCamera panel before playback starts. Either the movie's
 * finish event or a skip call ends in StopMovie, which shows that panel and destroys the intro
 * canvas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayIntroMovie : MonoBehaviour
{
    public GameObject Canvas;
    public GameObject SkipButton;

    public void PlayMovie()
    {
        UIResourceLoadMgr.LoadUIPanelBeforehand("LoginCamera", "LoginCamera");
        PlayMove();
    }

    void PlayMove()
    {
        StartCoroutine(ManagerScript.Instance.m_PlayMovie.Play("intro", false, true, true));
        ManagerScript.Instance.m_PlayMovie.SetFinishEvent(OnFinished);

        string HotUpdate = PlayerPrefs.GetString("HotUpdate");
        // GetString returns an empty string for a missing key, so the skip button appears only
        // after a HotUpdate value has been stored.
        if (HotUpdate != string.Empty)
        {
            SkipButton.SetActive(true);
        }
    }

    void LoadBeforehandFinish(Object o, params object[] args)
    {
        // Preloads queued panels one at a time: each finished load dequeues the next and passes
        // this method as its callback, stopping when the queue is empty.
        Queue<LoadBeforehandVo> loadQua = args[0] as Queue<LoadBeforehandVo>;
        if (loadQua.Count <= 0)
        {
            return;
        }
        LoadBeforehandVo Node = loadQua.Dequeue();
        UIResourceLoadMgr.LoadUIPanelBeforehand(Node.path, Node.name, LoadBeforehandFinish, loadQua);
    }

    void OnFinished()
    {
        StopMovie(true);
    }

    public void StopMovie(bool bFinish = false)
    {
        ManagerScript.Instance.m_PlayMovie.DelFinishEvent(OnFinished);
        // bFinish is true when the movie ended by itself, so only a skip has to stop playback.
        if (!bFinish)
        {
            ManagerScript.Instance.m_PlayMovie.StopMoive();
        }
        GameIntoLogin();
    }

    void GameIntoLogin()
    {
        UIResourceLoadMgr.GetUIPanel("LoginCamera");
        Object.DestroyObject(Canvas);
    }
}
