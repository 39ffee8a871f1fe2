/*
 * Spawns the AI for a stage and keeps adding more while it runs. gameManager calls
 * initialEnemyManager once during setup. That call picks a health value and a layout from the
 * stage number. It spawns hostages first with repeatHostageLevel, so targetHostage is filled
 * before repeatGenerate or infected hand those hostages to enemies as targets. Each frame Update
 * runs four timers: one per stage for stages 7, 9 and 10 (stage read from the PlayerPrefs key
 * curvelevel), and one that spawns a delayed boss whenever b_teshuBoss is raised. deleteEnemy
 * freezes the animations of the enemies under enemyParent.
 */
using UnityEngine;

public class enemyManager : MonoBehaviour
{
   	/// <summary>
   	/// Assigned in Start; gameManager reaches this instance through it to call deleteEnemy.
   	/// </summary>
   	public static enemyManager enemymanager;
    /// <summary>
    /// Rises by one with each timed spawn in stages 9 and 10 and with each levelBossTwo call. It
    /// feeds enemy health as 100 + 10 per step and boss speed as 20 + 3 per step.
    /// </summary>
    public int enemybloodCoefficient;
	public int cLevel;
	//AI集合父物体
	public GameObject enemyParent;
	/// <summary>
	/// 普通敌人
	/// </summary>
	public GameObject[] enemyObj;
	/// <summary>
	/// 关卡BOSS
	/// </summary>
	public GameObject[] enemyBossObj;
	/// <summary>
	/// Spawn loops read clevelPoint[i] directly, so the levelPointManager here needs at least as
	/// many points as the largest wave uses by index.
	/// </summary>
	public GameObject levelPointManagerObj;

	public GameObject hostageParent;
	/// <summary>
	/// Hostage prefabs; only indices 0 and 1 are ever picked.
	/// </summary>
	public GameObject[] hostageObj;
	public GameObject hostageManagerObj;


	/// <summary>
	/// Set to 1 in stages 9 and 10 so repeatGenerate picks a random spawn point instead of point i;
	/// nothing here resets it.
	/// </summary>
	private int qie;
	/// <summary>
	/// Spawn point index chosen in the stage 9 and 10 branches of repeatGenerate.
	/// </summary>
	private int suiji;

	//Ai血量
	public int enemyblood;
	/// <summary>
	/// Hostages from the last repeatHostageLevel call. Enemies that chase hostages take their
	/// target from here, so it must be filled before they spawn.
	/// </summary>
	public GameObject[] targetHostage;
	/// <summary>
	/// Boss spawn points: levelBossOne uses entries 0 and 1, and levelBossTwo uses entries from 2
	/// upward.
	/// </summary>
	public Transform[] bossPointManager;
	public GameObject bossParent;
	/// <summary>
	/// Shared goal for regular enemies in stages 2, 6, 7 and 10 and for every boss.
	/// </summary>
	public GameObject bossmubiao;

    /// <summary>
    /// Raised from outside to request a boss; copyboss clears it once that boss is spawned.
    /// </summary>
    public bool b_teshuBoss;
    
