using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

/// <summary>
/// Shows only the names of places of one type in fixed text slots.
/// </summary>
public class PhonePlaceSPlaces : MonoBehaviour {

	//名字
	public Text[] arr_places;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetPlaces(byte type){
		//计数
		byte iCourt = 0;
		// Each row fills the next slot, so arr_places needs at least as many slots as there are
		// rows.
		SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select name from date_place where type ="+type);
		while(reader.Read()) {
			arr_places[iCourt].text = reader.GetString(reader.GetOrdinal("name"));
			arr_places[iCourt].enabled = true;
			iCourt ++;
		}
	}
}
