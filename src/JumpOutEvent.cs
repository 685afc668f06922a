/*
 * A MonoBehaviour whose Start and Update are empty, so attaching it adds no behavior.
 */
using UnityEngine;

public class JumpOutEvent : MonoBehaviour {

  void Start () {
	
	}

  void Update () {
	
	}
}
