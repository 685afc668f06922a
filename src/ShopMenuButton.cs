/*
 * One shop menu tab. SetMenuButton fills its label, outline colour and icon, and OnClick marks it
 * as selected and rebuilds the product list for its menu from ShopMain's JSON. Menus 0 and 1 fill
 * the time grid with TimeItemButton entries; every other menu fills the item grid with ItemButton
 * entries whose names come from the SQLite item table. The selected marker is tracked in
 * ShopMain.LastQueDing, so only one tab shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Mono.Data.Sqlite;
using System.Data;

public class ShopMenuButton : MonoBehaviour
{
    public byte index;
    public Image ButtonUI;
    public Text ButtonName;
    public Outline OutlineColor;

    public GameObject QueDing;

    Vector3 ItemVec = new Vector3(0.9f, 0.9f, 0.9f);

    public void SetMenuButton(string name, string ui, string color)
    {
        ShopMain SM = FindObjectOfType<ShopMain>();
        ButtonName.text = name;
        OutlineColor.effectColor = Help.ParseColor(color, 0, 0.49f);
        UIResourceLoadMgr.LoadAsset_Sprite(ui, (o) => {
            // The sprite arrives in a callback, so the Image is checked in case the button was
            // destroyed in the meantime.
            if (ButtonUI)
            {
                ButtonUI.overrideSprite = o as Sprite;
            }
        });
    }

    public void OnClick()
    {
        ShopMain SM = FindObjectOfType<ShopMain>();
        //商品点击进入匹配下一步
        if (Commons.Instance.byGuideStep == 76)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        // Hides the previous tab's marker before this one takes its place in LastQueDing.
        if (SM.LastQueDing != null)
        {
            SM.LastQueDing.SetActive(false);
        }
        QueDing.SetActive(true);
        SM.LastQueDing = QueDing;
        float n = 1280f / Screen.width;
        if (index == 0 || index == 1)
        {
            SM.TimeGrid.transform.parent.gameObject.SetActive(true);
            SM.ItemGrid.transform.parent.gameObject.SetActive(false);
            // Height is 235 per item plus 50 times 1280/Screen.width; three items on a 1280-wide
            // screen give 705 + 50 = 755.
            SM.TimeGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1000.0f, SM.json[index]["items"].Count * 235 + 50f * n);
            SM.TimeGrid.GetComponent<RectTransform>().localPosition = new Vector3(0.0f, -400.0f, 0.0f);

            // The array starts with the grid itself, hence the loop from 1; inactive children are
            // not included.
            Transform[] temp = SM.TimeGrid.GetComponentsInChildren<Transform>(false);

            for (int i = 1; i < temp.Length; i++)
            {
                DestroyObject(temp[i].gameObject);
            }

            JsonData JdArr = SM.json[index]["items"];

            for (byte i = 0; i < JdArr.Count; i++)
            {
                GameObject TimeItem = (GameObject)Instantiate(SM.TimeButtonPre);
                TimeItem.transform.SetParent(SM.TimeGrid.transform);
                TimeItem.transform.localScale = Vector3.one;
                TimeItem.transform.localPosition = Vector3.one;

                TimeItemButton TI = TimeItem.GetComponent<TimeItemButton>();
                TI.item_index = i;
                TI.mPageIndex = index;
                TI.mJsonData = JdArr[i];
                string ui = (string)JdArr[i]["admob"];
                bool isOver = false;
                // Entries in menu 0 are never shown as sold out. In menu 1 an entry is sold out
                // unless the Shop_List slot at the same position holds 1.
                if (index == 0)
                    isOver = false;
                else
                {
                    if (GameMain.m_RoleData.Shop_List[i] == 1)
                        isOver = false;
                    else
                        isOver = true;
                }

                TI.SetTimeButton(ui, isOver);
            }
        }
        else
        {
            SM.TimeGrid.transform.parent.gameObject.SetActive(false);
            SM.ItemGrid.transform.parent.gameObject.SetActive(true);
            // Items sit in pairs: (count + 1) / 2 rounds up with integer division, so 5 items give
            // 3 rows of 172 plus 50 times 1280/Screen.width.
            SM.ItemGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1000.0f, (SM.json[index]["items"].Count + 1) / 2 * 172 + 50f * n);
            Transform[] temp = SM.ItemGrid.GetComponentsInChildren<Transform>(false);

            for (int i = 1; i < temp.Length; i++)
            {
                DestroyObject(temp[i].gameObject);
            }

            JsonData JdArr = SM.json[index]["items"];
            for (byte i = 0; i < JdArr.Count; i++)
            {
                GameObject ItemList = (GameObject)Instantiate(SM.ItemButtonPre);
                ItemList.transform.SetParent(SM.ItemGrid.transform);
                ItemList.transform.localScale = ItemVec;
                ItemList.transform.localPosition = Vector3.one;

                ItemButton IB = ItemList.GetComponent<ItemButton>();

                int item_id = (int)JdArr[i]["id"];
                string text = (string)JdArr[i]["text"];
                string unit = (string)JdArr[i]["unit"];
                double price = (double)JdArr[i]["price"];

                IB.menu_index = index;
                IB.item_index = i;

                IB.strUnit = unit;
                IB.iPrice = price;
                // The connector keeps a single reader, so this query closes the previous one. The
                // name comes from the first row returned for the id.
                SqliteDataReader reader1 = SqLiteConnector.Instance.ExecuteQuery(string.Format("select name from item where id = {0}", item_id));
                reader1.Read();
                string name = reader1.GetString(reader1.GetOrdinal("name"));

                // For the cash unit the price gets a fixed prefix; any other unit follows the
                // number, so price 100 with unit X shows as 100X.
                if (unit == "现金")
                {
                    IB.SetItemButton(item_id.ToString(), name, text, string.Format("美元{0}", price));
                }
                else
                {
                    IB.SetItemButton(item_id.ToString(), name, text, string.Format("{0}{1}", price, unit));
                }
            }


            // The tutorial advances only after the item list has been rebuilt.
            if (Commons.Instance.byGuideStep == 77)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
    }
}
