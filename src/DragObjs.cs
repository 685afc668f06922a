/*
 * Drives a carousel of DragCtr cards that turns as the pointer drags horizontally. Init records a
 * fixed pose for each slot (x position, scale, Y rotation, alpha, sibling layer) from the starting
 * layout. While a card is pressed, DragDelta blends every card from its slot's pose toward the
 * neighbouring slot's pose in proportion to the drag. At a full step the card list shifts by one
 * so each card owns its new slot, and the drag resets.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragObjs : MonoBehaviour
{
    public DragTheObjs DragTheObjsScript;

    /// <summary>
    /// The per-slot pose arrays are indexed by position in List_SaveDTO, not by List_Items; the
    /// slots stay fixed while cards move through them.
    /// </summary>
    [HideInInspector]
    public int[] arr_ItemsPos;
    [HideInInspector]
    public Vector2[] arr_ItemsScale;
    [HideInInspector]
    public short[] arr_ItemsRotate;
    [HideInInspector]
    public byte[] arr_ItemsLayer;
    [HideInInspector]
    public float[] arr_canvasGroup;

    [HideInInspector]
    public bool b_isPressed;

    [HideInInspector]
    public float fLastPosX;
    [HideInInspector]
    public float fNowPosX;

    private float fDeltaPos;
    /// <summary>
    /// Fraction of one step per pixel of drag.
    /// </summary>
    private float f_scrollRate;
    /// <summary>
    /// Absolute step fraction of the accumulated drag, used as the blend factor.
    /// </summary>
    float f_countRate;
    /// <summary>
    /// Signed drag in pixels since the last completed step; its sign sets the direction.
    /// </summary>
    float f_countScroll;

    /// <summary>
    /// Cards in slot order, rotated in place at each completed step.
    /// </summary>
    List<DragCtr> List_SaveDTO = new List<DragCtr>();

    static DragObjs _instance;
    void Start()
    {
        _instance = this;

        // Screen.width / 2 is integer division; on a 1080-pixel screen the rate is 1/540, so 540
        // px of drag moves every card one slot.
        f_scrollRate = 1f / (Screen.width / 2);

        Init();
    }

    void Update()
    {
        DragDelta();
    }

    public void Init()
    {
        arr_ItemsPos = new int[DragTheObjsScript.List_Items.Count];
        arr_ItemsScale = new Vector2[DragTheObjsScript.List_Items.Count];
        arr_ItemsRotate = new short[DragTheObjsScript.List_Items.Count];
        arr_ItemsLayer = new byte[DragTheObjsScript.List_Items.Count];
        arr_canvasGroup = new float[DragTheObjsScript.List_Items.Count];

        // Rounds half the count up: 5 cards give 2 + 1 = 3.
        int iCenter = (DragTheObjsScript.List_Items.Count / 2) + DragTheObjsScript.List_Items.Count % 2;
        for (int i = 0; i < iCenter; i++)
        {
            // Slots take the first iCenter items in order and the rest in reverse, so for 5 items
            // the slots hold items 0, 1, 2, 4, 3.
            List_SaveDTO.Add(DragTheObjsScript.List_Items[i]);

            // Slot 0 faces front and the other first-half slots turn 40 degrees on Y. The index is
            // the item index, but both halves cover the same index ranges as their slots, so the
            // values match slot order.
            if (i == 0)
                arr_ItemsRotate[i] = 0;
            else
                arr_ItemsRotate[i] = 40;
        }

        for (int i = DragTheObjsScript.List_Items.Count - 1; i >= iCenter; i--)
        {
            List_SaveDTO.Add(DragTheObjsScript.List_Items[i]);

            // Every second-half slot turns -40 degrees.
            arr_ItemsRotate[i] = -40;
        }

        for (int i = 0; i < List_SaveDTO.Count; i++)
        {
            // Positions are truncated to int. The y value is not recorded, and DragDelta keeps
            // each card's current y.
            arr_ItemsPos[i] = (int)List_SaveDTO[i].transform.localPosition.x;
            arr_ItemsScale[i] = new Vector2(List_SaveDTO[i].transform.localScale.x, List_SaveDTO[i].transform.localScale.y);
            arr_ItemsLayer[i] = List_SaveDTO[i].byLayer;
            // Applies the slot rotation at once, replacing the rotation set in the scene.
            List_SaveDTO[i].transform.localEulerAngles = new Vector3(0, arr_ItemsRotate[i], 0);
            arr_canvasGroup[i] = List_SaveDTO[i]._CanvasGroupScript.alpha;
        }
    }

    void DragDelta()
    {
        if (b_isPressed)
        {
            fNowPosX = Input.mousePosition.x;

            // Movement is measured frame to frame. DragCtr resets fLastPosX on press, so a new
            // press continues from the accumulated drag without a jump.
            fDeltaPos = fNowPosX - fLastPosX;
            fLastPosX = fNowPosX;

            f_countScroll += fDeltaPos;

            // Mathf.Lerp clamps t to 0..1, so a drag beyond one step holds each card at its target
            // until the shift below.
            f_countRate = f_scrollRate * Mathf.Abs(f_countScroll);

            // When the accumulated drag is exactly zero, nothing moves, and cards keep their last
            // pose after release.
            for (int i = 0; i < List_SaveDTO.Count; i++)
            {
                // A rightward drag sends each card toward the next slot's pose, and the last
                // slot's card wraps to slot 0.
                if (f_countScroll > 0)
                {
                    if (i == List_SaveDTO.Count - 1)
                    {

                        List_SaveDTO[i].transform.localScale = new Vector2(Mathf.Lerp(arr_ItemsScale[i].x, arr_ItemsScale[0].x, f_countRate), Mathf.Lerp(arr_ItemsScale[i].y, arr_ItemsScale[0].y, f_countRate));
                        List_SaveDTO[i].transform.localEulerAngles = new Vector3(0, Mathf.Lerp(arr_ItemsRotate[i], arr_ItemsRotate[0], f_countRate), 0);
                        List_SaveDTO[i].transform.localPosition = new Vector3(Mathf.Lerp(arr_ItemsPos[i], arr_ItemsPos[0], f_countRate), List_SaveDTO[i].transform.localPosition.y,0);
                        List_SaveDTO[i]._CanvasGroupScript.alpha = Mathf.Lerp(arr_canvasGroup[i], arr_canvasGroup[0], f_countRate);
                    }
                    else
                    {
                        List_SaveDTO[i].transform.localScale = new Vector2(Mathf.Lerp(arr_ItemsScale[i].x, arr_ItemsScale[i + 1].x, f_countRate), Mathf.Lerp(arr_ItemsScale[i].y, arr_ItemsScale[i + 1].y, f_countRate));
                        List_SaveDTO[i].transform.localEulerAngles = new Vector3(0, Mathf.Lerp(arr_ItemsRotate[i], arr_ItemsRotate[i + 1], f_countRate), 0);
                        List_SaveDTO[i].transform.localPosition = new Vector3(Mathf.Lerp(arr_ItemsPos[i], arr_ItemsPos[i + 1], f_countRate), List_SaveDTO[i].transform.localPosition.y, 0);
                        List_SaveDTO[i]._CanvasGroupScript.alpha = Mathf.Lerp(arr_canvasGroup[i], arr_canvasGroup[i + 1], f_countRate);
                    }

                    // The check runs on the last card so every card has reached its target before
                    // the list shifts: [A,B,C] becomes [C,A,B], and sibling order is reapplied
                    // from the slot layers. Resetting both counters drops any drag beyond one
                    // step.
                    if (i == List_SaveDTO.Count - 1 && f_countRate >= 1)
                    {
                        DragCtr _DragCtr = List_SaveDTO[List_SaveDTO.Count - 1];
                        for (int j = List_SaveDTO.Count - 1; j >= 0; j--)
                        {
                            if (j > 0)
                            {
                                List_SaveDTO[j] = List_SaveDTO[j - 1];
                            }
                            else
                            {
                                List_SaveDTO[j] = _DragCtr;
                            }
                            List_SaveDTO[j].transform.SetSiblingIndex(arr_ItemsLayer[j]);
                        }

                        f_countRate = 0;
                        f_countScroll = 0;
                    }
                }
                else if(f_countScroll < 0)
                {
                    // A leftward drag mirrors this: each card moves toward the previous slot, and
                    // slot 0's card wraps to the last slot.
                    if (i == 0)
                    {
                        List_SaveDTO[i].transform.localScale = new Vector2(Mathf.Lerp(arr_ItemsScale[i].x, arr_ItemsScale[arr_ItemsPos.Length - 1].x, f_countRate), Mathf.Lerp(arr_ItemsScale[i].y, arr_ItemsScale[arr_ItemsPos.Length - 1].y, f_countRate));
                        List_SaveDTO[i].transform.localEulerAngles = new Vector3(0, Mathf.Lerp(arr_ItemsRotate[i], arr_ItemsRotate[arr_ItemsPos.Length - 1], f_countRate), 0);
                        List_SaveDTO[i].transform.localPosition = new Vector3(Mathf.Lerp(arr_ItemsPos[i], arr_ItemsPos[arr_ItemsPos.Length - 1], f_countRate), List_SaveDTO[i].transform.localPosition.y,0);
                        List_SaveDTO[i]._CanvasGroupScript.alpha = Mathf.Lerp(arr_canvasGroup[i], arr_canvasGroup[arr_ItemsPos.Length - 1], f_countRate);
                    }
                    else
                    {
                        List_SaveDTO[i].transform.localScale = new Vector2(Mathf.Lerp(arr_ItemsScale[i].x, arr_ItemsScale[i - 1].x, f_countRate), Mathf.Lerp(arr_ItemsScale[i].y, arr_ItemsScale[i - 1].y, f_countRate));
                        List_SaveDTO[i].transform.localEulerAngles = new Vector3(0, Mathf.Lerp(arr_ItemsRotate[i], arr_ItemsRotate[i - 1], f_countRate), 0);
                        List_SaveDTO[i].transform.localPosition = new Vector3(Mathf.Lerp(arr_ItemsPos[i], arr_ItemsPos[i - 1], f_countRate), List_SaveDTO[i].transform.localPosition.y, 0);
                        List_SaveDTO[i]._CanvasGroupScript.alpha = Mathf.Lerp(arr_canvasGroup[i], arr_canvasGroup[i - 1], f_countRate);
                    }

                    // Here the list shifts the other way, so [A,B,C] becomes [B,C,A].
                    if (i == List_SaveDTO.Count - 1 && f_countRate >= 1)
                    {
                        DragCtr _DragCtr = List_SaveDTO[0];
                        for (int j = 0; j < List_SaveDTO.Count; j++)
                        {
                            if (j < List_SaveDTO.Count - 1)
                            {
                                List_SaveDTO[j] = List_SaveDTO[j + 1];
                            }
                            else
                            {
                                List_SaveDTO[j] = _DragCtr;
                            }
                            List_SaveDTO[j].transform.SetSiblingIndex(arr_ItemsLayer[j]);
                        }

                        f_countRate = 0;
                        f_countScroll = 0;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Null until Start runs; DragCtr reads it in its pointer handlers.
    /// </summary>
    public static DragObjs Instance
    {
        get
        {
            return _instance;
        }
    }
}