    //第六关特殊BOSS使用
    private int i;
    /// <summary>
    /// Seconds waited so far while b_teshuBoss is raised.
    /// </summary>
    private float bosstime;
	// Use this for initialization
	void Start ()
	{
		enemymanager = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // The three stage timers check different curvelevel values, so in any stage at most one of
        // them does work, and they can share copyEnemy.
        copy();
        copyboss();
        copyninelevel();
        copytenlevel();
	}
    /// <summary>
    /// Seconds since the last timed spawn, shared by the stage 7, 9 and 10 timers and reset to 0
    /// after each spawn.
    /// </summary>
    public float copyEnemy;
    /// <summary>
    /// 初始化AI管理器
    /// </summary>
	public void initialEnemyManager()
	{
		// The stage comes from gameManager.cLevel, but the spawn methods branch on PlayerPrefs
		// curvelevel; gameManager.loadData copies the second into the first. Health is set before
		// spawning because every enemy copies enemyblood when it is created.
		if (gameManager.gamemanager.cLevel == 0) {
            enemyblood = 200;
            zeroLevel();
		}else if(gameManager.gamemanager.cLevel == 1)
		{
            enemyblood = 200;
            // Hostages come before enemies because the stage 1 branch of repeatGenerate picks its
            // targets from targetHostage.
            oneHostageLevel();
			oneLevel ();
		}
		else if (gameManager.gamemanager.cLevel == 2) {
            enemyblood = 200;
			twoLevel();
		}
		else if(gameManager.gamemanager.cLevel == 3)
		{
            enemyblood = 400;
			threeHostageLevel();
			threeLevel();
		}
		else if(gameManager.gamemanager.cLevel == 4)
		{
            enemyblood = 400;
            threeHostageLevel();
			// Four hostages and four infected enemies, so infected enemy i is given hostage i.
			infected(4);
		}
		else if(gameManager.gamemanager.cLevel == 5)
		{
            enemyblood = 600;
            fiveHostageLevel();
			// In stage 5, infected(9) spawns 5 regular enemies and 4 infected ones, all aimed at
			// random hostages among the 4.
			infected(9);
		}
		else if(gameManager.gamemanager.cLevel == 6)
		{
            enemyblood = 600;
            sixLevel();
		}
		else if(gameManager.gamemanager.cLevel == 7)
		{
            enemyblood = 800;
            sevenLevel();
		}
        else if (gameManager.gamemanager.cLevel == 8)
        {
            // Stage 8 sets no health and spawns only a boss, which also raises
            // enemybloodCoefficient.
            levelBossTwo();
        }
        else if (gameManager.gamemanager.cLevel == 9)
        {
            // Starting health follows the current coefficient, e.g. 3 gives 100 + 30 = 130; the
            // stage timer raises it from there.
            enemyblood = 100 + 10 * enemybloodCoefficient;
            repeatHostageLevel(5);
            repeatGenerate(3);
            // On a fresh manager qie is still 0 during the first wave, so these three spawns use
            // points 0 to 2. Later timed spawns use random points.
            qie = 1;
        }
        else if (gameManager.gamemanager.cLevel == 10)
        {
            enemyblood = 100 + 10 * enemybloodCoefficient;
            repeatGenerate(3);
            qie = 1;
        }
	}
    public void zeroLevel()
    {
        repeatGenerate(4);
    }
	public void oneLevel()
	{
		repeatGenerate (5);
	}
	public void twoLevel()
	{
		repeatGenerate(9);
	}
	public void threeLevel()
	{
		repeatGenerate(8);
	}
	public void fourLevel()
	{
		repeatGenerate(5);
	}
	public void fiveLevel()
	{
		repeatGenerate(5);
	}
	public void sixLevel()
	{
		repeatGenerate(9);
	}
	public void sevenLevel()
	{
		repeatGenerate(9);
	}
	/// <summary>
	/// Spawns num enemies, one per pass, at point i, or at a random point in stages 9 and 10 when
	/// qie is 1. The stage decides the prefab, the starting animation and the target: a random
	/// hostage in stages 1, 3 and 9, bossmubiao in 2, 6, 7 and 10, and the fixed position of
	/// hostage point i in stage 0. In any other stage the loop runs but spawns nothing.
	/// </summary>
	public void repeatGenerate(int num)
	{
		for (int i = 0; i < num; i++) {
			if(PlayerPrefs.GetInt("curvelevel") == 1 || PlayerPrefs.GetInt("curvelevel") == 3)
			{
				// Integer Random.Range excludes its upper bound, so x and z move by -50 to 49
				// units with y kept, and the prefab index below is 0 or 1.
				Vector3 v3 = new Vector3(levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.x+Random.Range(-50,50),
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.y,
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.z+Random.Range(-50, 50));
				GameObject go = (GameObject)Instantiate(enemyObj[Random.Range(0, 2)],v3, Quaternion.identity);
				go.GetComponent<AIproperty>().aiBlood = enemyblood;
				go.GetComponent<AIblood>().initialAIblood();
                go.GetComponent<AIproperty>().str_anim = "paqi";
                go.transform.parent = enemyParent.transform;

                go.GetComponent<AIblood>().initialAIblood();
                // A random hostage from the last repeatHostageLevel call; every regular spawn in
                // this method gets mubiaobool 4.
                go.GetComponent<enemymove>().mubiao = targetHostage[Random.Range(0, targetHostage.Length)].transform;
                go.GetComponent<enemymove>().mubiaobool = 4;
			}
			else if(PlayerPrefs.GetInt("curvelevel") == 2 || PlayerPrefs.GetInt("curvelevel") == 6 || PlayerPrefs.GetInt("curvelevel") == 7)
			{
				Vector3 v3 = new Vector3(levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.x+Random.Range(-50,50),
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.y,
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.z+Random.Range(-50, 50));
				GameObject go = (GameObject)Instantiate(enemyObj[Random.Range(0, 2)],v3, Quaternion.identity);
				go.GetComponent<AIproperty>().aiBlood = enemyblood;
				go.GetComponent<AIblood>().initialAIblood();
				go.GetComponent<AIproperty>().str_anim = "paqi";
				go.transform.parent = enemyParent.transform;
				go.GetComponent<enemymove>().mubiao = bossmubiao.transform;
				go.GetComponent<enemymove>().mubiaobool = 4;
				go.GetComponent<AIblood>().initialAIblood();
			}
			else if(PlayerPrefs.GetInt("curvelevel") == 0)
			{
				
				Vector3 v3 = new Vector3(levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.x+Random.Range(-50,50),
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.y,
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.z+Random.Range(-50, 50));
				// Stage 0 always uses prefab 1 and steers toward a position copied from hostage
				// point i rather than a hostage object; stage 0 setup spawns no hostages.
				GameObject go = (GameObject)Instantiate(enemyObj[1],v3, Quaternion.identity);
				go.GetComponent<AIproperty>().aiBlood = enemyblood;
				go.GetComponent<AIblood>().initialAIblood();
				go.GetComponent<AIproperty>().str_anim = "paqi";
				go.transform.parent = enemyParent.transform;
				Vector3 v3_1 = new Vector3(hostageManager.hostagemanager.cHostagelevelPoint[i].transform.position.x,hostageManager.hostagemanager.cHostagelevelPoint[i].transform.position.y, hostageManager.hostagemanager.cHostagelevelPoint[i].transform.position.z);
				go.GetComponent<enemymove>().v_mubiao = v3_1;
				go.GetComponent<enemymove>().mubiaobool = 4;
			}
			else if(PlayerPrefs.GetInt("curvelevel") == 9)
			{
				// With qie at 1 any spawn point may be picked, so the endless single spawns are
				// not bound to the number of points.
				if(qie == 1)
				{
					suiji = Random.Range(0,levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint.Length);
                }
                else
                {

                    suiji = i;
                }
                Vector3 v3 = new Vector3(levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[suiji].transform.position.x + Random.Range(-50, 50),
                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[suiji].transform.position.y,
                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[suiji].transform.position.z + Random.Range(-50, 50));
				GameObject go = (GameObject)Instantiate(enemyObj[Random.Range(0, 2)],v3, Quaternion.identity);
                go.GetComponent<AIproperty>().aiBlood = enemyblood;
                go.GetComponent<AIblood>().initialAIblood();
                go.GetComponent<AIproperty>().str_anim = "pa";
                go.transform.parent = enemyParent.transform;
				go.GetComponent<AIblood>().initialAIblood();		
				go.GetComponent<enemymove>().mubiao = targetHostage[Random.Range(0,targetHostage.Length)].transform;
                go.GetComponent<enemymove>().mubiaobool = 4;
			}
			else if(PlayerPrefs.GetInt("curvelevel") == 10)
			{
				if(qie == 1)
				{
					suiji = Random.Range(0,levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint.Length);
                }
                else
                {

                    suiji = i;
                }

				Vector3 v3 = new Vector3(levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[suiji].transform.position.x + Random.Range(-50, 50),
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[suiji].transform.position.y,
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[suiji].transform.position.z + Random.Range(-50, 50));
				GameObject go = (GameObject)Instantiate(enemyObj[Random.Range(0, 2)],v3, Quaternion.identity);
				go.GetComponent<AIproperty>().aiBlood = enemyblood;
				go.GetComponent<AIblood>().initialAIblood();
				go.GetComponent<AIproperty>().str_anim = "zou";
				go.transform.parent = enemyParent.transform;
				go.GetComponent<enemymove>().mubiao = bossmubiao.transform;
                go.GetComponent<enemymove>().mubiaobool = 4;
                go.GetComponent<AIblood>().initialAIblood();
			}
		}
	}
    /// <summary>
    /// These helpers fix the hostage count per stage; initialEnemyManager calls oneHostageLevel,
    /// threeHostageLevel and fiveHostageLevel, and repeatHostageLevel directly for stage 9.
    /// </summary>
    public void zeroHostageLevel()
    {
        repeatHostageLevel(4);
    }
	public void oneHostageLevel()
	{
		repeatHostageLevel (2);
	}
	public void twoHostageLevel()
	{
		repeatHostageLevel (5);
	}
	public void threeHostageLevel()
	{
		repeatHostageLevel(4);
	}
	public void fourHostageLevel()
	{
		repeatHostageLevel(3);
	}
	public void fiveHostageLevel()
	{
		repeatHostageLevel(4);
	}
	public void sixHostageLevel()
	{
		repeatHostageLevel(5);
	}
	public void sevenHostageLevel()
	{
		repeatHostageLevel(5);
	}

