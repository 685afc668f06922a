/*
 * Plain record for one collectible entry: id, icon, name, money, resource.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MemoryDetal
{
    public int id;
    public string strIcon;
    public string strName;
    public int iMoney;
    public string strResource;
}
