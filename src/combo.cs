/*
 * An empty component with no fields and no behaviour in Start or Update.
 */
using UnityEngine;

public class combo : MonoBehaviour {
	void  Start (){
	
	}
	void  Update (){
	
	}
}
