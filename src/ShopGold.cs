/*
 * Shows the player's gold in the Text on the same object and refreshes it on every Gold_Event. The
 * handler is removed in OnDestroy, so the role data holds no reference to a destroyed label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGold : MonoBehaviour {
    Text GemValue;

    // Use this for initialization
    void Start()
    {
        GemValue = GetComponent<Text>();
        GemValue.text = GameMain.m_RoleData.Gold.ToString();

        GameMain.m_RoleData.Gold_Event += GoldUpdate;
    }

    void GoldUpdate()
    {
        GemValue = GetComponent<Text>();
        GemValue.text = GameMain.m_RoleData.Gold.ToString();
    }

    void OnDestroy()
    {
        GameMain.m_RoleData.Gold_Event -= GoldUpdate;
    }
}
