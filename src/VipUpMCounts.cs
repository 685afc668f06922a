/*
 * Holds an Inspector-set array of mission entries and has no behaviour.
 */
using UnityEngine;

public class VipUpMCounts : MonoBehaviour {

    //VipUpMissionCont
    public VipUpMissionCont[] Arr_VUMC;

	void Start () {
    }
	
	void Update () {
	}
}