	/// <summary>
	/// Replaces targetHostage with a new array of num hostages, placed exactly on hostage points 0
	/// to num-1 with no jitter. hostageManager must have recorded at least num points first;
	/// gameManager.initialGameManager sets up hostage points before this manager.
	/// </summary>
	public void repeatHostageLevel(int num)
	{
		targetHostage = new GameObject[num];
		for(int i = 0; i < num; i ++)
		{
			Vector3 v3 =new Vector3(hostageManager.hostagemanager.cHostagelevelPoint[i].transform.position.x,
			                        hostageManager.hostagemanager.cHostagelevelPoint[i].transform.position.y,
			                        hostageManager.hostagemanager.cHostagelevelPoint[i].transform.position.z);
			GameObject go =(GameObject)Instantiate(hostageObj[Random.Range(0,2)],v3,Quaternion.identity);
			targetHostage[i] = go;
			go.transform.parent = hostageParent.transform;
			go.GetComponent<AIblood>().initialAIblood();
		}
	}


//============================BOSS===============================================
	/// <summary>
	/// 第一次召唤BOSS
	/// </summary>
	public void levelBossOne()
	{
		// Stage 2 uses boss prefab and point 0, and stage 6 uses prefab and point 1.
		if(PlayerPrefs.GetInt("curvelevel") == 2)
		{
			i = 0;
		}
		if(PlayerPrefs.GetInt("curvelevel") == 6)
		{
			i = 1;
		}
		GameObject go = (GameObject)Instantiate(enemyBossObj [i],bossPointManager[i].position, Quaternion.identity);
		if(PlayerPrefs.GetInt("curvelevel") == 6)
		{
			// Only the stage 6 boss gets a fixed agent speed of 16; the stage 2 boss keeps the
			// speed set on its prefab.
			go.GetComponent<NavMeshAgent>().speed = 16;
		}
		go.name = "boss";
		go.GetComponent<AIproperty>().str_anim = "bosszou";
		go.transform.parent = bossParent.transform;
		go.GetComponent<enemymove>().mubiao = bossmubiao.transform;
		// Bosses get bossmubiaobool 1, where regular enemies get mubiaobool 4.
		go.GetComponent<enemymove>().bossmubiaobool = 1;

	}
	/// <summary>
	/// Summons a random boss prefab at a random point from index 2 upward, and each summon is
	/// faster than the last. The coefficient rises first, so a summon made at coefficient 2 moves
	/// it to 3 and gives speed 20 + 9 = 29.
	/// </summary>
	public void levelBossTwo()
	{
        enemybloodCoefficient++;
        GameObject go = (GameObject)Instantiate(enemyBossObj[Random.Range(0, enemyBossObj.Length)],bossPointManager[Random.Range(2,bossPointManager.Length)].position, Quaternion.identity);
		go.name = "boss";
		go.GetComponent<AIproperty>().str_anim = "bosszou";
		go.transform.parent = bossParent.transform;
        go.GetComponent<NavMeshAgent>().speed = 20 + enemybloodCoefficient * 3;
		go.GetComponent<enemymove>().mubiao = bossmubiao.transform;
		go.GetComponent<enemymove>().bossmubiaobool = 1;
	}
    /// <summary>
    /// 复活特殊BOSS
    /// </summary>
    public void copyboss()
    {
        // b_teshuBoss is set from outside; after more than 5 seconds one boss is summoned, the
        // flag cleared and bosstime reset, so each request waits its own 5 seconds.
        if(b_teshuBoss)
        {
            bosstime += Time.deltaTime;
            if (bosstime > 5.0f)
            {
                levelBossTwo();
                b_teshuBoss = false;
                bosstime = 0;
            }
        }
    }
	/// <summary>
	/// Spawns the opening wave for stages 4 and 5; other stages get nothing. In stage 4 every enemy
	/// uses prefab 2, starts with the daiji animation, gets a suijidaoditime of 0 to 5 and chases
	/// hostage i, so targetHostage needs at least num entries. In stage 5 the first num-4 enemies
	/// are regular and the last four use prefab 2; with num 9 that means points 0 to 4, then points
	/// 5 to 8.
	/// </summary>
	public void infected(int num)
	{
		if(PlayerPrefs.GetInt("curvelevel") == 4)
		{
			for(int i = 0; i <num ; i ++)
			{
				Vector3 v3 = new Vector3(levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.x + Random.Range(-50, 50),
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.y,
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.z + Random.Range(-50, 50));
				GameObject go = (GameObject)Instantiate(enemyObj[2],v3, Quaternion.identity);
				go.GetComponent<AIproperty>().aiBlood = enemyblood;
				go.GetComponent<AIblood>().initialAIblood();
				go.GetComponent<AIproperty>().str_anim = "daiji";
				go.transform.parent = enemyParent.transform;
				go.GetComponent<AIblood>().initialAIblood();
				go.GetComponent<enemymove>().suijidaoditime = Random.Range(0,6);
				go.GetComponent<enemymove>().mubiao = targetHostage[i].transform;
				go.GetComponent<enemymove>().i_infected = 1;
			}
		}
		else if(PlayerPrefs.GetInt("curvelevel") == 5)
		{

			for(int i = 0; i < num -4; i ++)
			{
				Vector3 v3 = new Vector3(levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.x + Random.Range(-50, 50),
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.y,
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.z + Random.Range(-50, 50));
				GameObject go = (GameObject)Instantiate(enemyObj[Random.Range(0, 2)],v3, Quaternion.identity);
				go.GetComponent<AIproperty>().aiBlood = enemyblood;
				go.GetComponent<AIblood>().initialAIblood();
				go.GetComponent<AIproperty>().str_anim = "paqi";
				go.transform.parent = enemyParent.transform;		
				go.GetComponent<enemymove>().mubiao = targetHostage[Random.Range(0,targetHostage.Length)].transform;
				go.GetComponent<enemymove>().mubiaobool = 4;
			}
			for(int i = num - 4; i < num; i ++)
			{
				Vector3 v3 = new Vector3(levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.x + Random.Range(-50, 50),
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.y,
				                         levelPointManagerObj.GetComponent<levelPointManager>().clevelPoint[i].transform.position.z + Random.Range(-50, 50));
				GameObject go = (GameObject)Instantiate(enemyObj[2],v3, Quaternion.identity);
				go.GetComponent<AIproperty>().aiBlood = enemyblood;
				go.GetComponent<AIblood>().initialAIblood();
				go.GetComponent<AIproperty>().str_anim = "daiji";
				go.transform.parent = enemyParent.transform;
				go.GetComponent<enemymove>().suijidaoditime = Random.Range(0,6);
				go.GetComponent<enemymove>().mubiao = targetHostage[Random.Range(0,targetHostage.Length)].transform;
				go.GetComponent<enemymove>().i_infected = 1;
			}
			
		}
	}

