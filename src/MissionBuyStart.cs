/*
 * Holds the offer of a paid extra task start. SetPrice stores the price and task id, fills and
 * resizes the price label, shows the panel and publishes the price in Missions.iImmAddMissPay;
 * MissionBuyStartBtn later reads SendID when the player confirms.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MissionBuyStart : MonoBehaviour
{
    public Text PriceTxt;
    //任务id
    private byte by_sendId;

    private int i_price;

    public int Price
    {
        get { return i_price; }
    }

    public byte SendID
    {
        get { return by_sendId; }
    }

    [HideInInspector]
    public PhonePlace PPScript;

    public Text GemTxt;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetPrice(string price, byte id, PhonePlace PPS)
    {
        i_price = Convert.ToInt32(price);
        if (PPS == null)
        {
            // GemTxt is shown only when no PhonePlace is passed and the price exceeds the role's
            // gems; with a PhonePlace it keeps its previous state.
            if (Price > (Int64)GameMain.m_RoleData.Gem)
                GemTxt.enabled = true;
            else
                GemTxt.enabled = false;
        }
        PPScript = PPS;
        PriceTxt.text = price;
        by_sendId = id;
        // Width is font size times character count, e.g. "30" at size 24 gives 48.
        PriceTxt.rectTransform.sizeDelta = new Vector2(PriceTxt.fontSize * PriceTxt.text.Length, PriceTxt.rectTransform.sizeDelta.y);
        gameObject.SetActive(true);

        Missions.iImmAddMissPay = Convert.ToInt32(price); 
    }
}
