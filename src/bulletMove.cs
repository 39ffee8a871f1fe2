/*
 * Moves a bullet forward at 180 units a second once whetherBegin is set, and swaps its model once
 * when sandan is 1. It also restores Time.timeScale to 1 shortly after controlSpeed is set. It
 * detaches the main camera from its parent once the bullet is within 100 units of mubiao.
 */
using UnityEngine;

public class bulletMove : MonoBehaviour {
	//当前角色面朝方向的矢量值
	public Vector3 bulletMoveLook;
	//对是否开始移动作出判断
	public bool whetherBegin;
	//控制开始时的子弹运动速度
	public bool controlSpeed;
	private float  time;
	public int sandan;
	public GameObject[] moxinghuan=new GameObject[2];
	public GameObject weiyi;
	public GameObject playermanagerObj;
	//子弹运动距离到目标时相机回到移动状态，位置标准是目标位置
	public Vector3 mubiao;
	void  Start (){
		playermanagerObj=GameObject.Find("playerManager");
	
	}
	
	void  Update (){
	bulletMoving();
	qihuansandan();
	autodelete();
	quxiaojitou();
	}
	//子弹移动
	public void bulletMoving(){
		if(whetherBegin){

		gameObject.transform.Translate(Vector3.forward * 180 * Time.deltaTime,Space.Self);
		}
	}
	public void autodelete(){
		if(controlSpeed){
			// Time.deltaTime is scaled, so with a small timeScale the 0.02 s threshold takes
			// longer in real time.
			time+=Time.deltaTime;
		}
		if(time>0.02f){
			Time.timeScale=1;
			controlSpeed=false;
			time=0;
		}
	}
	public void qihuansandan(){
		if(sandan==1){
			moxinghuan[0].GetComponent<MeshRenderer>().enabled=false;
			moxinghuan[1].SetActive(true);
			weiyi.SetActive(false);
			sandan=0;
		}
	}
	public void quxiaojitou(){
		// This runs every frame while in range, so the parent is set to null repeatedly.
		if(Vector3.Distance(gameObject.transform.position,mubiao)<100){
		playermanagerObj.GetComponent<playerManager>().mainCamera.transform.parent=null;
		}
	}
}
