/*
 * A camera controller registered as a static singleton in Start. Each frame it eases the field of
 * view toward cameraMoveSpeed while zoom is on, and starts the one-time death tween when dier is
 * set. When rzdie is set, it resets zoom once, hides two UI objects and turns the camera toward
 * mubiaodian. In LateUpdate, while b_move is false, joystick input from playermoveadjustment
 * rotates the camera within clamped limits, with a lower gain when b_kickoff is set.
 */
using UnityEngine;
using System.Collections;

public class cameraManager : MonoBehaviour {
	public static cameraManager cameramanager;
	//摄像机方向
	public jiaoju jiaoJu;
	public Camera camObj;
	//摄像机实时移动速度
	public float cameraMoveSpeed;
	//控制摄像机是否缩放
	public bool cameraZoom;	
	//记录触摸前上一次的微小距离差
	public float jijuzhi;
	public float i_secondaryCameraMoveSpeed;
	//辅助性摄像机移动速度，以它作为目标值变换
	private float secondaryCameraMoveSpeed;
	//是否执行death函数
	public bool dier;
	//dier过程只执行一次
	private int  i_dieR;
	//目标物的位置 默认为根属性的位置
	public Vector3 mubiaodian;
	public bool rzdie;
	private int  i_rzdie;
	
	public GameObject moveadjustmentObj;
	
	public float x_move;
	public float y_move;
	
	public bool b_move;
	
	void  Start (){
		cameramanager=this;
		jiaoJu=jiaoju.jiaoju0;
	}
	
	void  Update (){
		cameraMove();
		die();
		renzhidie();
	}
	
	void  LateUpdate (){
	cameraR();
	}
	public void cameraMove(){
			if(cameraZoom){
				// Closes 20% of the gap per frame when narrowing to a smaller target and 50% when
				// widening. For example, going from 60 toward 20 gives 52, then 45.6. The rate is
				// per frame, not per second.
				secondaryCameraMoveSpeed-=(secondaryCameraMoveSpeed-cameraMoveSpeed)*(cameraMoveSpeed<secondaryCameraMoveSpeed?0.2f:0.5f);
				//知道接近目标	
				if(Mathf.Abs(cameraMoveSpeed-secondaryCameraMoveSpeed)<0.01f){
					// Snaps onto the target once within 0.01, so the easing ends exactly on it.
					secondaryCameraMoveSpeed=cameraMoveSpeed;
				}
				//给摄像机实际能看到的范围大小赋值
				camObj.fieldOfView=secondaryCameraMoveSpeed;
			}
	}
	//重设辅助性摄像机移动速度及实际能看到的范围方法
	public void repetitionSecondaryCameraMoveSpeed(){
				cameraZoom=false;
				secondaryCameraMoveSpeed=i_secondaryCameraMoveSpeed;
				camObj.fieldOfView=secondaryCameraMoveSpeed;
	}
	public void die(){
		if(dier && i_dieR==0){
			// i_dieR latches, so the coroutine starts once even though dier stays true. The string
			// must match the coroutine's method name.
			StartCoroutine("dieR");
			i_dieR=1;
		}		
	}
	public IEnumerator dieR(){
		TweenRotation.Begin(camObj.gameObject,0.8f,Quaternion.Euler(33, 0, 0));
		yield return new WaitForSeconds(0.8f);
	    TweenPosition.Begin(camObj.gameObject,0.8f,new Vector3(0,-15,0));
		TweenRotation.Begin(camObj.gameObject,0.8f,Quaternion.Euler(33, 0, -40));		
	}
	public void renzhidie(){
		if(rzdie && i_rzdie==0){
			repetitionSecondaryCameraMoveSpeed();
			uigameManager.uigamemanager.jujijing.SetActive(false);
			uigameManager.uigamemanager.zhunxingObj.SetActive(false);
			//开启摄像机缩放
			cameraZoom=true;
			//让相机朝向目标物
			camObj.transform.rotation=Quaternion.LookRotation(mubiaodian-camObj.transform.position);
			i_rzdie=1;
		}
	}

	
	public void cameraR(){
	if(!b_move){
	if(!uigameManager.uigamemanager.b_kickoff){
	// Joystick Y drives pitch and X drives yaw. Pitch is applied negated, so an x_move of 44 tilts
	// up by 44 degrees and -55 tilts down by 55.
	x_move+=moveadjustmentObj.GetComponent<playermoveadjustment>().joyPositionY*0.32f;
	y_move+=moveadjustmentObj.GetComponent<playermoveadjustment>().joyPositionX*0.32f;
	if(x_move>44){
	x_move=44;
	}else if(x_move<-55){
	x_move=-55;
	}
	if(y_move>100){
	y_move=100;
	}else if(y_move<-100){
	y_move=-100;
	}
	camObj.transform.localRotation=Quaternion.Euler(-x_move,y_move, 0);
	}
	else{
	x_move+=moveadjustmentObj.GetComponent<playermoveadjustment>().joyPositionY*0.18f;
	y_move+=moveadjustmentObj.GetComponent<playermoveadjustment>().joyPositionX*0.18f;
	if(x_move>44){
	x_move=44;
	}else if(x_move<-55){
	x_move=-55;
	}
	if(y_move>100){
	y_move=100;
	}else if(y_move<-100){
	y_move=-100;
	}
	camObj.transform.localRotation=Quaternion.Euler(-x_move,y_move, 0);
	
	}
	}
	}

}
