/*
 * Ends the round when aishoot is called, unless the game is already over. It sets the win or the
 * lose flag from the saved curvelevel. Depending on the level, it then either runs the camera
 * death sequence or aims the camera and plays the hostage's siwang and the enemy's daiji
 * animations. Finally it sets gameOver, so any later call does nothing. mubiaoObj is copied from
 * fujiObj's enemymove in Start.
 */
using UnityEngine;


public class AIshoot : MonoBehaviour {

	public GameObject fujiObj;
	private float  attackIntervalDeltaTime;
	public float attackIntervalTime;
	public Transform mubiaoObj;
	public GameObject[] weizhi;
	void  Start (){		
		 mubiaoObj= fujiObj.GetComponent<enemymove>().mubiao;
		Debug.Log("nihao");
	}
	
	void  Update (){
	}
	
	public void aishoot(){
		if(gameManager.gamemanager.gamestate!=gameState.gameOver){
		cameraManager.cameramanager.b_move=true;
				if(PlayerPrefs.GetInt("curvelevel")==8||PlayerPrefs.GetInt("curvelevel")==9||PlayerPrefs.GetInt("curvelevel")==10){
					gameManager.gamemanager.b_win=true;
				}else{
				//失败	
				gameManager.gamemanager.b_lose=true;	
				}
				// Levels 8 and 10 fall in both lists, so they take the dier camera path with the
				// win flag set.
				if(PlayerPrefs.GetInt("curvelevel")==2||PlayerPrefs.GetInt("curvelevel")==6||PlayerPrefs.GetInt("curvelevel")==7
					||PlayerPrefs.GetInt("curvelevel")==0||PlayerPrefs.GetInt("curvelevel")==8||PlayerPrefs.GetInt("curvelevel")==10){
				uigameManager.uigamemanager.shanpin();
				cameraManager.cameramanager.dier=true;
				}else{
					// With no target transform, the camera aims at the stored v_mubiao point;
					// otherwise it aims at the target's current position. Either way, rzdie makes
					// cameraManager act on it in its next Update.
					if(gameObject.transform.parent.gameObject.GetComponent<enemymove>().mubiao==null){;
						cameraManager.cameramanager.mubiaodian=gameObject.transform.parent.gameObject.GetComponent<enemymove>().v_mubiao;
						cameraManager.cameramanager.rzdie=true;
						}else{
						cameraManager.cameramanager.mubiaodian=gameObject.transform.parent.gameObject.GetComponent<enemymove>().mubiao.position;
						cameraManager.cameramanager.rzdie=true;
						}			
						movementManager.movementmanager.movementHostagePlay(mubiaoObj.gameObject,"siwang");
						movementManager.movementmanager.movementEnemyPlay(gameObject.transform.parent.gameObject,"daiji");
				}
				gameManager.gamemanager.gamestate=gameState.gameOver;
				}
	}
	}
