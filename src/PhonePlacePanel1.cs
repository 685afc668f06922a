/*
 * Builds the first layer of date places. On start it loads the Place prefab and creates one card
 * per type-0 row of date_place, waiting for each picture to load before filling it. It numbers the
 * cards from 1 and locks them by day. Once all cards exist it sets up each card's sub-places and
 * starts the main panel fade, plus the call-panel fade in date mode. StartMove separately slides
 * the panel between x 0 and 1300 over one second.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhonePlacePanel1 : MonoBehaviour
{
    public List<PhonePlace> List_PP = new List<PhonePlace>();
    public Transform parent;
    public Animation _animation;
    private bool b_isMove;
    private float f_timer;
    private byte by_dir;
    private float f_posOri;
    private float f_posTar;
    private GameObject Place;

    private void Start()
    {
        base.StartCoroutine(this.InitSence());
    }

    private void Update()
    {
        this.Move();
    }

    private IEnumerator InitSence()
    {
        // Scene orders start at 1 and follow the query's row order, so the third row becomes scene
        // 3.
        byte buildCount = 1;
        this.Place = (Resources.Load("Phone/Place") as GameObject);
        SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select id,name,pic,day from date_place where type =0");
        while (reader.Read())
        {
            GameObject clone = UnityEngine.Object.Instantiate<GameObject>(this.Place);
            clone.transform.SetParent(this.parent);
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            PhonePlace theP = clone.GetComponent<PhonePlace>();
            bool isload = false;
            UIResourceLoadMgr.LoadAsset_Texture(reader.GetString(reader.GetOrdinal("pic")), new OptionalSingleParams(delegate (object o)
            {
                isload = true;
                return;
            }), theP._placeImg);
            // The reader stays open across frames while each picture loads. The callback sets
            // isload, and the loop yields until then.
            while (!isload)
            {
                yield return null;
            }
            theP._placeNameText.text = reader.GetString(reader.GetOrdinal("name"));
            theP.byWitchLayer = 0;
            theP.bySenceOrder = buildCount;
            theP.byUnLock = reader.GetByte(reader.GetOrdinal("day"));
            // Type 0 means day-based locking against the day column.
            theP.ComLock(0);
            this.List_PP.Add(theP);
            buildCount += 1;
        }
        for (int i = 0; i < this.List_PP.Count; i++)
        {
            // Sub-places are numbered 1-based by list position, matching bySenceOrder.
            this.List_PP[i].PhonePlaceSPlacesScritp.SetPlaces((byte)(i + 1));
        }
        // The call overlay fades only in date mode, while the main panel fades in every mode.
        if (PhonePlaceMainPanel.WitchOption == 0)
        {
            PhonePanel.Instance.StartAlphaCallPanel();
        }
        PhonePlaceMainPanel.Instance.StartAlpha();
        yield break;
    }

    public void StartMove()
    {
        this.f_timer = 0f;
        // by_dir alternates between 0 and 1, so each call reverses the previous slide: 0 to 1300,
        // then 1300 back to 0.
        if (this.by_dir == 0)
        {
            this.f_posOri = 0f;
            this.f_posTar = 1300f;
            this.by_dir = 1;
        }
        else if (this.by_dir == 1)
        {
            this.f_posOri = 1300f;
            this.f_posTar = 0f;
            this.by_dir = 0;
        }
        this.b_isMove = true;
    }

    private void Move()
    {
        if (this.b_isMove)
        {
            this.f_timer += Time.deltaTime;
            // Mathf.Lerp clamps t at 1, so the last frame lands exactly on the target.
            base.transform.localPosition = new Vector3(Mathf.Lerp(this.f_posOri, this.f_posTar, this.f_timer), 0f, 0f);
            if (this.f_timer >= 1f)
            {
                this.b_isMove = false;
            }
        }
    }

    public void ScaleBig()
    {
        this._animation.Play("Place1Big");
    }

    public void ShowPlace()
    {
        for (int i = 0; i < this.List_PP.Count; i++)
        {
            this.List_PP[i].gameObject.SetActive(true);
        }
    }

    public void HidePlace()
    {
        for (int i = 0; i < this.List_PP.Count; i++)
        {
            this.List_PP[i].gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Plain record of a place's id, name, picture, cost, action text and unlock day, with no logic of
/// its own.
/// </summary>
public class PlaceValue
{
    public byte id;
    public string name;
    public string pic;
    public int money;
    public string action;
    public byte day;
}
