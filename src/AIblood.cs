/*
 * Shrinks a health bar transform along x in proportion to remaining health. initialAIblood records
 * the maximum from AIproperty and the bar's full width, showAiBlood subtracts damage and clamps it
 * at zero, and Update rescales the bar every frame.
 */
using UnityEngine;

public class AIblood : MonoBehaviour {	
	public Transform tr;
	public float w ;
	public GameObject[] weaknessSignObj;
	public int zuida = 300;
	public int cda = 300;
	
	void  Start (){
	}
	
	void  Update (){
		aiBloodjisuan();
	}
	public void aiBloodjisuan(){
		// For example, with w 2, cda 150 and zuida 300, the x scale becomes 1. Before
		// initialAIblood runs, w is whatever the Inspector holds.
		float aB=w*cda/zuida;
		tr.localScale=new Vector3(aB,tr.localScale.y,tr.localScale.z);
	}
	public void  showAiBlood ( int bloodValue){
	cda-=bloodValue;
			if(cda<=0){
			cda=0;
			}
			aiBloodjisuan();
	}
	public void initialAIblood(){
		zuida= gameObject.GetComponent<AIproperty>().aiBlood;
		cda=zuida;
		w=tr.localScale.x;
	}
	public void weaknessSign(){
		float ratio=(float)cda/zuida;
		if(ratio>0.7f){
		weaknessSignObj[1].SetActive(false);
		}
		else if(ratio>0.4f&&ratio<=0.7f){
		weaknessSignObj[0].SetActive(false);
		weaknessSignObj[1].SetActive(true);
		}
	}
}
