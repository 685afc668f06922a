/*
 * Shows the player's gem count in the Text on the same object and refreshes it on every Gem_Event.
 * The handler is removed in OnDestroy, so the role data keeps no reference to a destroyed label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGem : MonoBehaviour
{
    Text GemValue;

    // Use this for initialization
    void Start()
    {
        GemValue = GetComponent<Text>();
        GemValue.text = GameMain.m_RoleData.Gem.ToString();

        GameMain.m_RoleData.Gem_Event += GemUpdate;
    }

    void GemUpdate()
    {
        GemValue = GetComponent<Text>();
        GemValue.text = GameMain.m_RoleData.Gem.ToString();
    }

    void OnDestroy()
    {
        GameMain.m_RoleData.Gem_Event -= GemUpdate;
    }
}
