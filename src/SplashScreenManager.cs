/*
 * Enables the splash Animator after half a second. DestroySplash starts the intro movie and
 * removes the splash object.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenManager : MonoBehaviour
{
    public PlayIntroMovie PlayScript;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<Animator>().enabled = true;
    }

    public void DestroySplash()
    {
        PlayScript.PlayMovie();
        DestroyObject(gameObject);
    }
}
