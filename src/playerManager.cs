/*
 * Drives the player's gun from the main camera: each shot casts a ray, names the collider it hit,
 * and sends damage either to a normal enemy (reached through its parents) or to a boss weak point
 * (found through "bossParent"). A kill updates the combo, kill, headshot and coin counters. The
 * last kill of a stage either starts a slowed bullet-camera shot or spawns the next boss. Update
 * runs several per-frame state machines: the fire cooldown and reload, the gun swap, camera
 * sliding, held-fire auto shooting and release detection. initialLast sets per-level limits, and
 * gameClearing writes gold and unlock progress to PlayerPrefs.
 */
using UnityEngine;

public class playerManager : MonoBehaviour {

	/// <summary>
	/// Static instance, assigned in Start, so other managers can reach this component; it stays
	/// null until Start has run.
	/// </summary>
	public static playerManager playermanager;
	public GameObject mainCamera;
	public GameObject secondaryCamera;
	public Transform bulletPosition;
	public GameObject bulletObj;
	public GameObject shouqiangObj;
	/// <summary>
	/// Copy of the camera position taken at each gunmode 2 shot; it serves as that ray's origin and
	/// as the origin of the gizmo ray drawn in the editor.
	/// </summary>
	public Vector3 maincCameraExcursion;
	public Vector3[] shotgunPosition;
	public GameObject enemyTarget;
	public float submachineGunInterval;
	public int playerDamage;
	public float shejitiaozheng;             // 设置调整，射击速度通过调整
	public int zidanMax;
	public GameObject levelplayermovepointObj;
	/// <summary>
	/// Selects the shoot branch (0 to 3); gunmode 3 also skips the post-shot wait in shejideng, and
	/// gunmode 2 gives the slow-motion bullet a second pellet.
	/// </summary>
	public int gunmode = 1;
	public float bulletTime;
	public bool b_bulletTime = false;
	public bool b_bulletTimeOver = false;
	public GameObject cameraObj;
	/// <summary>
	/// Per-frame camera slide step; it grows by 0.1 each frame while a move button is held and goes
	/// back to 0 on release in taishou.
	/// </summary>
	public float i_translation = 0;
	public float MinMax_translation = 0;
	private float Min_translation = -100;
	private float Max_translation = 100;
	/// <summary>
	/// Kill count that ends the stage: the kill made while cPassLevel equals i_cPassLevel - 1 takes
	/// the final-kill branch in harmArithmetic0; initialLast overwrites this per level.
	/// </summary>
	public int i_cPassLevel = 5;         // 测试当前关卡到第几关
	/// <summary>
	/// Left and right camera slide limits, indexed by cLevel 0 to 10 in initialLast, so both arrays
	/// need at least 11 entries.
	/// </summary>
	public float[] min_zuo_move = new float[11];
	public float[] max_you_move = new float[11];
	private bool b_xiangjifuji = false;
	public GameObject t_bullet;
	private float time_xiangjifuji = 0;
	public GameObject enemyManagerObj;
	public int zidanCurve;
	/// <summary>
	/// Fire state read by shejideng: 1 = a shot was just fired, 2 = ready, 3 = reload running;
	/// shoot itself does not check it.
	/// </summary>
	public int shejikaiguan = 2;			// 为3的时候更换子弹
	private float shejitime= 0;
	public GameObject gunObj;
	public float guntime = 0;
	/// <summary>
	/// Reload phase, 0 to 3, used by zidandonghuan; shejideng resets it to 0 when the magazine runs
	/// dry.
	/// </summary>
	public int zhuangtai = 0;
	public bool beinChange = false;
	public float huanguntime = 0;
	/// <summary>
	/// Gun swap phase: -1 idle, 0 to 3 running, 4 finished; setting it to 0 starts a swap in
	/// huanqiangdonghuan.
	/// </summary>
	public int gunzhuangtai = -1;
	public bool gunChange = false;
	public gunmongxing gunkuObj;                 // 枪的库
	public int zhifuqiang = 0;					// 表示 0 为第一把枪，1 为第二把枪
	public int chengfeng =  0;					// 接受控制射速
	public float chengfengTime = 0;
	public int tiaozhengchongtu = 0;			// 修改参数用
	/// <summary>
	/// Base coins for a body kill; a headshot kill pays double, and the last boss weak point also
	/// pays double.
	/// </summary>
	public int i_jinbi;                         // 用来记录当前一关中的金币
	/// <summary>
	/// Coins earned in this run; gameClearing adds them to the saved "gold" total.
	/// </summary>
	public int cjinbi;
	public int comboNumber;					// 连击数
	public int maxComboNumber;					// 最大连击数
	public int kill;							// 击杀怪数量
	public int baotoushu;						// 爆头数
	public int b_wujin;						// 无尽开关，在无尽系统里面调动




	/// <summary>
	/// Sets the singleton first, then shows the gun for slot zhifuqiang; "wujin" reads as 0 when
	/// the key was never saved.
	/// </summary>
	void Start()
	{
		playermanager = this;
		genghuan(zhifuqiang);
		b_wujin = PlayerPrefs.GetInt("wujin");

	}
	
