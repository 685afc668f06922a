/*
 * Shows the result of a draw. Refresh expands the data's debris and clothes entries into one
 * GetPropData per unit of count, reorders them, and binds each to a hidden cell. OnClickOpen then
 * reveals them: cell 0 with its open animation when type is 1, or otherwise one cell per clock
 * tick, with the close button shown after the tenth. When an animation finishes, clothes (not
 * debris) get a particle effect coloured by mtype. Reset puts every cell and the page slots 1 and
 * 2 back to their starting state; Awake and Hide call it, so each showing starts from the same
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PribeZa.UI;
using LitJson;



public class UIDrawGetPropShowPage : TTUIPage
{

    private GetElement mGetElement;
    /// <summary>
    /// Cell container; the open steps address cells by child index.
    /// </summary>
    private RectTransform mboxPart;

    /// <summary>
    /// Rebuilt on each Refresh, with one entry per unit drawn.
    /// </summary>
    private List<GetPropData> mGetPropDatas;

    /// <summary>
    /// Stays -1 until Refresh reads type; 1 selects the single-open path in OnClickOpen.
    /// </summary>
    private int mtype = -1;
    public UIDrawGetPropShowPage()
        : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIDrawGetPropShow";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mboxPart = mGetElement.getRectTransform(0);

        EventTriggerListener.GetListener(mGetElement.getGameObject(3)).onPointerClick += delegate(GameObject eventData)
        {
            Hide();
        };
        // Open button; it starts the reveal sequence.
        mGetElement.getButton(1).onClick.AddListener(OnClickOpen);
        mGetPropDatas = new List<GetPropData>();
        // Called here so the cells start hidden before the first Refresh.
        Reset();
        UIResourceLoadMgr.LoadAsset_Texture("huode_biaoti", null, mGetElement.getRawImage(0));
    }

    public override void Refresh()
    {
        // Cleared so repeated showings do not pile up entries.
        mGetPropDatas.Clear();
        JsonData jd = data as JsonData;
        JsonData debrisList = jd["debris"];
        for (int i = 0; i < debrisList.Count; i++)
        {
            JsonData obj = debrisList[i];
            // An entry with count 3 becomes three separate entries, each with its own cell.
            int count = (int)obj["count"];
            for (int j = 0; j < count; j++)
            {
                GetPropData vo = new GetPropData();
                vo.ID = (int)obj["id"];
                vo.Name = obj["name"].ToString();
                vo.Icon = obj["image_name"].ToString();
                vo.Level = obj["level"].ToString();
                // The level string is parsed and cast to ClothesType, so level picks the particle
                // colour used later.
                vo.mtype = (ClothesType)int.Parse(vo.Level);
                vo.Type = "1";
                // Debris gets sound index 1 and skips the particle effect when opened.
                vo.isTatter = true;
                mGetPropDatas.Add(vo);
            }
        }

        JsonData clothesList = jd["clothes"];
        for (int i = 0; i < clothesList.Count; i++)
        {
            JsonData obj = clothesList[i];
            int count = (int)obj["count"];
            for (int j = 0; j < count; j++)
            {
                GetPropData vo = new GetPropData();

                vo.ID = (int)obj["id"];
                vo.Name = obj["name"].ToString();
                vo.Icon = obj["image_name"].ToString();
                vo.Level = obj["level"].ToString();
                vo.mtype = (ClothesType)int.Parse(vo.Level);
                vo.Type = "0";
                vo.isTatter = false;

                mGetPropDatas.Add(vo);
            }

        }
        // Util.Reshuffle reorders the list before binding, so cells follow that order rather than
        // the debris-then-clothes build order.
        Util.Reshuffle(mGetPropDatas);
        for (int i = 0; i < mGetPropDatas.Count; i++)
        {
            GameObject part;
            GetPropData vo = mGetPropDatas[i];
            // Cell 0 is the template object; later cells reuse container children or clone the
            // template into the container.
            if (i == 0)
            {
                part = mGetElement.getGameObject(0);
            }
            else if (i < mboxPart.childCount)
            {
                part = mboxPart.GetChild(i).gameObject;
            }
            else
            {
                part = GameObject.Instantiate(mGetElement.getGameObject(0)) as GameObject;
                part.transform.SetParent(mboxPart, false);
            }
            GetElement key = part.GetComponent<GetElement>();
            ItemSetProvideData item = key.getRectTransform(0).GetComponent<ItemSetProvideData>();
            item.SetProvideData(vo);
            // The data is stored on the cell so OnClickOpen can read it back with getObject(0).
            key.setObject(vo);
            // Each cell is parked at (180, -50) and hidden; the layout step below moves them when
            // there is more than one.
            part.GetComponent<RectTransform>().localPosition = new Vector3(180, -50, 0);
            part.SetActive(false);
            key.getGameObject(5).SetActive(false);
        }

        // Type 1 writes the single-draw text and "1" and shows slot 1; any other type writes the
        // ten-draw text and "10" and hides slot 1, which Reset shows again.
        mtype = (int)jd["type"];
        if (mtype == 1)
        {
            mGetElement.getText(0).text = "获得甜点一个，获得礼物盒一个";
            mGetElement.getText(1).text = "1";
            mGetElement.getGameObject(1).SetActive(true);
        }
        else
        {
            mGetElement.getText(0).text = "获得甜点十个，获得礼物盒十个";
            mGetElement.getText(1).text = "10";
            mGetElement.getGameObject(1).SetActive(false);
        }

        // A single item shows only cell 0 in its unopened state (slots 0 and 2).
        if (mGetPropDatas.Count == 1)
        {
            GameObject part = mGetElement.getGameObject(0);
            part.SetActive(true);

            GetElement key = part.GetComponent<GetElement>();
            key.getGameObject(0).SetActive(true);
            key.getGameObject(2).SetActive(true);
        }
        else
        {
            for (int a = mGetPropDatas.Count, i = 0; i < a; i++)
            {
                GetElement key = mboxPart.GetChild(i).gameObject.GetComponent<GetElement>();
                mboxPart.GetChild(i).gameObject.SetActive(true);
                Vector3 endPosition = Vector3.zero;
                // Two rows: cells 0–4 at x = -443 + 204i with y = 77 (0 gives -443, 4 gives 373),
                // and cells from 5 on at x = -430 + 200(i - 5) with y = -116 (5 gives -430, 9
                // gives 370).
                if (i < 5)
                {
                    endPosition = new Vector3(-443 + 204 * i, 77, 0);
                }
                else
                {
                    endPosition = new Vector3(-430 + 200 * (i - 5), -116, 0);
                }
                mboxPart.GetChild(i).GetComponent<RectTransform>().localPosition = endPosition;
                key.getGameObject(0).SetActive(true);
                key.getGameObject(2).SetActive(true);
            }
        }
        // The close button stays hidden until the reveal finishes.
        mGetElement.getGameObject(3).gameObject.SetActive(false);
    }
    /// <summary>
    /// Reveals the cells according to mtype, then hides page slot 2 until Reset shows it again.
    /// </summary>
    private void OnClickOpen()
    {
        if (mtype == 1)
        {
            GameObject part = mGetElement.getGameObject(0);
            part.SetActive(true);
            GetElement key = part.GetComponent<GetElement>();
            // Swaps the cell from its unopened look (slots 0 and 2) to its opened look (slots 1
            // and 3).
            key.getGameObject(0).SetActive(false);
            key.getGameObject(1).SetActive(true);
            key.getGameObject(2).SetActive(false);
            key.getGameObject(3).SetActive(true);


            GetPropData cGetPropData = key.getObject(0) as GetPropData;
            GameObject openAnim = key.getGameObject(4);
            openAnim.SetActive(true);
            // Sound index 1 plays for debris and index 0 for clothes.
            if (cGetPropData.isTatter)
            {
                transform.GetComponent<VoiceControl>().PlayOneShotByIndex(1);
            }
            else
            {
                transform.GetComponent<VoiceControl>().PlayOneShotByIndex(0);
            }


            UGUISpriteAnimation ugui = openAnim.GetComponent<UGUISpriteAnimation>();
            // Runs when the open animation ends: it hides the animation, shows the close button
            // and advances the guide; debris stops here, while clothes get particles.
            ugui.FinishCall = () =>
            {

                openAnim.SetActive(false);
                mGetElement.getGameObject(3).SetActive(true);
                MonoSingletion<GuideManager>.Instance.Next();
                if (cGetPropData.isTatter)
                {

                    return;
                }




                // Only xianding, chuanshuo and shishi switch on slot 5; both particle systems,
                // slots 5 and 6, get the same start colour, with alpha 0.59.
                switch (cGetPropData.mtype)
                {
                    case ClothesType.unknow:
                        break;
                    case ClothesType.xianding:
                        key.getGameObject(5).SetActive(true);
                        key.getGameObject(5).GetComponent<ParticleSystem>().startColor = new Color(0.95f, 0.17f, 0.17f, 0.59f);
                        key.getGameObject(6).GetComponent<ParticleSystem>().startColor = new Color(0.95f, 0.17f, 0.17f, 0.59f);
                        break;
                    case ClothesType.chuanshuo:
                        key.getGameObject(5).SetActive(true);
                        key.getGameObject(5).GetComponent<ParticleSystem>().startColor = new Color(1f, 0.65f, 0.32f, 0.59f);
                        key.getGameObject(6).GetComponent<ParticleSystem>().startColor = new Color(1f, 0.65f, 0.32f, 0.59f);
                        break;
                    case ClothesType.shishi:
                        key.getGameObject(5).SetActive(true);
                        key.getGameObject(5).GetComponent<ParticleSystem>().startColor = new Color(0.87f, 0.27f, 0.94f, 0.59f);
                        key.getGameObject(6).GetComponent<ParticleSystem>().startColor = new Color(0.87f, 0.27f, 0.94f, 0.59f);
                        break;
                    default:
                        break;
                }



            };
            ugui.StartAni();
        }
        else
        {
            // Captured by the tick closure: it picks the next cell and counts the cells opened.
            int a = 0;
            ClockTools.Add("UIDrawGetPropShowPageClock", delegate(object o)
            {
                // Each tick opens container child a, so cells open in order.
                GameObject part = mboxPart.GetChild(a).gameObject;
                part.SetActive(true);
                GetElement key = part.GetComponent<GetElement>();
                key.getGameObject(0).SetActive(false);
                key.getGameObject(1).SetActive(true);
                key.getGameObject(2).SetActive(false);
                key.getGameObject(3).SetActive(true);


                GetPropData cGetPropData = key.getObject(0) as GetPropData;
                GameObject openAnim = key.getGameObject(4);
                openAnim.SetActive(true);
                UGUISpriteAnimation ugui = openAnim.GetComponent<UGUISpriteAnimation>();
                if (cGetPropData.isTatter)
                {
                    transform.GetComponent<VoiceControl>().PlayOneShotByIndex(1);
                }
                else
                {
                    transform.GetComponent<VoiceControl>().PlayOneShotByIndex(0);
                }
                ugui.FinishCall = () =>
                {
                    openAnim.SetActive(false);

                    if (cGetPropData.isTatter)
                    {

                        return;
                    }
                    switch (cGetPropData.mtype)
                    {
                        case ClothesType.unknow:
                            break;
                        case ClothesType.xianding:
                            key.getGameObject(5).SetActive(true);
                            key.getGameObject(5).GetComponent<ParticleSystem>().startColor = new Color(0.95f, 0.17f, 0.17f, 0.59f);
                            key.getGameObject(6).GetComponent<ParticleSystem>().startColor = new Color(0.95f, 0.17f, 0.17f, 0.59f);
                            break;
                        case ClothesType.chuanshuo:
                            key.getGameObject(5).SetActive(true);
                            key.getGameObject(5).GetComponent<ParticleSystem>().startColor = new Color(1f, 0.65f, 0.32f, 0.59f);
                            key.getGameObject(6).GetComponent<ParticleSystem>().startColor = new Color(1f, 0.65f, 0.32f, 0.59f);
                            break;
                        case ClothesType.shishi:
                            key.getGameObject(5).SetActive(true);
                            key.getGameObject(5).GetComponent<ParticleSystem>().startColor = new Color(0.87f, 0.27f, 0.94f, 0.59f);
                            key.getGameObject(6).GetComponent<ParticleSystem>().startColor = new Color(0.87f, 0.27f, 0.94f, 0.59f);
                            break;
                        default:
                            break;
                    }



                };
                ugui.StartAni();
                a++;
                // After the tenth cell, the close button is shown.
                if (a >= 10)
                {
                    mGetElement.getGameObject(3).SetActive(true);
                }
            }, 0.4f, 0, 0, 10, null);


        }
        mGetElement.getGameObject(2).SetActive(false);
    }
    public override void Hide()
    {
        // The clock is removed first so no remaining tick opens a cell after Reset hides them.
        ClockTools.Remove("UIDrawGetPropShowPageClock");
        base.Hide();
        if (mHindCall != null)
        {
            mHindCall(null);
        }
        mHindCall = null;

        // Resets the cells after the hide so the next Refresh and open start from the unopened
        // state.
        Reset();
    }


    /// <summary>
    /// Hides every child of the container and clears its slots 0–5, then shows page slots 1 and 2
    /// again.
    /// </summary>
    public void Reset()
    {
        for (int a = mboxPart.childCount, i = 0; i < a; i++)
        {
            mboxPart.GetChild(i).gameObject.SetActive(false);
            GetElement key = mboxPart.GetChild(i).gameObject.GetComponent<GetElement>();
            key.getGameObject(0).SetActive(false);
            key.getGameObject(1).SetActive(false);
            key.getGameObject(2).SetActive(false);
            key.getGameObject(4).SetActive(false);
            key.getGameObject(3).SetActive(false);
            key.getGameObject(5).SetActive(false);


        }
        mGetElement.getGameObject(1).SetActive(true);
        mGetElement.getGameObject(2).SetActive(true);
    }

}

/// <summary>
/// Adds to PropVo the data that decides how a drawn item is revealed: isTatter picks the sound and
/// skips the particle effect, and mtype, cast from level, picks the particle colour.
/// </summary>
public class GetPropData : PropVo
{
    public bool isTatter;
    public ClothesType mtype;


}
