/*
 * Plain record: event id, lock value and an int-to-int map, null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

//一种街道地点的多个事件
public class StreetEvent
{
    public int event_id;//id
    public int is_locked;//对应事件解锁的剧情节点

    public Dictionary<int, int> mClothesDir; //换装部位，对应id 

}
