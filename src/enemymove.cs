  /*
   * Runs an enemy's movement and infection as integer state machines, advanced once per frame by
   * Update, movement first. In movement, the NavMeshAgent walks toward a target, is switched off
   * within 15 units, and one animation is then started. After infection starts, timed stages play
   * a fall, then a crawl with a material swap, then set the movement state back to walking. Each
   * animation name goes to movementManager and is also written to AIproperty.str_anim.
   */
  using UnityEngine;

public class enemymove : MonoBehaviour {

	public Vector3 v_mubiao=new Vector3();//大楼的坐标
	public Transform mubiao;
	/// <summary>
	/// Movement state: 1 walks, 2 starts the arrival animation, 3 holds, 4 is a timed pause; 0 and
	/// 3 do nothing here.
	/// </summary>
	public int mubiaobool=0;
	private float paqitime;
	public int bossmubiaobool=0;

	public Material infectedMaterial;

	private float infectedTime;
	
	public int i_infected=0;
	private int infectedResidueTime=2;//感染剩余的时间

	public GameObject tu;//更换材质

	public int suijidaoditime;//随机到底时间;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		enemyMove();
		infected();

	}

	public void enemyMove(){

		if (mubiaobool == 1) {
				paqitime = 0;
			// Only these levels chase mubiao. Level 0 chases v_mubiao, and any other value (for
			// example 8) leaves state 1 doing nothing.
			if(PlayerPrefs.GetInt("curvelevel")==1||PlayerPrefs.GetInt("curvelevel")==3||PlayerPrefs.GetInt("curvelevel")==4||PlayerPrefs.GetInt("curvelevel")==2||PlayerPrefs.GetInt("curvelevel")==5||PlayerPrefs.GetInt("curvelevel")==6
			   ||PlayerPrefs.GetInt("curvelevel")==7||PlayerPrefs.GetInt("curvelevel")==9||PlayerPrefs.GetInt("curvelevel")==10){
				gameObject.GetComponent<NavMeshAgent>().SetDestination(mubiao.position);
				
				if (Vector3.Distance(mubiao.position, gameObject.transform.position)<15) {
					
					gameObject.GetComponent<NavMeshAgent>().enabled=false;
					
					mubiaobool=2;
					
				}
				}else if(PlayerPrefs.GetInt("curvelevel")==0){
					//游戏开始前
					gameObject.GetComponent<NavMeshAgent>().SetDestination(v_mubiao);
					
					if (Vector3.Distance(v_mubiao, gameObject.transform.position)<15) {
						
						gameObject.GetComponent<NavMeshAgent>().enabled=false;
						
						mubiaobool=2;
						
					}
				}
		
		}else if(mubiaobool==2){

			// Level 0 plays the idle clip where other levels play the attack clip.
			if(PlayerPrefs.GetInt("curvelevel")!=0){
				movementManager.movementmanager.movementEnemyPlay(gameObject,"gongji");
				gameObject.GetComponent<AIproperty>().str_anim="gongji";
			}else{
				movementManager.movementmanager.movementEnemyPlay(gameObject,"daiji");
				gameObject.GetComponent<AIproperty>().str_anim="daiji";
			}

			// Moving on to 3 keeps the animation from being restarted every frame.
			mubiaobool=3;

		}else if(mubiaobool==4){

			// paqitime is reset on every state-1 frame, so each pause counts its 3 seconds from
			// zero.
			paqitime+=Time.deltaTime;
			// After 3 seconds the enemy walks again in state 1, with the NavMeshAgent that
			// wayFindingOff disabled turned back on.
			if(paqitime>3){
				gameObject.GetComponent<NavMeshAgent>().enabled=true;
				movementManager.movementmanager.movementEnemyPlay(gameObject,"zou");
				gameObject.GetComponent<AIproperty>().str_anim="zou";
				mubiaobool=1;
			}

		}


		if (bossmubiaobool == 1) {
			gameObject.GetComponent<NavMeshAgent>().SetDestination(mubiao.position);
			
			if (Vector3.Distance(mubiao.position, gameObject.transform.position)<15) {
				
				gameObject.GetComponent<NavMeshAgent>().enabled=false;
				
				bossmubiaobool=2;
				
			}
			
		}else if(bossmubiaobool==2){
			movementManager.movementmanager.movementBossPlay(gameObject,"bossgongji");
			gameObject.GetComponent<AIproperty>().str_anim="bossgongji";

			bossmubiaobool=3;
				
		}

	}

	public void  wayFindingOff(){
			gameObject.GetComponent<NavMeshAgent>().enabled=false;
		mubiaobool=4;
	}

	//手机
	public void  shoujiWayFindingOn(){
		gameObject.GetComponent<NavMeshAgent>().enabled=true;
		mubiaobool=1;
	}

	public void wayFindingOn(){

	}


	public void infected(){
		if(i_infected==1){
			infectedTime+=Time.deltaTime;
			// Delay before falling is the integer sum, for example 2 + 3 = 5 seconds.
			if(infectedTime>infectedResidueTime+suijidaoditime){
                movementManager.movementmanager.movementEnemyPlay(gameObject, "qiandaosiwang");
                gameObject.GetComponent<AIproperty>().str_anim = "qiandaosiwang";

				infectedTime=0;
				i_infected=2;
			}
		}else if(i_infected==2){
			infectedTime+=Time.deltaTime;
			// Waits for the fall clip plus 3 seconds, so a 1.5 second clip gives 4.5 seconds.
			if(infectedTime>gameObject.transform.FindChild("enemy").GetComponent<Animation>().animation["qiandaosiwang"].clip.length+3){
                movementManager.movementmanager.movementEnemyPlay(gameObject, "paqi");
                gameObject.GetComponent<AIproperty>().str_anim = "paqi";
				tu.GetComponent<SkinnedMeshRenderer>().material=infectedMaterial;
				infectedTime=0;
				i_infected=3;
			}
		}else if(i_infected==3){
			infectedTime+=Time.deltaTime;
			// Once the paqi clip finishes, the infected person walks again by returning to state
			// 1 with its NavMeshAgent on.
			if(infectedTime>gameObject.transform.FindChild("enemy").GetComponent<Animation>().animation["paqi"].clip.length){
				gameObject.GetComponent<NavMeshAgent>().enabled=true;
				movementManager.movementmanager.movementEnemyPlay(gameObject, "zou");
                gameObject.GetComponent<AIproperty>().str_anim = "zou";
				mubiaobool=1;
				infectedTime=0;
				// Stage 4 matches no branch, so the infection sequence runs once.
				i_infected=4;
				}

		}

	}







}
