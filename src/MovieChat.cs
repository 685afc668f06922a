/*
 * Drives the dialogue box used in movie and date scenes. The mode methods reposition and resize
 * the chat panel, and SetMovieChat fills in the speaker, text colour and three choice labels.
 * SetShow and SetHide toggle the box, the next marker and the choice panel. Button clicks come
 * back through OnClick and Options, which raise the Next and Option events that scene code
 * subscribes to.
 */
using UnityEngine;
using UnityEngine.UI;
public class MovieChat : MonoBehaviour
{

    public delegate void OnClickNext();
    public event OnClickNext Next_Event;
    public event OnClickNext Option1_Event;
    public event OnClickNext Option2_Event;
    public event OnClickNext Option3_Event;

    public GameObject Other;
    public Text OtherName;
    public GameObject My;
    public Text MyName;
    public Text Dialogue;

    public GameObject NextButton;
    public Animator ChatEffect;

    public RectTransform ChatTrans;
    public RectTransform BackTrans;

    public GameObject SelectObj;
    public Text[] OptionTexts;

    /// <summary>
    /// Movie layout uses centre anchors with a y offset of -35. Date and select layouts use
    /// bottom-centre anchors with y offsets of -30 and 8.
    /// </summary>
    Vector2 MovieVecMin = new Vector2(0.5f, 0.5f);
    Vector2 MovieVecMax = new Vector2(0.5f, 0.5f);
    Vector3 MoviePos = new Vector3(0f, -35f, 0f);

    Vector2 DateVecMin = new Vector2(0.5f, 0f);
    Vector2 DateVecMax = new Vector2(0.5f, 0f);
    Vector3 DatePos = new Vector3(0f, -30f, 0f);

    Vector3 SelectPos = new Vector3(0f, 8f, 0f);

    /// <summary>
    /// The background is 170 high for plain dialogue and 210 when choices show. The width is 1368
    /// in both cases.
    /// </summary>
    Vector2 Delata = new Vector2(1368f, 170f);
    Vector2 SelectDelata = new Vector2(1368f, 210f);



    public void MovieMode()
    {

        ChatTrans.anchorMin = MovieVecMin;
        ChatTrans.anchorMax = MovieVecMax;
        ChatTrans.localPosition = MoviePos;

        BackTrans.sizeDelta = Delata;
    }
    public void DateMode()
    {

        // Anchors are reset to the centre before the local position is set and moved to
        // bottom-centre afterwards. The position is therefore always applied against centred
        // anchors, whichever mode ran before.
        ChatTrans.anchorMin = MovieVecMin;
        ChatTrans.anchorMax = MovieVecMax;

        BackTrans.sizeDelta = Delata;

        ChatTrans.localPosition = DatePos;

        ChatTrans.anchorMin = DateVecMin;
        ChatTrans.anchorMax = DateVecMax;
    }
    /// <summary>
    /// Follows the same sequence as DateMode, but uses the taller background and raises the panel
    /// to y 8 to make room for the choices.
    /// </summary>
    public void SelectMode()
    {

        ChatTrans.anchorMin = MovieVecMin;
        ChatTrans.anchorMax = MovieVecMax;

        BackTrans.sizeDelta = SelectDelata;

        ChatTrans.localPosition = SelectPos;

        ChatTrans.anchorMin = DateVecMin;
        ChatTrans.anchorMax = DateVecMax;
    }



    public void SetHide()
    {
        NextButton.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// mark true turns on the next button and its glint. mark false stops the glint but leaves
    /// NextButton as it was, and only SetHide turns it off.
    /// </summary>
    public void SetShow(bool mark = false,bool select = false)
    {
        gameObject.SetActive(true);
        if (mark)
        {
            NextButton.SetActive(true);
            ChatEffect.SetBool("MarkGlint", true);
        }
        else
        {
            ChatEffect.SetBool("MarkGlint", false);
        }
        if (select)
        {
            SelectObj.SetActive(true);
        }
        else
        {
            SelectObj.SetActive(false);
        }
    }

    public void OnClick()
    {
        Next_Event();
    }

    /// <summary>
    /// Numbers outside 1 to 3, or an option with no subscribers, do nothing.
    /// </summary>
    public void Options(int num)
    {
        if (num == 1 && Option1_Event != null)
        {
            Option1_Event();
        }
        else if (num == 2 && Option2_Event != null)
        {
            Option2_Event();
        }
        else if (num == 3 && Option3_Event != null)
        {
            Option3_Event();
        }
    }


    public void SetMovieChat(string name, string chat, string[] select = null)
    {
        ChatTrans.gameObject.SetActive(true);
        // The speaker name 我 marks the player. It shows the player's role name, or 我 when no role
        // data exists, with one text colour; any other name shows on the other side with a second
        // colour.
        if (name == "我")
        {
            Other.SetActive(false);
            My.SetActive(true);

            if (GameMain.Instance != null && GameMain.m_RoleData != null)
                MyName.text = GameMain.m_RoleData.Name;
            else
                MyName.text = "我";

            Dialogue.color = Help.ParseColor("454545", 0, 1f);
        }
        else
        {
            Other.SetActive(true);
            My.SetActive(false);
            OtherName.text = name;
            Dialogue.color = Help.ParseColor("F0829B", 0, 1f);
        }
        // Every @我 in the line is replaced with the player's role name when role data exists.
        if (GameMain.Instance != null && GameMain.m_RoleData != null)
            Dialogue.text = chat.Replace("@我", GameMain.m_RoleData.Name);
        else
            Dialogue.text = chat;
        // When select is given it must hold at least three entries, because exactly the first
        // three fill OptionTexts. A null select leaves the previous labels in place.
        if (select != null)
        {
            for (int i = 0; i < 3; i++)
            {
                OptionTexts[i].text = select[i];
            }
        }
    }
}
