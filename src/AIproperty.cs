/*
 * Holds an enemy's health and runs its hit reaction. shoujiAnim or bossshoujiAnim plays a hit
 * animation on a target through movementManager and records which clip it was. The per-frame timer
 * then switches that target back to its walk animation once the clip has run 0.2 seconds past its
 * length. Health is clamped at zero each frame, and at exactly zero the listed collision objects
 * can be switched off.
 */
using UnityEngine;

public class AIproperty : MonoBehaviour {
	public int aiBlood;
	public float shoujiAnimTime;
	public bool b_shouji;
	public GameObject shoujiTargetObj;
	public string str_anim;
	public bool b_bossshouji;
	public string cdongzuo;
	public GameObject[] pengzhuang;
	void  Start (){
	
	}
	
	void  Update (){
		shoujiTime();
		huifublood();
	}
	//敌人动画
	
	public void dieAnim( GameObject obj,string anim){
		obj.GetComponent<enemymove>().wayFindingOff();
					movementManager.movementmanager.movementEnemyPlay(obj,anim);
	}
	public void bossdieAnim( GameObject obj,string anim){
					movementManager.movementmanager.movementBossPlay(obj,anim);
	}
	public void shoujiAnim( GameObject obj,string anim){
		cdongzuo=anim;
		b_shouji=true;
		shoujiTargetObj=obj;
		str_anim=anim;
		obj.GetComponent<enemymove>().wayFindingOff();
		movementManager.movementmanager.movementEnemyPlay(obj,anim);
	}
	public void bossshoujiAnim( GameObject obj,string anim){
		cdongzuo=anim;
		b_bossshouji=true;
		shoujiTargetObj=obj;
		str_anim=anim;
		movementManager.movementmanager.movementBossPlay(obj,anim);
	}
	public void shoujiTime(){
	if(b_shouji){
			shoujiAnimTime+=Time.deltaTime;
			
			// The clip is looked up by name on the child called enemy. For example, a 1.0 s clip
			// goes back to zou after more than 1.2 s has built up, and pathfinding is turned on
			// again.
			if(shoujiAnimTime>shoujiTargetObj.transform.FindChild("enemy").GetComponent<Animation>().animation[str_anim].clip.length+0.2f){
			cdongzuo="zou";
			str_anim="zou";
			shoujiTargetObj.GetComponent<enemymove>().shoujiWayFindingOn();
			movementManager.movementmanager.movementEnemyPlay(shoujiTargetObj,"zou");
			shoujiAnimTime=0;
			b_shouji=false;		
						}	
		}
	if(b_bossshouji){
			shoujiAnimTime+=Time.deltaTime;
			
			if(shoujiAnimTime>shoujiTargetObj.transform.FindChild("boss").GetComponent<Animation>().animation[str_anim].clip.length+0.2f){
			cdongzuo="bosszou";
			str_anim="bosszou";
			movementManager.movementmanager.movementBossPlay(shoujiTargetObj,"bosszou");
			shoujiAnimTime=0;
			b_bossshouji=false;		
						}	
		}
	}
	
	/// <summary>
	/// Does nothing unless health is exactly zero, so callers depend on huifublood having clamped
	/// any negative value.
	/// </summary>
	public void aiquxiaopengzhuang(){
		if(aiBlood==0){
			for(int i=0;i<pengzhuang.Length;i++){
			pengzhuang[i].SetActive(false);
			}
		}
	}
	
	public void huifublood(){
	if(aiBlood<0){
			aiBlood=0;
		}
	}
}