	/// <summary>
	/// Order matters: chengfengjiange may call shoot, which sets shejikaiguan to 1, and shejideng
	/// handles that on the next frame. taishou runs last, so a release can still come after an auto
	/// shot in the same frame.
	/// </summary>
	void Update()
	{
		shejideng();             // 更换子弹所延时的动画
		movecamera();
		xiangjifuji();
		huanqiangdonghuan();
		chengfengjiange();      // 接收射击间隔
		taishou();              // 松开控制射击超过一定时间判定为松开，接收射击间隔
		
	}
	/// <summary>
	/// The four gunmode branches resolve hits the same way; gunmode 3 plays no gunshot sound and
	/// gunmode 2 casts from its stored origin. Any other gunmode value only refreshes the ammo
	/// display.
	/// </summary>
	public void shoot()        // 射击事件
	{
		if(gunmode==0)
		{
			musicManager.musicmanager.kaiqiang();       // 开枪
			RaycastHit hit;
			// This Raycast overload has no distance limit, so the 2000 factor only scales the
			// direction; a shot that hits nothing still uses ammo but keeps the combo.
			if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 2000, out hit))
			{
				if (hit.transform.name == "shen")
				{
					// A body collider sits five levels below the enemy root that holds AIproperty
					// and enemymove; a head collider sits eight levels below.
					enemyTarget = hit.transform.parent.parent.parent.parent.parent.gameObject;
					harmArithmetic(enemyTarget, playerDamage, "shen", hit.point);
				}
				else if (hit.transform.name == "tou")
				{
					enemyTarget = hit.transform.parent.parent.parent.parent.parent.parent.parent.parent.gameObject;
					harmArithmetic(enemyTarget, playerDamage, "tou", hit.point);
				}
				else if (hit.transform.name == "weakness0")
				{
					// All three weak points resolve to the same boss object, whatever collider was
					// hit; if "bossParent" or its child "boss" is not present this line throws.
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness0", hit.point);
				}
				else if (hit.transform.name == "weakness1")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness1", hit.point);
				}
				else if (hit.transform.name == "weakness2")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness2", hit.point);
				}
				else
				{
					// Hitting anything that is not an enemy part breaks the combo and leaves an
					// impact mark turned to face along the surface normal.
					comboNumber = 0;
					musicManager.musicmanager.weidazhong();      // 点击到场景的声音特效
					GameObject danhengObj = (GameObject)Instantiate(effectsManager.effectsmanager.danheng, hit.point, Quaternion.identity);
					danhengObj.name = "danheng";
					danhengObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);              // hit.normal 表示hit点的法线
				}
			} 
			// Ammo drops after every shot in this branch, hit or miss; shejideng starts a reload
			// when it reaches exactly 0.
			zidanCurve--;
			shejikaiguan = 1;
		}
		else if (gunmode == 3)                                             // generic mode (medium)
		{
			// Same hit handling as gunmode 0, without the gunshot sound.
			RaycastHit hit;
			if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 2000, out hit))
			{
				if (hit.transform.name == "shen")
				{
					enemyTarget = hit.transform.parent.parent.parent.parent.parent.gameObject;
					harmArithmetic(enemyTarget, playerDamage, "shen", hit.point);
				}
				else if (hit.transform.name == "tou")
				{
					enemyTarget = hit.transform.parent.parent.parent.parent.parent.parent.parent.parent.gameObject;
					harmArithmetic(enemyTarget, playerDamage, "tou", hit.point);
				}
				else if (hit.transform.name == "weakness0")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness0", hit.point);
				}
				else if (hit.transform.name == "weakness1")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness1", hit.point);
				}
				else if (hit.transform.name == "weakness2")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness2", hit.point);
				}
				else
				{
					comboNumber = 0;
					musicManager.musicmanager.weidazhong();      // 点击到场景的声音特效
					GameObject danhengObj = (GameObject)Instantiate(effectsManager.effectsmanager.danheng, hit.point, Quaternion.identity);
					danhengObj.name = "danheng";
					danhengObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);              // hit.normal 表示hit点的法线
				}
			} 
			zidanCurve--;
			shejikaiguan = 1;
		}
		else if (gunmode == 2)                                          // shotgun mode(easy)
		{
			musicManager.musicmanager.kaiqiang();       // 开枪
			// The ray origin is stored in a field so OnDrawGizmos can draw the last gunmode 2 ray.
			maincCameraExcursion = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z);   
			RaycastHit hit;
			if (Physics.Raycast(maincCameraExcursion, mainCamera.transform.TransformDirection(Vector3.forward) * 2000, out hit))
			{
				if (hit.transform.name == "shen")
				{
					enemyTarget = hit.transform.parent.parent.parent.parent.parent.gameObject;
					harmArithmetic(enemyTarget, playerDamage, "shen", hit.point);
				}
				else if (hit.transform.name == "tou")
				{
					enemyTarget = hit.transform.parent.parent.parent.parent.parent.parent.parent.parent.gameObject;
					harmArithmetic(enemyTarget, playerDamage, "tou", hit.point);
				}
				else if(hit.transform.name == "weakness0")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness0", hit.point);
				}
				else if (hit.transform.name == "weakness1")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness1", hit.point);
				}
				else if (hit.transform.name == "weakness2")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness2", hit.point);
				}
				else
				{
					comboNumber = 0;
					musicManager.musicmanager.weidazhong();      // 点击到场景的声音特效
					GameObject danhengObj = (GameObject)Instantiate(effectsManager.effectsmanager.danheng, hit.point, Quaternion.identity);
					danhengObj.name = "danheng";
					danhengObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);              // hit.normal 表示hit点的法线
				}
			} 
			zidanCurve--;
			shejikaiguan = 1;
		}
		else if (gunmode == 1)                                        // submachineGun mode(hard)
		{
			musicManager.musicmanager.kaiqiang();       // 开枪
			RaycastHit hit;
			if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 2000, out hit))
			{
				if (hit.transform.name == "shen")
				{
					enemyTarget = hit.transform.parent.parent.parent.parent.parent.gameObject;
					harmArithmetic(enemyTarget, playerDamage, "shen", hit.point);
				}
				else if (hit.transform.name == "tou")
				{
					enemyTarget = hit.transform.parent.parent.parent.parent.parent.parent.parent.parent.gameObject;
					harmArithmetic(enemyTarget, playerDamage, "tou", hit.point);
				}
				else if (hit.transform.name == "weakness0")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness0", hit.point);
				}
				else if (hit.transform.name == "weakness1")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness1", hit.point);
				}
				else if (hit.transform.name == "weakness2")
				{
					enemyTarget = (GameObject.Find("bossParent").transform.FindChild("boss")).gameObject;
					harmArithmetic(enemyTarget, playerDamage, "weakness2", hit.point);
				}
				else
				{
					comboNumber = 0;
					musicManager.musicmanager.weidazhong();      // 点击到场景的声音特效
					GameObject danhengObj = (GameObject)Instantiate(effectsManager.effectsmanager.danheng, hit.point, Quaternion.identity);
					danhengObj.name = "danheng";
					danhengObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);              // hit.normal 表示hit点的法线
				}
			} 
			zidanCurve--;
			shejikaiguan = 1;
		}
		// Refreshes the ammo display after every call, including when gunmode matched no branch.
		uigameManager.uigamemanager.showzidanNumber();
	}
	/// <summary>
	/// Editor-only debug ray from the last stored gunmode 2 origin along the camera's current
	/// forward direction.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawRay(maincCameraExcursion, mainCamera.transform.TransformDirection(Vector3.forward) * 2000);
	}
    /// <summary>
    /// Counts scaled time in bulletTime; once 2 seconds pass it restores normal time scale one
    /// time, guarded by b_bulletTimeOver.
    /// </summary>
    public void slowAnimation()        // 2 秒墙面被击碎子弹子弹特效
    {
		bulletTime += Time.deltaTime;
		if (bulletTime < 2)
		{
			if (b_bulletTime)
			{
				Time.timeScale = 0.0f;
				b_bulletTime = true;
			}
		}
		else if (!b_bulletTimeOver)
		{
			Time.timeScale = 1.0f;
			b_bulletTimeOver = true;
		}
    }
	/// <summary>
	/// Does nothing after game over. While a move button and the press flag are both set, the slide
	/// speeds up each frame: i_translation goes 0.1, 0.2, 0.3, so the x position goes 0.1, 0.3,
	/// 0.6.
	/// </summary>
	public void movecamera()
	{
		if (gameManager.gamemanager.gamestate == gameState.gameOver)
		{ }
		else
		{
			if (uigameManager.uigamemanager.b_move0 && uigameManager.uigamemanager.yaxia)       // 向左移动
			{

				// This branch raises x and clamps only at Max_translation; the other branch lowers
				// x and clamps only at Min_translation.
				i_translation += 0.1f;
				MinMax_translation += i_translation;
				if (MinMax_translation > Max_translation)
				{
					MinMax_translation = Max_translation;
				}
				cameraObj.transform.localPosition = new Vector3(MinMax_translation, 0, 0);
			}
			else if (uigameManager.uigamemanager.b_move1 && uigameManager.uigamemanager.yaxia)
			{
				// i_translation goes negative here and is added, so x falls faster each frame
				// until it reaches Min_translation.
				i_translation -= 0.1f;
				MinMax_translation += i_translation;
				if (MinMax_translation < Min_translation)
				{ MinMax_translation = Min_translation; }
				cameraObj.transform.localPosition = new Vector3(MinMax_translation, 0, 0);
			}
		}
		
	}
	/// <summary>
	/// Sends enemy hits to harmArithmetic0 and boss weak points to harmArithmeticBoss. The two
	/// index arguments mark weak point 0 to 1 and 1 to 2, and weak point 2 is the final hit. Any
	/// other area name does nothing.
	/// </summary>
	public void harmArithmetic(GameObject obj,int damage,string hitArea,Vector3 hit)
	{                       // 受击伤害计算
		if (hitArea == "shen")
		{
			harmArithmetic0(obj, damage, hit, hitArea, i_jinbi);
			obj.GetComponent<AIblood>().showAiBlood(damage);
		}
		else if (hitArea == "tou")
		{
			// Headshots pass double coins, for example 100 becomes 200, but the same damage as a
			// body hit.
			harmArithmetic0(obj, damage, hit, hitArea, i_jinbi * 2);
			obj.GetComponent<AIblood>().showAiBlood(damage);
		}
		else if (hitArea == "weakness0")
		{
			// Weak point hits deal no damage; they only move the active weak point along.
			harmArithmeticBoss(obj, 0, 1, hit, hitArea, false,0);
		}
		else if (hitArea == "weakness1")
		{
			harmArithmeticBoss(obj, 1, 2, hit, hitArea, false,0);
		}
		else if(hitArea == "weakness2")
		{
			harmArithmeticBoss(obj, 2, 0, hit, hitArea, true,i_jinbi*2);
		}
	}
	/// <summary>
	/// Does nothing if the enemy is already at 0 blood or below, so a dying enemy can't be counted
	/// twice. A hit that doesn't kill plays the hit reaction; a kill adds combo, kill and coins
	/// first, then picks a death path.
	/// </summary>
	public void harmArithmetic0(GameObject obj, int damage, Vector3 hit, string hitArea, int jinbishu)
	{

		// 判断怪物是否死亡
		if (obj.GetComponent<AIproperty>().aiBlood > 0)
		{
			// Damage is subtracted before the death check, so one hit larger than the remaining
			// blood kills at once.
			obj.GetComponent<AIproperty>().aiBlood -= damage;
			if (obj.GetComponent<AIproperty>().aiBlood <= 0)
			{
				combosuanfa();                // 击杀怪召唤连击系统
				kill++;
				cjinbi += jinbishu;
				// Not the final kill yet: the stage counter goes up unless curvelevel is 7. With
				// curvelevel 7 the counter stays put, so this branch repeats and the final-kill
				// branches below are not reached. Example: with i_cPassLevel 5, kills at counter 0
				// to 3 land here, and the kill at 4 goes on to the branches below.
				if (gameManager.gamemanager.cPassLevel != i_cPassLevel - 1)
				{
					if (PlayerPrefs.GetInt("curvelevel") != 7)
					{
						gameManager.gamemanager.cPassLevel++;
					}
					// Blood is forced to exactly 0 so later hits fail the "> 0" check at the top.
					obj.GetComponent<AIproperty>().aiBlood = 0;
					obj.GetComponent<AIproperty>().b_shouji = false;
					// 爆头动作和非爆头动作以及爆头音乐
					if (hitArea == "tou")
					{
						baotoushu++;
						musicManager.musicmanager.baotou();          // 爆头
						obj.GetComponent<AIproperty>().dieAnim(obj, "houdaosiwang");
					}
					else
					{
						musicManager.musicmanager.weibaotou();         // 非爆头
						obj.GetComponent<AIproperty>().dieAnim(obj, "qiandaosiwang");
					}
					musicManager.musicmanager.jiangshisi();           // 停止僵尸普通声音
					// These enemymove values mark the enemy as dead for its own movement logic
					// before the delayed Destroy.
					obj.GetComponent<enemymove>().i_infected = 4;      // 怪物状态
					obj.GetComponent<enemymove>().mubiaobool = 5;
					Destroy(obj,2);                                    // 2s删除怪物
					GameObject showblood = (GameObject)Instantiate(effectsManager.effectsmanager.showblood, hit, Quaternion.identity);
				}
				else if (PlayerPrefs.GetInt("curvelevel") == 0 || PlayerPrefs.GetInt("curvelevel") == 1 || PlayerPrefs.GetInt("curvelevel") == 3 || PlayerPrefs.GetInt("curvelevel") == 4 || PlayerPrefs.GetInt("curvelevel") == 5)
				{
					// Final kill for curvelevel 0, 1, 3, 4 or 5 starts the slow-motion finish:
					// time runs at 1% speed, the enemy is frozen, and a bullet flies from the
					// muzzle with the camera riding on it. For any curvelevel not listed in either
					// final branch, the final kill does nothing beyond the counters.
					Time.timeScale = 0.01f;
					gensui.genSui.i_kaiguan = 1;
					uigameManager.uigamemanager.shixiao = true;
					obj.GetComponent<enemymove>().i_infected = 4;
					// Only the animation clip named in str_anim is frozen; that clip name must
					// exist on the "enemy" child or this throws.
					obj.transform.FindChild("enemy").GetComponent<Animation>()[obj.GetComponent<AIproperty>().str_anim].speed = 0;    // 停止僵尸动画
					obj.GetComponent<NavMeshAgent>().enabled = false;
					obj.GetComponent<AIproperty>().b_shouji = false;
					obj.GetComponent<AIproperty>().b_bossshouji = false;
					obj.GetComponent<enemymove>().mubiaobool = 5;
					obj.GetComponent<enemymove>().i_infected = 4;
					GameObject bullentObj;
					// The bullet and its muzzle flash are made at bulletPosition; the flash is
					// parented there so it moves with the gun.
					bullentObj = (GameObject)Instantiate(bulletObj, bulletPosition.position, bulletPosition.rotation);
					GameObject qiangguang = (GameObject)Instantiate(effectsManager.effectsmanager.qiangguang, bulletPosition.position, Quaternion.identity);
					qiangguang.transform.parent = bulletPosition;
					qiangguang.transform.position = bulletPosition.position;
					qiangguang.transform.rotation = bulletPosition.rotation;
					bullentObj.GetComponent<bulletMove>().mubiao = hit;
					if (gunmode == 2)
					{
						bullentObj.GetComponent<bulletMove>().sandan = 1;      // 打一枪派生两颗子弹
					}
					// The bullet is aimed at the hit point and told that point as its target and
					// look point, so it flies straight at the spot that was shot.
					bullentObj.transform.rotation = Quaternion.LookRotation(hit - bullentObj.transform.position);
					bullentObj.GetComponent<bulletMove>().bulletMoveLook = hit;
					// The handgun model and the camera are detached so that only the camera
					// follows the bullet.
					shouqiangObj.transform.parent = null;
					cameraManager.cameramanager.b_move = true;
					mainCamera.transform.parent = null;
					mainCamera.transform.parent = bullentObj.transform;
					mainCamera.transform.rotation = bullentObj.transform.rotation;
					t_bullet = bullentObj;
					uigameManager.uigamemanager.duliguanjing();                             // 敌人出现大特效
					bullentObj.GetComponent<bulletMove>().controlSpeed = true;
					bullentObj.GetComponent<bulletMove>().whetherBegin = true;
					// Setting gameOver stops camera sliding, auto fire and reload in the Update
					// helpers for the rest of the stage.
					gameManager.gamemanager.gamestate = gameState.gameOver;
				}
				else if (PlayerPrefs.GetInt("curvelevel") == 2 || PlayerPrefs.GetInt("curvelevel") == 6 || PlayerPrefs.GetInt("curvelevel") == 9 || PlayerPrefs.GetInt("curvelevel") == 10)// 击杀怪召唤为枪打到下一个关卡
				{
					obj.GetComponent<AIproperty>().aiBlood = 0;
					obj.GetComponent<AIproperty>().b_shouji = false;
					obj.GetComponent<enemymove>().i_infected = 4;
					if (hitArea == "tou")
					{
						baotoushu++;
						musicManager.musicmanager.baotou();          // 爆头
						obj.GetComponent<AIproperty>().dieAnim(obj, "houdaosiwang");
					}
					else
					{
						musicManager.musicmanager.weibaotou();         // 非爆头
						obj.GetComponent<AIproperty>().dieAnim(obj, "qiandaosiwang");
					}
					musicManager.musicmanager.jiangshisi();           // 停止僵尸普通声音
					GameObject showblood = (GameObject)Instantiate(effectsManager.effectsmanager.showblood, hit, Quaternion.identity);

					// Curvelevel 2 or 6 spawns the first boss after this kill; 9 and 10 reset the
					// stage counter to 0 instead.
					if (PlayerPrefs.GetInt("curvelevel") == 2 || PlayerPrefs.GetInt("curvelevel") == 6)
					{
						enemyManager.enemymanager.levelBossOne();   // 延时刷新出第一个boss
					}
					else if (PlayerPrefs.GetInt("curvelevel") == 9)
                    {
                        gameManager.gamemanager.cPassLevel = 0;
                    }
                    else
                    {
						gameManager.gamemanager.cPassLevel = 0;  // curvelevel = 10
					}
					obj.GetComponent<enemymove>().mubiaobool = 5;
					Destroy(obj,4);                                  // 延时4秒删除怪物
				}
			}
			else
			{
				// The hit animation is only started when it isn't already playing, so fast shots
				// don't restart it every hit.
				if (obj.GetComponent<AIproperty>().str_anim != "shouji")
				{
					obj.GetComponent<AIproperty>().shoujiAnim(obj, "shouji");
				}
				musicManager.musicmanager.dazhong();       // 打中僵尸特效
				musicManager.musicmanager.jiangshishouji(); // 打中僵尸被击音效
				GameObject showblood = (GameObject)Instantiate(effectsManager.effectsmanager.showblood, hit, Quaternion.identity);
			}
		}
	}
	/// <summary>
	/// Every boss weak point hit adds to the combo, even when it doesn't kill. For a non-final hit,
	/// i_from is hidden and i_to is shown. The final hit either starts the slow-motion bullet
	/// finish or, for curvelevel 8, plays the boss death and queues the next boss.
	/// </summary>
	public void harmArithmeticBoss(GameObject obj,int i_from, int i_to,Vector3 hit, string hitArea,bool zuihou,int jinbishu)                       // 受击伤害计算
	{
		combosuanfa();                      // 召唤连击系统
		if (!zuihou)
		{
			// roudianObj must hold at least three entries, since indices 0 to 2 are used.
			obj.GetComponent<bossroudian>().roudianObj[i_from].SetActive(false);
			obj.GetComponent<bossroudian>().roudianObj[i_to].SetActive(true);
			if (obj.GetComponent<AIproperty>().str_anim != "bossshouji")
			{
				obj.GetComponent<AIproperty>().bossshoujiAnim(obj, "bossshouji");
			}
			musicManager.musicmanager.dazhong();       // 打中僵尸特效
			musicManager.musicmanager.jiangshishouji(); // 打中僵尸被击音效
			GameObject showblood = (GameObject)Instantiate(effectsManager.effectsmanager.showblood, hit, Quaternion.identity);
		}
		else
		{                                         // 关卡类
			// The same slow-motion bullet sequence as the normal final kill, but it freezes the
			// clip named by cdongzuo on the "boss" child and sets bossmubiaobool.
			if (PlayerPrefs.GetInt("curvelevel") != 8)
			{
				kill++;
				cjinbi += jinbishu;
				Time.timeScale = 0.01f;
				gensui.genSui.i_kaiguan = 1;
				uigameManager.uigamemanager.shixiao = true;
				obj.transform.FindChild("boss").GetComponent<Animation>()[obj.GetComponent<AIproperty>().cdongzuo].speed = 0;    // 停止北极熊ai动画
				obj.GetComponent<NavMeshAgent>().enabled = false;
				obj.GetComponent<AIproperty>().b_shouji = false;
				obj.GetComponent<AIproperty>().b_bossshouji = false;
				obj.GetComponent<enemymove>().bossmubiaobool = 4;
				GameObject bullentObj;
				bullentObj = (GameObject)Instantiate(bulletObj, bulletPosition.position, bulletPosition.rotation);
				GameObject qiangguang = (GameObject)Instantiate(effectsManager.effectsmanager.qiangguang, bulletPosition.position, Quaternion.identity);
				qiangguang.transform.parent = bulletPosition;
				qiangguang.transform.position = bulletPosition.position;
				qiangguang.transform.rotation = bulletPosition.rotation;
				bullentObj.GetComponent<bulletMove>().mubiao = hit;
				bullentObj.transform.rotation = Quaternion.LookRotation(hit - bullentObj.transform.position);
				bullentObj.GetComponent<bulletMove>().bulletMoveLook = hit;
				shouqiangObj.transform.parent = null;
				cameraManager.cameramanager.b_move = true;
				mainCamera.transform.parent = null;
				mainCamera.transform.parent = bullentObj.transform;
				mainCamera.transform.rotation = bullentObj.transform.rotation;
				t_bullet = bullentObj;
				uigameManager.uigamemanager.duliguanjing();                             // 敌人出现大特效
				bullentObj.GetComponent<bulletMove>().controlSpeed = true;
				bullentObj.GetComponent<bulletMove>().whetherBegin = true;
				gameManager.gamemanager.gamestate = gameState.gameOver;
			}
			else
			{                                                    // 无尽类	
				// The renamed boss is removed 2 seconds later; its last weak point is hidden so it
				// can't be hit again meanwhile.
				obj.name = "siwangboss";
				kill++;
				cjinbi += jinbishu;
				GameObject showblood = (GameObject)Instantiate(effectsManager.effectsmanager.showblood, hit, Quaternion.identity);
				musicManager.musicmanager.jiangshisi();           // 停止僵尸普通声音
				musicManager.musicmanager.baotou();          // 爆头
				baotoushu++;
				obj.GetComponent<bossroudian>().roudianObj[2].SetActive(false);        // 去掉最后一个弱点
				obj.GetComponent<NavMeshAgent>().enabled = false;
				obj.GetComponent<AIproperty>().b_shouji = false;
				obj.GetComponent<AIproperty>().b_bossshouji = false;
				obj.GetComponent<enemymove>().bossmubiaobool = 4;
				movementManager.movementmanager.movementBossPlay(obj,"bosssiwang");
				// enemyTarget is the boss object that shoot assigned just before this call.
				enemyTarget.GetComponent<AIproperty>().aiquxiaopengzhuang();
				Destroy(obj, 2);
				// With gunmode 2 the next boss is not spawned here; a flag on enemyManager is set
				// instead.
				if (gunmode != 2)
				{
					enemyManager.enemymanager.levelBossTwo();   // 延时刷新出第二个boss
				}
				else
				{
					enemyManager.enemymanager.b_teshuBoss = true;
				}
			}
		}
	}
	/// <summary>
	/// After b_xiangjifuji is set, waits 0.8 seconds of scaled time and then attaches the camera to
	/// t_bullet, which must still exist by then.
	/// </summary>
	public void xiangjifuji()
	{
		if (b_xiangjifuji)
		{
			time_xiangjifuji += Time.deltaTime;
			if (time_xiangjifuji > 0.8f)
			{
				shouqiangObj.transform.parent = null;
				mainCamera.transform.parent = null;
				mainCamera.transform.parent = t_bullet.transform;
				mainCamera.transform.rotation = t_bullet.transform.rotation;
				b_xiangjifuji = false;
			}
		}
	}
	/// <summary>
	/// Per-level setup keyed by cLevel: kill count to finish, coin value, and camera slide limits
	/// taken from the arrays at the same index. A cLevel outside 0 to 10 keeps the previous values.
	/// </summary>
	public void initialLast()
	{
		if (gameManager.gamemanager.cLevel == 0)
		{
			i_cPassLevel = 4;
			i_jinbi = 100;
			Min_translation = min_zuo_move[0];
			Max_translation = max_you_move[0];
		}
		else if (gameManager.gamemanager.cLevel == 1)
		{
			i_cPassLevel = 5;
			i_jinbi = 100;
			Min_translation = min_zuo_move[1];
			Max_translation = max_you_move[1];
		}
		else if (gameManager.gamemanager.cLevel == 2)
		{
			i_cPassLevel = 9;
			i_jinbi = 100;
			Min_translation = min_zuo_move[2];
			Max_translation = max_you_move[2];
		}
		else if (gameManager.gamemanager.cLevel == 3)                 //无尽
		{
			i_cPassLevel = 8;
			i_jinbi = 200;
			Min_translation = min_zuo_move[3];
			Max_translation = max_you_move[3];
		}
		else if (gameManager.gamemanager.cLevel == 4)       // 无尽
		{
			i_cPassLevel = 4;
			i_jinbi = 200;
			Min_translation = min_zuo_move[4];
			Max_translation = max_you_move[4];
		}
		else if (gameManager.gamemanager.cLevel == 5)       // 无尽
		{
			i_cPassLevel = 9;
			i_jinbi = 300;
			Min_translation = min_zuo_move[5];
			Max_translation = max_you_move[5];
		}
		else if (gameManager.gamemanager.cLevel == 6)       // 无尽
		{
			i_cPassLevel = 9;
			i_jinbi = 300;
			Min_translation = min_zuo_move[6];
			Max_translation = max_you_move[6];
		}
		else if (gameManager.gamemanager.cLevel == 7)       // 无尽
		{
			i_cPassLevel = 9;
			i_jinbi = 400;
			Min_translation = min_zuo_move[7];
			Max_translation = max_you_move[7];
		}
		else if (gameManager.gamemanager.cLevel == 8)       // 无尽的关卡7
        {
			i_cPassLevel = 1000;
			i_jinbi = 100;
			Min_translation = min_zuo_move[8];
			Max_translation = max_you_move[8];
		}
		else if (gameManager.gamemanager.cLevel == 9)       // 第一个boss
        {
			i_cPassLevel = 3;                                   // boss只有三次攻击
			// Boss levels pay half the boss's blood, using integer division, so 301 blood pays
			// 150.
			i_jinbi = enemyManagerObj.GetComponent<enemyManager>().enemyblood/2;				// 击杀金币
			Min_translation = min_zuo_move[9];                 
			Max_translation = max_you_move[9];
		}
		else if (gameManager.gamemanager.cLevel == 10)       // 第二个boss
		{
			i_cPassLevel = 3;                                  // boss只有三次攻击
			i_jinbi = enemyManagerObj.GetComponent<enemyManager>().enemyblood / 2;				//击杀金币
			Min_translation = min_zuo_move[10];
			Max_translation = max_you_move[10];
		}
	}
	public void zidanjiazai()                      // 自动填充子弹数
	{
		zidanCurve = zidanMax;
	}
	/// <summary>
	/// Runs the fire state each frame. After a shot, an empty magazine forces a reload. Otherwise
	/// gunmode 3 is ready at once, and other modes wait until shejitime passes shejitiaozheng.
	/// </summary>
	public void shejideng()
	{
		if (shejikaiguan == 1)           // 开射关射击一次为0
		{
			// Only exactly 0 ammo starts a reload.
			if (zidanCurve == 0)         // 没有子弹
			{
				shejikaiguan = 3;        // 强制换子弹
				zhuangtai = 0;
			}
			else
			{
				if (gunmode == 3)
				{
					shejikaiguan = 2;          // 每次射击不想等
				}
				else
				{
					shejitime += Time.deltaTime;
					if (shejitime > shejitiaozheng)
					{
						shejikaiguan = 2;
						shejitime = 0;
					}
				}
			}
		}
		else if(shejikaiguan == 2)
		{ }//不动画状态
		else if (shejikaiguan == 3)   // 换弹动画状态
		{
			// During game over the reload stays paused in state 3.
			if (gameManager.gamemanager.gamestate == gameState.gameOver)         // 否则容易卡在哪里
			{}
			else
			{
				zidandonghuan();
			}
		}

	}
	/// <summary>
	/// Four-phase reload driven by guntime. It moves the gun down 20 units and waits 0.5 seconds,
	/// waits 0.5 seconds more and plays the sound, moves it back and waits 0.5 seconds, then
	/// refills. That is about 1.5 seconds in all, with beinChange blocking auto fire the whole
	/// time.
	/// </summary>
	public void zidandonghuan()
	{
		if (zhuangtai == 0)
		{
			beinChange = true;
			TweenPosition.Begin(gunObj, 0.5f, new Vector3(0, -20f, 0));
			// Phases move on when guntime is over 0.5, and the timer resets at each change, so
			// every phase lasts at least one frame past 0.5 seconds.
			guntime += Time.deltaTime;
			if (guntime > 0.5f)
			{
				zhuangtai = 1;
				guntime = 0;
			}
		}
		else if (zhuangtai == 1)
		{
			guntime += Time.deltaTime;
			if (guntime > 0.5f)
			{
				musicManager.musicmanager.huanqiangAndhuanzidan();
				zhuangtai = 2;
				guntime = 0;
			}
		}
		else if (zhuangtai == 2)
		{
			TweenPosition.Begin(gunObj, 0.3f, new Vector3(0, 0, 0));
			guntime += Time.deltaTime;
			if (guntime > 0.5f)
			{
				zhuangtai = 3;
				guntime = 0;
			}
		}
		else if (zhuangtai == 3)
		{
			// zhuangtai stays 3 after this; the next empty magazine sets it back to 0 in
			// shejideng.
			zidanjiazai();
			uigameManager.uigamemanager.showzidanNumber();
			shejikaiguan = 2;
			beinChange = false;
		}
	}
	/// <summary>
	/// Same timing as the reload, but the new gun model is switched in halfway, after the sound,
	/// and the magazine is filled in the last phase. The ammo display refreshed at the swap still
	/// shows the old count until that refill.
	/// </summary>
	public void huanqiangdonghuan()
	{
		if (gunzhuangtai == 0)
		{
			gunChange = true;
			TweenPosition.Begin(gunObj, 0.5f, new Vector3(0, -20f, 0));
			huanguntime += Time.deltaTime;
			if (huanguntime > 0.5f)
			{
				gunzhuangtai = 1;
				huanguntime = 0;
			}
		}
		else if (gunzhuangtai == 1)
		{
			huanguntime += Time.deltaTime;
			if (huanguntime > 0.5f)
			{
				musicManager.musicmanager.huanqiangAndhuanzidan();
				uigameManager.uigamemanager.showzidanNumber();
				gunzhuangtai = 2;
				huanguntime = 0;
				genghuan(zhifuqiang);
			}
		}
		else if (gunzhuangtai == 2)
		{
			TweenPosition.Begin(gunObj, 0.3f, new Vector3(0, 0, 0));
			huanguntime += Time.deltaTime;
			if (huanguntime > 0.5f)
			{
				gunzhuangtai = 3;
				huanguntime = 0;
			}
		}
		else if (gunzhuangtai == 3)
		{
			zidanjiazai();
			uigameManager.uigamemanager.showzidanNumber();
			gunzhuangtai = 4;
			gunChange = false;
		}

	}
	/// <summary>
	/// Only slots 0 and 1 are handled; any other value leaves the current gun as it is.
	/// </summary>
	public void genghuan(int i)                  // 加载出来枪
	{
		if (i == 0)
		{
			copyid(0);
		}
		else if (i == 1)
		{
			copyid(1);
		}
     }
	/// <summary>
	/// Maps the saved TypeGun and IdGun pair for a slot to a model index: type 0 ids 0 to 1 give 0
	/// to 1, type 1 ids 0 to 2 give 2 to 4, type 2 ids 0 to 1 give 5 to 6, and type 3 ids 0 to 2
	/// give 7 to 9. Unsaved keys read as 0, so the default is model 0; an unmatched pair changes
	/// nothing.
	/// </summary>
	public void copyid(int a)
	{
		if (PlayerPrefs.GetInt("TypeGun" + a) == 0)                      // 加载枪id
		{
			if (PlayerPrefs.GetInt("IdGun" + a) == 0)
			{
				copy(gunkuObj,0);
			}
			else if (PlayerPrefs.GetInt("IdGun" + a) == 1)
			{
				copy(gunkuObj, 1);
			}
		}
		else if (PlayerPrefs.GetInt("TypeGun" + a) == 1)
		{
			if (PlayerPrefs.GetInt("IdGun" + a) == 0)               // 赋值gunkuObj相应的枪
			{
				copy(gunkuObj, 2);
			}
			else if (PlayerPrefs.GetInt("IdGun" + a) == 1)
			{
				copy(gunkuObj, 3);
			}
			else if (PlayerPrefs.GetInt("IdGun" + a) == 2)
			{
				copy(gunkuObj, 4);
			}
		}
		else if (PlayerPrefs.GetInt("TypeGun" + a) == 2)
		{
			if (PlayerPrefs.GetInt("IdGun" + a) == 0)
			{
				copy(gunkuObj, 5);
			}
			else if (PlayerPrefs.GetInt("IdGun" + a) == 1)
			{
				copy(gunkuObj, 6);
			}
		}
		else if (PlayerPrefs.GetInt("TypeGun" + a) == 3)
		{
			if (PlayerPrefs.GetInt("IdGun" + a) == 0)
			{
				copy(gunkuObj, 7);
			}
			else if (PlayerPrefs.GetInt("IdGun" + a) == 1)
			{
				copy(gunkuObj, 8);
			}
		     else if (PlayerPrefs.GetInt("IdGun" + a) == 2)
		     {
			     copy(gunkuObj, 9);
		     }
	     }
    }
	/// <summary>
	/// Shows only model k and hides every other entry; if k is not below gun.Length, every model
	/// ends up hidden.
	/// </summary>
	public void copy(gunmongxing gunkuObj,int k)
	{
		for (int i = 0; i < gunkuObj.gun.Length; i++)
		{
			if (i == k)
			{
				gunkuObj.gun[i].SetActive(true);
			}
			else
			{
				gunkuObj.gun[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// While fire is held (chengfeng 1) and the game isn't over, fires once each time more than 0.2
	/// seconds of scaled time pass. At a steady 60 fps that is about every 13 frames.
	/// </summary>
	public void chengfengjiange()              // 平滑射击速度
	{
		if (chengfeng == 1)
		{
			if (gameManager.gamemanager.gamestate == gameState.gameOver)
			{ }
			else
			{
				chengfengTime +=Time.deltaTime;
				if (chengfengTime > 0.2f)
				{
					// The timer still resets when a shot is skipped during a reload or swap, so
					// firing picks up on the normal rhythm afterwards.
					if (!beinChange && !gunChange)                 // 在换弹和更换枪械时不参与射击动作
					{
						shoot();
					}
					chengfengTime = 0;
				}
			}
		}
	}
	/// <summary>
	/// On release, stops auto fire and plays the stop sound. Releasing the first touch, or the
	/// mouse button on other platforms, also clears the move flags and the slide speed. Releasing a
	/// second touch only stops firing.
	/// </summary>
	public void taishou()                          // 接收控制射击松开时间
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					chengfengTime = 0;
					chengfeng = 0;
					musicManager.musicmanager.guanqiang();
					uigameManager.uigamemanager.b_move0 = false;
					uigameManager.uigamemanager.b_move1 = false;
					uigameManager.uigamemanager.yaxia = false;
					i_translation = 0;
				}
			}
			if (Input.touchCount > 1)
			{
				if (Input.GetTouch(1).phase == TouchPhase.Ended)
				{
					chengfengTime = 0;
					chengfeng = 0;
					musicManager.musicmanager.guanqiang();
				}
			}
		}
		else
		{
			// Unlike the touch path, chengfengTime is not reset here, so the next held fire can
			// shoot sooner than 0.2 seconds.
			if (Input.GetMouseButtonUp(0))
			{
				chengfeng = 0;
				musicManager.musicmanager.guanqiang();
				uigameManager.uigamemanager.b_move0 = false;
				uigameManager.uigamemanager.b_move1 = false;
				uigameManager.uigamemanager.yaxia = false;
				i_translation = 0;
			}
		}
		
	}
	/// <summary>
	/// Counts consecutive kills or boss hits; a miss in shoot resets the count. It keeps the best
	/// count, restarts the UI combo timer, and from the second hit on plays the combo sound and
	/// shows the counter.
	/// </summary>
	public void combosuanfa()                                   // 连击算法
	{
		comboNumber++;
		if (comboNumber > maxComboNumber)
		{
			maxComboNumber = comboNumber;
		}
		uigameManager.uigamemanager.lianjitime = 0;                 // 刷新连击时间
		if (comboNumber > 1)
		{
			musicManager.musicmanager.lianji();
			uigameManager.uigamemanager.showlianjishu = true;
		}
	}
	/// <summary>
	/// Adds this run's coins to the saved gold, then updates progress. cLevel 7 advances endless
	/// progress from 2 to 3 and sets showlevel to 0. Other levels unlock endless steps, one step
	/// only from the exact previous value, and either store the next level or clear the "wujin"
	/// switch.
	/// </summary>
	public void gameClearing()         // 游戏结束清算
	{
		int gold = PlayerPrefs.GetInt("gold");
		gold += cjinbi;
		PlayerPrefs.SetInt("gold", gold);
		if (gameManager.gamemanager.cLevel == 7)              // 如果无尽系统里面最后一关写0
		{
			if (PlayerPrefs.GetInt("endlesslevel") == 2)
			{
				PlayerPrefs.SetInt("endlesslevel", 3);
			}
			PlayerPrefs.SetInt("showlevel", 0);                  // 实际上这里是设为1，但是关卡数表示为1的时候是索引为0的关卡将索引设为0
		}
		else
		{
			if (gameManager.gamemanager.cLevel == 2)              // 解锁怪物无尽系统1
			{
				if (PlayerPrefs.GetInt("endlesslevel") == 0)
				{
					PlayerPrefs.SetInt("endlesslevel", 1);
				}
			}
			else if (gameManager.gamemanager.cLevel == 3)         // 解锁怪物无尽系统2
			{
				if (PlayerPrefs.GetInt("endlesslevel") == 1)
				{
					PlayerPrefs.SetInt("endlesslevel", 2);
				}
			}
			if (b_wujin == 0)                     // 正常开始关卡
			{
				// For example, finishing cLevel 4 in a normal run stores showlevel 5.
				PlayerPrefs.SetInt("showlevel", gameManager.gamemanager.cLevel + 1);
			}
            else
            {
				PlayerPrefs.SetInt("wujin",0);      // 无尽开关
            }
		}
	}
}
