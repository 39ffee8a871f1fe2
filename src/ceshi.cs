/*
 * Logs a fixed message whenever any collider enters this object's trigger.
 */
using UnityEngine;

public class ceshi : MonoBehaviour {
	void  Start (){
	
	}
	
	void  Update (){
	
	}
	void  OnTriggerEnter ( Collider other  ){
	Debug.Log("nihaoa");
	}
}
