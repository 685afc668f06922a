/*
 * Pinch-zooms a RectTransform and its content by resizing sizeDelta from the sizes captured in
 * Start. On each frame with two touches, the change in finger distance since the last frame adds
 * one scale unit per 100 pixels, clamped to MinScale..MaxScale. The YueHui gallery's ScrollRect is
 * disabled when a second finger lands and re-enabled when a finger lifts. ResetRS restores the
 * original size.
 */
using UnityEngine;

public class MemoryYHScale : MonoBehaviour
{
    public RectTransform rtf;
    public RectTransform contentRTF;
    public float MaxScale;
    public float MinScale;
    float SFCounter = 1;
    Touch oldTouch1;
    Touch oldTouch2;
    int orinSizeX;
    int orinSizeY;
    float scaleFactor;
    Vector3 ve3_firstPos;
    float f_closeTimer;
    
    void Start()
    {
        // Captured once and truncated to whole units; zoom and ResetRS both scale from these
        // values.
        orinSizeX = (int)rtf.sizeDelta.x;
        orinSizeY = (int)rtf.sizeDelta.y;
    }

    void Update()
    {
        if (Input.touchCount <= 0)
        {
            return;
        }
        Touch touch1 = Input.GetTouch(0);
        if (Input.touchCount == 1)
        {
            if (touch1.phase == TouchPhase.Began)
            {
                f_closeTimer = 0;
                ve3_firstPos = Input.mousePosition;
            }
            else if (touch1.phase == TouchPhase.Stationary)
            {
                f_closeTimer += Time.deltaTime;
            }
            else if (touch1.phase == TouchPhase.Moved)
            {
                f_closeTimer += Time.deltaTime;
            }
            else if (touch1.phase == TouchPhase.Ended)
            {
                if (f_closeTimer <= 0.2f)
                {
                    if (ve3_firstPos == Input.mousePosition)
                    {
                    }
                }
                // Lifting a single finger re-enables scrolling whatever the tap timing was.
                MemoryPanel.Instance.MemoryYueHuisScript.ScrollRectScript.enabled = true;
            }
        }

        if (Input.touchCount < 2)
        {
            return;
        }
        Touch touch2 = Input.GetTouch(1);
        // On the frame a second finger lands, only the baseline pair is stored, so the first
        // change is measured from here.
        if (touch2.phase == TouchPhase.Began)
        {
            MemoryPanel.Instance.MemoryYueHuisScript.ScrollRectScript.enabled = false;
            oldTouch2 = touch2;
            oldTouch1 = touch1;
            return;
        }
        if (touch2.phase == TouchPhase.Ended)
        {
            MemoryPanel.Instance.MemoryYueHuisScript.ScrollRectScript.enabled = true;
        }
        float oldLengh = Vector2.Distance(oldTouch1.position, oldTouch2.position);
        float nowLengh = Vector2.Distance(touch1.position, touch2.position);
        float offLengh = nowLengh - oldLengh;

        // Fingers moving from 300 to 350 pixels apart add 0.5; a step past a bound snaps to that
        // bound.
        scaleFactor = offLengh / 100f;

        if (SFCounter + scaleFactor > MaxScale)
        {
            SFCounter = MaxScale;
        }
        else if (SFCounter + scaleFactor < MinScale)
        {
            SFCounter = MinScale;
        }
        else
        {
            SFCounter += scaleFactor;
        }

        rtf.sizeDelta = new Vector2(orinSizeX * SFCounter, orinSizeY * SFCounter);
        contentRTF.sizeDelta = new Vector2(orinSizeX * SFCounter, orinSizeY * SFCounter);
        
        oldTouch1 = touch1;
        oldTouch2 = touch2;
    }

    void DragMove()
    {

    }

    public void ResetRS()
    {
        rtf.sizeDelta = new Vector2(orinSizeX, orinSizeY);
        contentRTF.sizeDelta = new Vector2(orinSizeX, orinSizeY);
        SFCounter = 1;
    }
}
