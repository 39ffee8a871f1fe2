/*
 * Runs level selection. Each level or endless handler, when unlocked, saves curvelevel and wujin,
 * opens enterObj, disables dragging, shows that entry's explanation and sets cutLock. back clears
 * the lock. playgame works only while locked: it writes the stats of both gun slots, then loads
 * scene1. Start applies the sound setting, shows the equipped guns and shows the level markers.
 */
using UnityEngine;

public class xuanzelevel : MonoBehaviour {
	public bool cutLock;
	public GameObject enterObj;
	public UISprite[] uis_gun=new UISprite[8];
	public UILabel[] ui_explain=new UILabel[8];
	public UIDragObject ui_dragobj;
	public GameObject zhuGun;
	public GameObject ciGun;
	public GameObject[] ui_CurveLevel=new GameObject[8];
	public GameObject[] ui_EndlessLevel=new GameObject[3];
	public AudioSource[] shengyinObj;
	public UIPlaySound[] ui_playSound;

	private void Start(){
		kaiguan();
		showzhuci();
		showlevel();
		showendlesslevel();
	}
	
	private void Update(){

	}

	/// <summary>
	/// Stores curvelevel 0 with wujin 0; level1–level7 repeat this with their own number. The lock
	/// stops a second choice until back runs.
	/// </summary>
	public void level0(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",0);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(0);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",0);
		}
	}

	public void level1(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",1);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(1);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",0);
		}
	}

	public void level2(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",2);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(2);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",0);
		}
	}

	public void level3(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",3);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(3);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",0);
		}
	}

	public void level4(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",4);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(4);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",0);
		}
	}

	public void level5(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",5);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(5);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",0);
		}
	}
	public void level6(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",6);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(6);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",0);
		}
	}
	public void level7(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",7);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(7);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",0);
		}
	}

	/// <summary>
	/// Values 0–10 go on unchanged to coypexplain, and any other value is ignored.
	/// </summary>
	public void explain(int i){
		if(i==0){
			coypexplain(i);
		}else if(i==1){
			coypexplain(i);
		}else if(i==2){
			coypexplain(i);
		}else if(i==3){
			coypexplain(i);
		}else if(i==4){
			coypexplain(i);
		}else if(i==5){
			coypexplain(i);
		}else if(i==6){
			coypexplain(i);
		}else if(i==7){
			coypexplain(i);
		}else if(i==8){
			coypexplain(i);
		}else if(i==9){
			coypexplain(i);
		}else if(i==10){
			coypexplain(i);
		}
	}

	/// <summary>
	/// Shows only index h in both arrays. With the declared 8-entry arrays, h from 8 to 10 hides
	/// every entry.
	/// </summary>
	public void coypexplain(int h){
		for(int i=0;i<uis_gun.Length;i++){
			if(i==h){
				ui_explain[i].gameObject.SetActive(true);
				uis_gun[i].gameObject.SetActive(true);
			}else{
				ui_explain[i].gameObject.SetActive(false);
				uis_gun[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Both slots are written before the scene loads, so the new scene can read gunDamage, gunRatio
	/// and gunClips for ids 0 and 1.
	/// </summary>
	public void playgame(){
		if(cutLock){
			loadGun(0);
			loadGun(1);
			Application.LoadLevel("scene1");
		}
	}

	public void shoping(){
		if(!cutLock){
			Application.LoadLevel("qiangscene");
		}
	}
	
	public void back(){
		cutLock=false;
		ui_dragobj.enabled=true;
		enterObj.SetActive(false);
	}
	
	public void fanhui(){
		Application.LoadLevel("kaishi");
	}

	public void showzhuci(){
		// The child name is "gun" followed by the type and the id; for example, TypeGun0 1 and
		// IdGun0 2 give "gun12". A missing child makes .gameObject throw.
		zhuGun.transform.FindChild("gun"+PlayerPrefs.GetInt("TypeGun0")+PlayerPrefs.GetInt("IdGun0")).gameObject.SetActive(true);
		ciGun.transform.FindChild("gun"+PlayerPrefs.GetInt("TypeGun1")+PlayerPrefs.GetInt("IdGun1")).gameObject.SetActive(true);
	}

	/// <summary>
	/// Looks up stats by type and id. For example, TypeGun1 2 with IdGun1 1 stores damage 480,
	/// ratio 0.9 and 8 clips under id 1. An unlisted pair leaves the earlier saved values in place.
	/// </summary>
	public void loadGun(int id){
		if(PlayerPrefs.GetInt("TypeGun"+id)==0){
			if(PlayerPrefs.GetInt("IdGun"+id)==0){
				fuzhiloadGun(id,100,0.6f,6);
			}else if(PlayerPrefs.GetInt("IdGun"+id)==1){
				fuzhiloadGun(id,120,0.4f,12);
			}
		}else if(PlayerPrefs.GetInt("TypeGun"+id)==1){
			if(PlayerPrefs.GetInt("IdGun"+id)==0){
				fuzhiloadGun(id,200,1.2f,8);
			}else if(PlayerPrefs.GetInt("IdGun"+id)==1){
				fuzhiloadGun(id,500,1f,8);
			}else if(PlayerPrefs.GetInt("IdGun"+id)==2){
				fuzhiloadGun(id,1000,1f,8);
			}
		}else if(PlayerPrefs.GetInt("TypeGun"+id)==2){
			if(PlayerPrefs.GetInt("IdGun"+id)==0){
				fuzhiloadGun(id,320,1.2f,8);
			}else if(PlayerPrefs.GetInt("IdGun"+id)==1){
				fuzhiloadGun(id,480,0.9f,8);
			}
		}else if(PlayerPrefs.GetInt("TypeGun"+id)==3){
			if(PlayerPrefs.GetInt("IdGun"+id)==0){
				fuzhiloadGun(id,150,0,35);
			}else if(PlayerPrefs.GetInt("IdGun"+id)==1){
				fuzhiloadGun(id,250,0,50);
			}else if(PlayerPrefs.GetInt("IdGun"+id)==2){
				fuzhiloadGun(id,500,0,80);
			}
		}
	}

	public void fuzhiloadGun(int id,int d,float r,int c){
		PlayerPrefs.SetInt("gunDamage"+id,d);
		PlayerPrefs.SetFloat("gunRatio"+id,r);
		PlayerPrefs.SetInt("gunClips"+id,c);
	}

	/// <summary>
	/// Sound 0 sets the UI sounds to 0.7 and every AudioSource to 1, and sound 1 mutes them all;
	/// any other value changes nothing.
	/// </summary>
	public void kaiguan(){
		if(PlayerPrefs.GetInt("sound")==0){
			for(int i = 0;i<ui_playSound.Length;i++){
				ui_playSound[i].volume=0.7f;
			}
			for(int i = 0;i<shengyinObj.Length;i++){
				shengyinObj[i].volume=1;
			}
		}else if(PlayerPrefs.GetInt("sound")==1){
			for(int i = 0;i<ui_playSound.Length;i++){
				ui_playSound[i].volume=0;
			}
			for(int i = 0;i<shengyinObj.Length;i++){
				shengyinObj[i].volume=0;
			}
		}
	}

	/// <summary>
	/// Endless modes use curvelevel 8–10 with wujin 1.
	/// </summary>
	public void endlessBoss(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",8);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(8);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",1);
		}
	}
	public void endlessRescue(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",9);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(9);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",1);
		}
	}
	public void endlessSurvival(){
		if(!cutLock){
			PlayerPrefs.SetInt("curvelevel",10);
			enterObj.SetActive(true);
			ui_dragobj.enabled=false;
			explain(10);
			cutLock=true;
			PlayerPrefs.SetInt("wujin",1);
		}
	}
	
	/// <summary>
	/// Activates only the marker whose index equals the saved showlevel; for example, showlevel 3
	/// leaves ui_CurveLevel[3] alone on.
	/// </summary>
	public void showlevel(){
		for(int i=0;i<ui_CurveLevel.Length;i++){
			if(PlayerPrefs.GetInt("showlevel")==i){
				ui_CurveLevel[i].SetActive(true);
			}else{
				ui_CurveLevel[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Values 1 to 3 turn on that many markers, cumulatively, but do not hide the rest. Any other
	/// value hides all three.
	/// </summary>
	public void showendlesslevel(){
		if(PlayerPrefs.GetInt("endlesslevel")==1){
			ui_EndlessLevel[0].SetActive(true);
		}else if(PlayerPrefs.GetInt("endlesslevel")==2){
			ui_EndlessLevel[0].SetActive(true);
			ui_EndlessLevel[1].SetActive(true);
		}else if(PlayerPrefs.GetInt("endlesslevel")==3){
			ui_EndlessLevel[0].SetActive(true);
			ui_EndlessLevel[1].SetActive(true);
			ui_EndlessLevel[2].SetActive(true);
		}else{
			ui_EndlessLevel[0].SetActive(false);
			ui_EndlessLevel[1].SetActive(false);
			ui_EndlessLevel[2].SetActive(false);
		}
	}
}
