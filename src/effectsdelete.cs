/*
 * Destroys its own GameObject effectsDeleteTime seconds after Start.
 */
using UnityEngine;

public class effectsdelete : MonoBehaviour {
	public float effectsDeleteTime;
	void  Start (){
	effectsDelete(effectsDeleteTime);
	}
	
	void  Update (){

		}
	public void effectsDelete( float i){
	Destroy(gameObject,i);
	}
}
