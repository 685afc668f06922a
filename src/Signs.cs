/*
 * Fills the sign-in board from the SQLite sign table and then opens the window. Rows are read in
 * table order, and row i goes to the i-th Sign found among the children with day number i + 1.
 * This relies on SignCanvas.Instance already being assigned.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine.UI;

public class Signs : MonoBehaviour {

    public Sign[] arr_signs;
    public Transform MoveContent;
    public ContentSizeFitter _csFitter;

    void Start()
    {
        arr_signs = gameObject.GetComponentsInChildren<Sign>();

        //消费数据库 展示card

        int iIndex = 0;
        SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select double,prizeid,count from sign");
        while(reader.Read())
        {
            arr_signs[iIndex].InitSign(reader.GetInt32(reader.GetOrdinal("prizeid")).ToString(), reader.GetInt32(reader.GetOrdinal("count")),
                reader.GetByte(reader.GetOrdinal("double")),(byte)(iIndex+1));
            
            //已经签到的签子
            if (iIndex < GameMain.m_RoleData.BinaryData.SigninCount)
            {
                arr_signs[iIndex].HasSigned();
            }
            iIndex++;
        }
        // The size fitter is turned off before the content is placed at its start position.
        _csFitter.enabled = false;
        MoveContent.transform.localPosition = new Vector3(0,-156.7f,0);
        SignCanvas.Instance.JumpOut();
    }
	
	void Update () {
	    
	}
}
