/*
 * Drives the in-game UI. Button handlers check gameManager.gamemanager.gamestate and playerManager
 * flags, then change the player's gun mode, movement flags, scope, pause state or scene. Start
 * loads both gun slots from PlayerPrefs, hands slot 0 to the player and the sound, and refreshes
 * the gun icon, the ammo labels and the switch button. Update runs the combo display and the coin
 * count-up every frame. A gun-mode change must reach playerManager before gunmodetu and
 * switchGunKey run, because both read the player's gunmode.
 */
using UnityEngine;
using System.Collections;

public class uigameManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, after the player and the sound have already received gunmode[0].
	/// </summary>
	public static  uigameManager uigamemanager;
	public bool b_move0;							//0向右移动 1向左移动
	public bool b_move1;
	public bool yaxia;
	/// <summary>
	/// Holds the slot 0 and slot 1 gun modes; Start writes both entries, so the array must hold at
	/// least two.
	/// </summary>
	public int[] gunmode;
	/// <summary>
	/// False means slot 0 is active and true means slot 1; swappedGuns flips it.
	/// </summary>
	public bool qiehuan;
	public GameObject ui_switchGunKey;
	public GameObject[] guntuObj=new GameObject[4];
	public GameObject kaijinganniu;

	/// <summary>
	/// The scope toggle read and flipped by kickoff; duliguanjing leaves it unchanged, so the next
	/// kickoff flips from its old value.
	/// </summary>
	private bool jujibool;
	public GameObject jujijing;
	/// <summary>
	/// Is 1 while the scope is on and 0 otherwise; swappedGuns refuses to switch guns unless it is
	/// 0.
	/// </summary>
	public int i_juji;
	public GameObject zhunxingObj;
	public bool b_kickoff;

	public bool shixiao;
	public GameObject zanting1Obj;
	public GameObject zantingObj;
	public GameObject movejoystickObj;

	public UILabel czidanNumber;
	public UILabel mzidanNumber;
	public GameObject zhuyaoquObj;
	public GameObject shengli;
	public GameObject shibai;
	public UILabel ui_recommendname;
	public UISprite[] ui_guntu=new UISprite[8];
	public UILabel[] ui_jiesuan=new UILabel[4];

	/// <summary>
	/// lianjishu clears this after the combo label has shown for more than 3 seconds.
	/// </summary>
	public bool showlianjishu;
	public GameObject lianjiObj;
	public float lianjitime;
	public UILabel ui_lianjishu;
	/// <summary>
	/// b_jinbi turns on the count-up in showjinbi. f_jinbin holds the running value and is not
	/// reset in this class, so a second count-up starts where the last one stopped.
	/// </summary>
	private bool b_jinbi;
	private float f_jinbin;

	public GameObject ui_shanpin;

	/// <summary>
	/// An unset TypeGun key reads as 0, because PlayerPrefs.GetInt returns 0 for a missing key.
	/// </summary>
	private void Start(){

		gunmode[0]=	PlayerPrefs.GetInt ("TypeGun0");
		gunmode[1]=	PlayerPrefs.GetInt ("TypeGun1");
	
		playerManager.playermanager.gunmode=gunmode[0];
		musicManager.musicmanager.qiangsheng(gunmode[0]);
		uigamemanager=this;

		gunmodetu();
		showzidanNumber();
		switchGunKey(gunmode[0]);
	}

	private void Update(){
		lianjishu();
		showjinbi();
	}

	/// <summary>
	/// Sets the left flag and clears the right one, so only one direction is on at a time; nothing
	/// changes while paused.
	/// </summary>
	public void leftTranslation(){
		if (  gameManager.gamemanager.gamestate !=gameState.gamePause) {
			b_move0 = false;
			b_move1=true;
			yaxia=true;
		}
	}

	public void rightTranslation(){
		if (  gameManager.gamemanager.gamestate !=gameState.gamePause) {
			b_move1 = false;
			b_move0=true;
			yaxia=true;
		}
	}

	/// <summary>
	/// Switches between slot 0 and slot 1. It is blocked while paused, while shixiao is set, while
	/// either player change flag is set, or while the scope is on.
	/// </summary>
	public void swappedGuns(){
		if(  gameManager.gamemanager.gamestate !=gameState.gamePause&&!shixiao
			&&!playerManager.playermanager.beinChange
			&&!playerManager.playermanager.gunChange
			&& i_juji==0){
			qiehuan=! qiehuan;
			// Slot 1 sets zhifuqiang to 1 and loads property set 1; the slot 0 branch mirrors this
			// with 0. Both reset gunzhuangtai.
			if(qiehuan){
				musicManager.musicmanager.qiangsheng(gunmode[1]);
				playerManager.playermanager.gunmode=gunmode[1];
				playerManager.playermanager.zhifuqiang=1;
				playerManager.playermanager.gunzhuangtai=0;
				gameManager.gamemanager.loadgunthreeproperty(1);
			}else{
				musicManager.musicmanager.qiangsheng(gunmode[0]);
				playerManager.playermanager.gunmode=gunmode[0];
				playerManager.playermanager.zhifuqiang=0;
				playerManager.playermanager.gunzhuangtai=0;
				gameManager.gamemanager.loadgunthreeproperty(0);
			}
			// These run after the player's gunmode is updated, because both read the new value.
			gunmodetu();
			switchGunKey(playerManager.playermanager.gunmode);
		}
	}

	/// <summary>
	/// Fires only when the game is neither paused nor over and shejikaiguan is 2. Gun mode 3 sets
	/// chengfeng and plays kaiqiang instead of calling playerManager.shoot.
	/// </summary>
	public void shoot(){
		if(  gameManager.gamemanager.gamestate !=gameState.gamePause
			&&  gameManager.gamemanager.gamestate !=gameState.gameOver
			&&playerManager.playermanager.shejikaiguan==2){
			if( playerManager.playermanager.gunmode==3){
				playerManager.playermanager.chengfeng=1;
				if(playerManager.playermanager.chengfeng==1){
					musicManager.musicmanager.kaiqiang();
				}
			}else{
				playerManager.playermanager.shoot();
			}
		}
	}

	public void initializeSwitch(){
		if(  gameManager.gamemanager.gamestate !=gameState.gamePause){
			switchGunKey(playerManager.playermanager.gunmode);
		}
	}

	/// <summary>
	/// Mode 3 makes the switch button fire on press and hides kaijinganniu. Mode 1 shows
	/// kaijinganniu and fires on click. Every other mode hides it and fires on click.
	/// </summary>
	public void switchGunKey(int gunmode){
		if(gunmode==3){
			kaijinganniu.SetActive(false);
			ui_switchGunKey.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
		}else if(gunmode==1){
			kaijinganniu.SetActive(true);
			ui_switchGunKey.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		}else{
			kaijinganniu.SetActive(false);
			ui_switchGunKey.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		}
	}

	/// <summary>
	/// Each accepted call plays kaijing and flips the scope. On, it sets i_juji to 1, zooms the
	/// camera, shows jujijing and hides the crosshair object; off reverses all of these.
	/// </summary>
	public void kickoff(){
		if(!shixiao&&!playerManager.playermanager.beinChange&&!playerManager.playermanager.gunChange){
			jujibool=! jujibool;
			musicManager.musicmanager.kaijing();
			if(jujibool == true){
				b_kickoff=true;
				i_juji=1;
				cameraManager.cameramanager.cameraZoom=true;
				jujijing.SetActive(true);
				zhunxingObj.SetActive(false);
			}else{
				b_kickoff=false;
				i_juji=0;
				cameraManager.cameramanager.repetitionSecondaryCameraMoveSpeed();
				jujijing.SetActive(false);
				zhunxingObj.SetActive(true);
			}
		}
		
	}

	/// <summary>
	/// Drops the scope and hides both jujijing and zhunxingObj, but leaves jujibool and b_kickoff
	/// as they were.
	/// </summary>
	public void duliguanjing(){
		i_juji=0;
		cameraManager.cameramanager.repetitionSecondaryCameraMoveSpeed();
		jujijing.SetActive(false);
		zhunxingObj.SetActive(false);
	}

	/// <summary>
	/// Activates only the guntuObj entry whose index equals the player's gunmode. For a gunmode
	/// outside 0–3 no branch runs and the icons keep their current state.
	/// </summary>
	public void gunmodetu(){
		if(playerManager.playermanager.gunmode==0){
			for(int i=0;i<guntuObj.Length;i++){
				if(playerManager.playermanager.gunmode==i){
					guntuObj[i].SetActive(true);
				}else{
					guntuObj[i].SetActive(false);
				}
			}
		}else if(playerManager.playermanager.gunmode==1){
			for(int i=0;i<guntuObj.Length;i++){
				if(playerManager.playermanager.gunmode==i){
					guntuObj[i].SetActive(true);
				}else{
					guntuObj[i].SetActive(false);
				}
			}
		}else if(playerManager.playermanager.gunmode==2){
			for(int i=0;i<guntuObj.Length;i++){
				if(playerManager.playermanager.gunmode==i){
					guntuObj[i].SetActive(true);
				}else{
					guntuObj[i].SetActive(false);
				}
			}
		}else if(playerManager.playermanager.gunmode==3){
			for(int i=0;i<guntuObj.Length;i++){
				if(playerManager.playermanager.gunmode==i){
					guntuObj[i].SetActive(true);
				}else{
					guntuObj[i].SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Pauses the game: it swaps the pause button for zanting1Obj, hides the joystick, shows an
	/// interstitial ad and marks the state gamePause. It is ignored during a player change or after
	/// gameOver.
	/// </summary>
	public void zanting(){
		if(!playerManager.playermanager.beinChange&&!playerManager.playermanager.gunChange&&gameManager.gamemanager.gamestate !=gameState.gameOver){
			zantingObj.SetActive(false);
			movejoystickObj.SetActive(false);
			zanting1Obj.SetActive(true);
			Adunion4Unity.Instance.showInterstitialAd("gamepause");
			// Scaled time runs at 1% speed, so for example a 1 second WaitForSeconds lasts 100
			// real seconds.
			Time.timeScale=0.01f;
			gameManager.gamemanager.gamestate=gameState.gamePause;
		}
	}

	/// <summary>
	/// Always sets gamebegin, whatever state preceded the pause.
	/// </summary>
	public void jixu(){
		zantingObj.SetActive(true);
		movejoystickObj.SetActive(true);
		zanting1Obj.SetActive(false);
		Time.timeScale=1;
		gameManager.gamemanager.gamestate=gameState.gamebegin;
		
	}
	
	/// <summary>
	/// Time.timeScale is global and survives a scene load, so it is restored before leaving.
	/// </summary>
	public void ztback(){
		Time.timeScale=1;
		movejoystickObj.SetActive(false);
		Application.LoadLevel("kaishi");
	}

	public  void xiaguan(){
		StartCoroutine("kuaisujisuan");
	}

	/// <summary>
	/// Clearing b_jinbi makes showjinbi show the full coin total at once. The wait counts scaled
	/// seconds before "scene" loads.
	/// </summary>
	public IEnumerator kuaisujisuan(){
		b_jinbi=false;
		yield return new WaitForSeconds(1);
		Application.LoadLevel("scene");
	}

	/// <summary>
	/// Setting shejikaiguan to 3 makes shoot ignore input until it becomes 2 again.
	/// </summary>
	public void huanzidan(){
		if(!playerManager.playermanager.beinChange&&!playerManager.playermanager.gunChange){
			playerManager.playermanager.shejikaiguan=3;
			playerManager.playermanager.zhuangtai=0;

		}

	}

	/// <summary>
	/// Appending string.Empty turns the numbers into label text.
	/// </summary>
	public void showzidanNumber(){
		czidanNumber.text=playerManager.playermanager.zidanCurve+string.Empty;
		mzidanNumber.text=playerManager.playermanager.zidanMax+string.Empty;
	}

	public void showwin(){
		zhuyaoquObj.SetActive(false);
		shengli.SetActive(true);
		movejoystickObj.SetActive(false);
	}

	/// <summary>
	/// Picks the recommendation from the saved curvelevel.
	/// </summary>
	public void showlose(){
		zhuyaoquObj.SetActive(false);

		shibai.SetActive(true);
		movejoystickObj.SetActive(false);
		recommendGun(PlayerPrefs.GetInt("curvelevel"));
	}

	public void back(){
		Application.LoadLevel("scene");
	}

	/// <summary>
	/// Maps curvelevel 0–7 to a saved shop selection; for example, level 3 stores SelectGunType 3
	/// and SelectGunId 1. Any other level opens qiangscene1 without changing those keys.
	/// </summary>
	public void shop(){
		if(PlayerPrefs.GetInt("curvelevel")==0){
			copyshop(0,0);
		}else if(PlayerPrefs.GetInt("curvelevel")==1){
			copyshop(2,0);
		}else if(PlayerPrefs.GetInt("curvelevel")==2){
			copyshop(3,0);
		}else if(PlayerPrefs.GetInt("curvelevel")==3){
			copyshop(3,1);
		}else if(PlayerPrefs.GetInt("curvelevel")==4){
			copyshop(1,1);
		}else if(PlayerPrefs.GetInt("curvelevel")==5){
			copyshop(0,1);
		}else if(PlayerPrefs.GetInt("curvelevel")==6){
			copyshop(3,2);
		}else if(PlayerPrefs.GetInt("curvelevel")==7){
			copyshop(1,2);
		}
		Application.LoadLevel("qiangscene1");
	}

	public void copyshop(int type,int id){
		PlayerPrefs.SetInt("SelectGunType",type);
		PlayerPrefs.SetInt("SelectGunId",id);
	}

	/// <summary>
	/// Levels 0–7 each set a name and show the icon with the same index. Any other levelid leaves
	/// the label and the icons untouched.
	/// </summary>
	public void recommendGun(int levelid){
		if(levelid==0){
			copyRecommendGun(0,"hunter");
		}else if(levelid==1){
			copyRecommendGun(1,"beast");
		}else if(levelid==2){
			copyRecommendGun(2,"monster");
		}else if(levelid==3){
			copyRecommendGun(3,"monster-elite");
		}else if(levelid==4){
			copyRecommendGun(4,"silencer-elite");
		}else if(levelid==5){
			copyRecommendGun(5,"hunter-elite");
		}else if(levelid==6){
			copyRecommendGun(6,"monster-epic");
		}else if(levelid==7){
			copyRecommendGun(7,"silencer-epic");
		}
	}

	public void copyRecommendGun(int levelId,string name){
		ui_recommendname.text=name;
		for(int i=0;i<ui_guntu.Length;i++){
			if(i==levelId){
				ui_guntu[i].gameObject.SetActive(true);
			}else{
				ui_guntu[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// While showlianjishu is set and the combo is above 1, the timer adds each frame's deltaTime;
	/// once it exceeds 3 seconds, the timer resets and showlianjishu clears. On that frame the
	/// label stays up, and the next frame hides it. A combo of 1 or less resets the timer.
	/// </summary>
	public void lianjishu(){
		if(showlianjishu){
			if(playerManager.playermanager.comboNumber>1){
				lianjitime+=Time.deltaTime;
				if(lianjitime>3){
					lianjitime=0;
					showlianjishu=false;
				}else{
					lianjiObj.SetActive(true);
					ui_lianjishu.text=string.Empty+playerManager.playermanager.comboNumber;
				}
			}else{
				lianjitime=0;
				lianjiObj.SetActive(false);
			}
		}else{
			lianjiObj.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the first three result labels and starts the coin count-up.
	/// </summary>
	public void showjiesuan(){
		ui_jiesuan[0].text=string.Empty+playerManager.playermanager.kill;
		ui_jiesuan[1].text=string.Empty+playerManager.playermanager.baotoushu;
		ui_jiesuan[2].text=string.Empty+playerManager.playermanager.maxComboNumber;
		b_jinbi=true;
	}

	/// <summary>
	/// Adds 10 per frame, not per second. With cjinbi 35 the label shows 10, 20, 30, and then on
	/// the fourth frame the value 40 exceeds 35, so the label shows 35 and the count stops.
	/// </summary>
	public void showjinbi(){
		if(b_jinbi){
			f_jinbin+=10;
			if(f_jinbin>playerManager.playermanager.cjinbi){
				ui_jiesuan[3].text=string.Empty+playerManager.playermanager.cjinbi;
				b_jinbi=false;
			}else{
				ui_jiesuan[3].text=string.Empty+Mathf.FloorToInt(f_jinbin);
			}
		}else{
			ui_jiesuan[3].text=string.Empty+playerManager.playermanager.cjinbi;
		}
	}

	public void shanpin(){
		StartCoroutine("dengdai");
	}

	/// <summary>
	/// Fades ui_shanpin to alpha 0 over 0.5 s, back to 1 over 0.5 s, then deactivates it.
	/// </summary>
	public IEnumerator dengdai(){
		ui_shanpin.SetActive(true);
		TweenAlpha.Begin(ui_shanpin,0.5f,0f);
			yield return new WaitForSeconds(0.5f);
		TweenAlpha.Begin(ui_shanpin,0.5f,1f);
		yield return new WaitForSeconds(0.5f);
		ui_shanpin.SetActive(false);
	}
}
