/*
 * Builds the avatar picker from the heads table, where each row gives a description and an unlock
 * day. Each row gets one instantiated HeaBack entry under headParent. The lists are filled in row
 * order, so List_des, List_UnlockDay and the heads added by InitHeads share indices.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class SettingHeads : MonoBehaviour {

    public List<SettongHead> List_heads;
    private List<byte> List_UnlockDay = new List<byte>();
    public Text _desTxt;
    public Transform headParent;

    [HideInInspector]
    public SettongHead LastSH;
    [HideInInspector]
    public SettongHead NowSH;
    public List<string> List_des;

    // Use this for initialization
    void Start () {
        InitHeads();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitHeads()
    {
        SqliteDataReader reader = 
            SqLiteConnector.Instance.ExecuteQuery("select des,day from heads");

        // Rows are appended to the lists, so calling InitHeads again adds a second copy of every
        // description, day and head.
        while (reader.Read())
        {
            string strDes = reader.GetString(reader.GetOrdinal("des"));
            byte unlockday = reader.GetByte(reader.GetOrdinal("day"));
            List_des.Add(strDes);
            List_UnlockDay.Add(unlockday);
        }

        GameObject _HeadsObj = Resources.Load("Setting/HeaBack") as GameObject;
        for (int i = 0; i < List_des.Count ; i++)
        {
           GameObject aTempObj = GameObject.Instantiate(_HeadsObj);
           aTempObj.transform.SetParent(headParent);
           aTempObj.transform.localScale = Vector3.one;
           aTempObj.transform.localPosition = Vector3.zero;
           SettongHead _head = aTempObj.GetComponent<SettongHead>();
           // The index is passed as a byte, so with more than 256 rows the numbers wrap around.
           _head.SetHead((byte)i);
           _head.IsUnlock(List_UnlockDay[i]);
           List_heads.Add(_head);
        }

        // Moves the container to x 450 once all entries are placed.
        headParent.localPosition = new Vector3(450f, 0, 0);
    }

    public void SetDesTxt(byte order)
    {
        _desTxt.text = List_des[order];
    }

    public void SetUnLockday()
    {

        for (int i = 0; i < List_UnlockDay.Count; i++)
        {
            // Applies each stored unlock day again to the matching head; List_heads needs at least
            // as many entries as List_UnlockDay.
            List_heads[i].IsUnlock(List_UnlockDay[i]);
        }
    }

    public void SetDesTxtNull()
    {
        // Fixed text shown instead of a description.
        _desTxt.text = "已解锁";
    }


}
