/*
 * Runs one stage. On Start it reads the stage number and the gun 0 stats from PlayerPrefs, then
 * sets up the level point, hostage and enemy managers, the UI, the player and the camera, and
 * marks the game begun. Each frame it runs the stage 7 countdown. Once the game is over, it waits
 * three seconds before showing the win or lose screens.
 */
using UnityEngine;

public class gameManager : MonoBehaviour
{
    public static gameManager gamemanager;
	public gameState gamestate;
	/// <summary>
	/// The cLevel.当前关卡
	/// </summary>
	public int cLevel;
	public int passLevel = 2;


	public GameObject playerManagerObj;
	public GameObject enemyManagerObj;
	public GameObject levelPointManagerObj;
	public GameObject hostageManagerObj;
	public GameObject uigameManagerObj;
    public GameObject cameraManagerObj;
	public int cPassLevel;
	public bool b_win;
	public bool b_lose;
	private float wintime;

	public int bigLevelNumber;
	public int littleLevelNumber;


	/// <summary>
	/// The boss time.
	/// </summary>
	public float bossTime;
	/// <summary>
	/// 关卡计时器
	/// </summary>
	public float timeAlgorithmNamber;
	/// <summary>
	/// 最大时间
	/// </summary>
	public float levelTimeMax;
	/// <summary>
	/// 剩余时间
	/// </summary>
	public int levelFall;
	public bool timeCondition;

	// Use this for initialization
	void Start ()
	{
		// Assigned before setup runs because enemyManager reads gamemanager.cLevel inside
		// initialEnemyManager.
		gamemanager = this;
		loadData ();
		gamestate = gameState.gameReady;
		initialGameManager ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		gameM ();
		passGame ();
		timeAlgorithm ();
	}
	/// <summary>
	/// 加载游戏数据
	/// </summary>
	public void loadData()
	{
		// This is the same PlayerPrefs key the other managers branch on, so cLevel and their stage
		// checks agree.
		cLevel = PlayerPrefs.GetInt ("curvelevel");

		loadgunthreeproperty (0);
	}
	public void loadgunthreeproperty(int id)
	{
		playerManager.playermanager.playerDamage = PlayerPrefs.GetInt ("gunDamage" + id);
		playerManager.playermanager.shejitiaozheng = PlayerPrefs.GetFloat ("gunRatio" + id);
		playerManager.playermanager.zidanMax = PlayerPrefs.GetInt ("gunClips" + id);
		playerManagerObj.GetComponent<playerManager> ().zidanjiazai ();
		// Stage 7 is a 60-second survival; timeAlgorithm counts down from this value.
		levelTimeMax = 60;
	}
	/// <summary>
	/// 初始化游戏管理器
	/// </summary>
	public void initialGameManager()
	{
		// Order matters: level and hostage points are recorded before enemyManager spawns hostages
		// and enemies on them.
		levelPointManagerObj.GetComponent<levelPointManager> ().initialLevelPointManager ();
		hostageManagerObj.GetComponent<hostageManager> ().initialHostageLevelPointManager ();
		enemyManagerObj.GetComponent<enemyManager> ().initialEnemyManager ();
        uigameManagerObj.GetComponent<uigameManager>().initializeSwitch();
        playerManagerObj.GetComponent<playerManager>().initialLast();
        cameraManagerObj.GetComponent<cameraManager>().repetitionSecondaryCameraMoveSpeed();
        gamestate = gameState.gamebegin;
	}

	/// <summary>
	/// 游戏过关。
	/// </summary>
	public void passGame()
	{
		if(gamestate != gameState.gameOver )
		{
		}
	}
	public void gameM()
	{
		if(gamestate == gameState.gameOver)
		{

			if(b_win)
			{
				// wintime is shared by the win and lose paths and reset to 0 after either one
				// fires; clearing the flag keeps the screens from showing twice.
				wintime += Time.deltaTime;
				if(wintime > 3.0f)
				{
				    playerManager.playermanager.gameClearing();
				    uigameManager.uigamemanager.showwin();
                    uigameManager.uigamemanager.showjiesuan();
                    musicManager.musicmanager.win();
					wintime = 0;
					b_win = false;

				}
			}
			if(b_lose)
			{
				wintime += Time.deltaTime;
				if(wintime > 3.0f)
				{
                    uigameManager.uigamemanager.showlose();
                    uigameManager.uigamemanager.showjiesuan();					
					musicManager.musicmanager.lose();
					wintime = 0;
					b_lose = false;
				}
			}
		}

	}
	public void timeAlgorithm()
	{
		//关卡计时
		if(PlayerPrefs.GetInt("curvelevel") == 7 && gamestate != gameState.gameOver && gamestate != gameState.gameReady && gamestate != gameState.gamePause)
		{
			timeAlgorithmNamber += Time.deltaTime;
			// Whole seconds left, rounded down: 12.4 seconds elapsed gives floor(47.6) = 47.
			levelFall = Mathf.FloorToInt(levelTimeMax - timeAlgorithmNamber);
			if(levelFall <= 0)
			{
				// On timeout the enemies freeze and b_win is set, so gameM shows the win screen 3
				// seconds later.
				enemyManager.enemymanager.deleteEnemy();
				musicManager.musicmanager.tongguan();
				gamestate = gameState.gameOver;
				b_win = true;	
				levelFall = 0;
			}
		}
	}


}