	/// <summary>
	/// 持续增加敌人数量。
	/// </summary>
	public void copy()
	{
		// Stage 7 reinforcements: after more than 20 seconds of play outside gameOver and
		// gamePause, 2 to 4 enemies spawn from point 0 onward. They head for bossmubiao with the
		// current enemyblood.
		if(PlayerPrefs.GetInt("curvelevel") == 7 && gameManager.gamemanager.gamestate != gameState.gameOver && gameManager.gamemanager.gamestate != gameState.gamePause)
		{
			copyEnemy += Time.deltaTime;
			if(copyEnemy > 20.0f)
			{
				repeatGenerate(Random.Range(2, 5));
				copyEnemy = 0;
			}
		}
	}
    public void copyninelevel()
    {
        // Stage 9 spawns one enemy every 5 seconds. The coefficient rises before health is
        // computed, so a coefficient of 3 makes the next enemy 100 + 40 = 140.
        if (PlayerPrefs.GetInt("curvelevel") == 9 && gameManager.gamemanager.gamestate != gameState.gameOver && gameManager.gamemanager.gamestate != gameState.gamePause)
        {
            copyEnemy += Time.deltaTime;
            if (copyEnemy > 5.0f)
            {

                enemybloodCoefficient++;
                enemyblood =100 + 10*enemybloodCoefficient;
                
                    repeatGenerate(1);
                
                copyEnemy = 0;
            }
        }
    }

