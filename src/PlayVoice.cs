/*
 * Loads an mp3 by name from the assets path and plays it on this object's AudioSource. Start must
 * have run first, so the source is cached.
 */
using UnityEngine;
using System.Collections;

public class PlayVoice : MonoBehaviour {

    AudioSource m_Audio;

    void Start()
    {
        m_Audio = GetComponent<AudioSource>();
    }

    public IEnumerator Play(string audio)
    {
		string path = string.Empty;
		path = string.Format("{0}{1}.mp3", ManagerScript.Instance.AssetsPath,  audio);
        WWW www_audio = new WWW(path);
        // On a load error it only logs and keeps the previous clip.
        yield return www_audio;
        if (www_audio.error != null)
        {
            Debug.Log(www_audio.error);
            yield break;
        }
        m_Audio.clip = www_audio.GetAudioClip();
        www_audio.Dispose();

        m_Audio.Play();
    }

	public void Stop(){
		m_Audio.Stop ();
	}

	/// <summary>
	/// Length in seconds of the last loaded clip; it needs a clip to have been loaded.
	/// </summary>
	public float GetClipLeng(){
		return m_Audio.clip.length;
	}
}
