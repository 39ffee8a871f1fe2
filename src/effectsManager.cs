/*
 * A static singleton set in Start that holds effect prefabs such as showblood, which other scripts
 * instantiate.
 */
using UnityEngine;

public class effectsManager : MonoBehaviour {
	public static effectsManager effectsmanager;
	//主体子弹壳
	public GameObject danheng;
	//主体被子弹命中后效果
	public GameObject showblood;
	public GameObject qiangguang;
	void  Start (){
	effectsmanager=this;
	}
	
	void  Update (){

	}
}
