/*
 * Slide switch for Commons.MusicSwitch, whose value is stored in PlayerPrefs under SetMusic. A
 * click flips the value, saves it, and slides SwitchTrans by calling Open or Close every 0.02 s.
 * The knob rests at x = 100 for value 0 and at x = -55 for value 1. Each slide ends by calling
 * MainAudioSources.OpenBackMusic.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingMUCSwitch : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{

    public Transform SwitchTrans;
    private bool isOpen;
    private float f_timer;

    void Start()
    {
        // With no saved key, 0 is stored, and both Commons.MusicSwitch and the knob are left as
        // they were.
        if (!PlayerPrefs.HasKey("SetMusic"))
        {
            PlayerPrefs.SetInt("SetMusic", 0);
        }
        else
        {
            Commons.MusicSwitch = (byte)(PlayerPrefs.GetInt("SetMusic"));
            if (Commons.MusicSwitch == 0)
            {
                // f_timer is still 0 here, so Lerp returns its first argument and the knob snaps
                // to its end position without animating.
                SwitchTrans.localPosition = new Vector3(Mathf.Lerp(100f, -55f, f_timer), 0, 0);
            }
            else
            {
                SwitchTrans.localPosition = new Vector3(Mathf.Lerp(-55f, 100f, f_timer), 0, 0);
            }
        }
            
    }

    void Update()
    {

    }

    public void OnPointerDown(PointerEventData dataData)
    {
    }

    public void OnPointerUp(PointerEventData dataData)
    {
    }

    public void OnPointerClick(PointerEventData dataData)
    {
        // isOpen is true while a slide runs, so clicks during a slide are dropped.
        if (isOpen)
            return;

        StartSwitch();
    }

    private void StartSwitch()
    {
        isOpen = true;
        f_timer = 0;
        if (Commons.MusicSwitch == 0)
        {
            Commons.MusicSwitch = 1;
            InvokeRepeating("Close", 0, 0.02f);
        }
        else
        {
            Commons.MusicSwitch = 0;
            InvokeRepeating("Open", 0, 0.02f);
        }

        PlayerPrefs.SetInt("SetMusic", Commons.MusicSwitch);
    }

    private void Open()
    {
        // Adding 0.07 per call gives 0.98 after 14 calls and reaches 1 on the 15th, about 0.3 s in
        // all. Lerp clamps the 1.05 overshoot.
        f_timer += 0.07f;
        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(-55f, 100f, f_timer), 0, 0);
        if (f_timer >= 1f)
        {
            CancelInvoke("Open");
            isOpen = false;
            MainAudioSources.Instance.OpenBackMusic();
        }
    }

    private void Close()
    {
        f_timer += 0.07f;
        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(100f, -55f, f_timer), 0, 0);
        if (f_timer >= 1f)
        {
            CancelInvoke("Close");
            isOpen = false;
            MainAudioSources.Instance.OpenBackMusic();
        }
    }
}
