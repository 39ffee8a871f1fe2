/*
 * Only holds an array of objects set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class bossroudian : MonoBehaviour {
public GameObject[] roudianObj;
	void  Start (){
	
	}
	
	void  Update (){
	
	}
}
