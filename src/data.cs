/*
 * Writes default save data to PlayerPrefs on first run. Start calls initialdata only while the kai
 * key reads as empty, and initialdata sets that key so later runs skip the reset. The defaults
 * cover level progress, gold, sound, the selected gun, per-gun lock flags, two equipment slots and
 * their gun stats.
 */
using UnityEngine;

public class data : MonoBehaviour {
	
	void  Start (){
	   if(PlayerPrefs.GetString("kai")==string.Empty){
	   initialdata();
	  }
	}
	
	void  Update (){
	
	}
	
	public void initialdata(){
	// Written first, so every later launch finds a value and keeps the saved progress.
	PlayerPrefs.SetString("kai","1");
	//解锁关卡
	PlayerPrefs.SetInt("curvelevel",0);
	//金币数
	PlayerPrefs.SetInt("gold",0);
	//声音
	PlayerPrefs.SetInt("sound",0);
	//当前装备枪械种类
	PlayerPrefs.SetInt("SelectGunType", 0);
	//当前装备枪械编号
	PlayerPrefs.SetInt("SelectGunId", 0); 
	
	//图鉴枪锁定状态  	
	//0
	PlayerPrefs.SetInt("gunLock00", 1);
	PlayerPrefs.SetInt("gunLock01", 0);
	//1
	PlayerPrefs.SetInt("gunLock10", 1);
	PlayerPrefs.SetInt("gunLock11", 0);
	PlayerPrefs.SetInt("gunLock12", 0);
	//2
	PlayerPrefs.SetInt("gunLock20", 0);
	PlayerPrefs.SetInt("gunLock21", 0);
	//3
	PlayerPrefs.SetInt("gunLock30", 0);
	PlayerPrefs.SetInt("gunLock31", 0);
	PlayerPrefs.SetInt("gunLock32", 0);
	
	//装备生效状态
	PlayerPrefs.SetInt("equipped0", 0);
	// Slot 1 starts at 1 and slot 0 at 0.
	PlayerPrefs.SetInt("equipped1", 1);
	PlayerPrefs.SetInt("idequipped0", 0);
	PlayerPrefs.SetInt("idequipped1", 0);
	
	//Gun_0数据
	PlayerPrefs.SetInt("TypeGun0", 0);
	PlayerPrefs.SetInt("IdGun0", 0);
	
    //SHU 0
	PlayerPrefs.SetInt("gunDamage0", 0);
	//EXP 0
	PlayerPrefs.SetFloat("gunRatio0", 0);
	//NUM 0
	PlayerPrefs.SetInt("gunClips0", 0);
	
	//Gun_1数据
	PlayerPrefs.SetInt("TypeGun1", 1);
	PlayerPrefs.SetInt("IdGun1", 0);
	
	//SHU 1
	PlayerPrefs.SetInt("gunDamage1", 0);
	//EXP 1
	PlayerPrefs.SetFloat("gunRatio1", 0);
	//NUM 1
	PlayerPrefs.SetInt("gunClips1", 0);
	
	//显示关卡最后关
	PlayerPrefs.SetInt("showlevel", 0);
	//无尽模式最后关
	PlayerPrefs.SetInt("endlesslevel", 0);
	//战役模式可返回状态
	PlayerPrefs.SetInt("back", 0);
	//无尽模式可返回状态
	PlayerPrefs.SetInt("wujin", 0);
	}
}