    public void copytenlevel()
    {
        // Same scheme as stage 9 but every 1.5 seconds, so health climbs 10 per 1.5 seconds.
        if (PlayerPrefs.GetInt("curvelevel") == 10 && gameManager.gamemanager.gamestate != gameState.gameOver && gameManager.gamemanager.gamestate != gameState.gamePause)
        {
            copyEnemy += Time.deltaTime;
            if (copyEnemy > 1.5f)
            {

                enemybloodCoefficient++;
                enemyblood = 100+10*enemybloodCoefficient ;

                repeatGenerate(1);

                copyEnemy = 0;
            }
        }
    }

    /// <summary>
    /// 停止所有敌人的动画。
    /// </summary>
    public void deleteEnemy()
    {
        // Freezes rather than removes. Each enemy under enemyParent stays in place, but the speed
        // of the clip named by its str_anim is set to 0. Bosses under bossParent are not touched.
        enemymove[] em = enemyParent.GetComponentsInChildren<enemymove>();
        foreach(enemymove go in em)
        {
            // Expects a child named enemy whose Animation holds a clip with the enemy's current
            // str_anim name.
            go.transform.FindChild("enemy").GetComponent<Animation>().animation[go.gameObject.GetComponent<AIproperty>().str_anim].speed = 0;

        }
    }


}
