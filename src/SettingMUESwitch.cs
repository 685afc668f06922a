/*
 * Slide switch for Commons.MusEffSwitch, saved in PlayerPrefs as SetEffect. A click plays a button
 * sound, flips and saves the value, and slides SwitchTrans by calling Open or Close every 0.02 s.
 * The knob moves toward x = 100 for value 0 and toward x = -55 for value 1. When the slide
 * finishes, MainAudioSources.OpenEffectMusic is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingMUESwitch : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{

    public Transform SwitchTrans;
    private bool isOpen;
    private float f_timer;

    void Start()
    {
        // Without a saved key, 0 is stored, and neither the flag nor the knob is changed.
        if (!PlayerPrefs.HasKey("SetEffect"))
        {
            PlayerPrefs.SetInt("SetEffect", 0);
        }
        else
        {
            Commons.MusEffSwitch = (byte)PlayerPrefs.GetInt("SetEffect");
            if (Commons.MusEffSwitch == 0)
            {
                // f_timer is 0 at start, so Lerp yields its first argument: value 0 puts the knob
                // at 100, and value 1 puts it at -55.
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
        // isOpen stays true until Open or Close finishes, so clicks made during a slide are
        // ignored.
        if (isOpen)
            return;

        StartSwitch();
    }

    private void StartSwitch()
    {
        isOpen = true;
        f_timer = 0;
        if (Commons.MusEffSwitch == 0)
        {
            MainAudioSources.Instance.PlayEffectSound(eButtons.botton);
            Commons.MusEffSwitch = 1;
            InvokeRepeating("Close", 0, 0.02f);
        }
        else
        {
            Commons.MusEffSwitch = 0;
            MainAudioSources.Instance.PlayEffectSound(eButtons.botton);
            InvokeRepeating("Open", 0, 0.02f);
        }

        PlayerPrefs.SetInt("SetEffect", Commons.MusEffSwitch);
    }

    private void Open()
    {
        // Steps of 0.07 reach 1 on the 15th call, and Lerp clamps the 1.05 overshoot to the end
        // point.
        f_timer += 0.07f;
        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(-55f, 100f, f_timer), 0, 0);
        if (f_timer >= 1f)
        {
            CancelInvoke("Open");
            isOpen = false;
            MainAudioSources.Instance.OpenEffectMusic();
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
            MainAudioSources.Instance.OpenEffectMusic();
        }
    }
}
