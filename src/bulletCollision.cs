/*
 * Handles a bullet's trigger hit by the collider's name: shen, tou or weakness2; any other name is
 * ignored. Each case spawns the showblood effect at the collider, plays sounds, destroys the
 * bullet's parent and plays a death animation on the owning character. It also switches off that
 * character's collision objects through aiquxiaopengzhuang and sets the win flag. The tou and
 * weakness2 cases also add one to baotoushu.
 */
using UnityEngine;

public class bulletCollision : MonoBehaviour {
	void  Start (){
	
	}
	void  Update (){
	
	}
	void  OnTriggerEnter ( Collider oher  ){
		if(oher.name=="shen"){
			GameObject shoujiShente=(GameObject)Instantiate(effectsManager.effectsmanager.showblood,oher.transform.position,Quaternion.identity);
			musicManager.musicmanager.jiangshisi();
			musicManager.musicmanager.weibaotou();
			Destroy(gameObject.transform.parent.gameObject);
			// The character root is assumed to be five parents above a shen collider and eight
			// above a tou collider, so the model hierarchy must keep those depths.
			GameObject shenteDie=oher.transform.parent.parent.parent.parent.parent.gameObject;
			movementManager.movementmanager.movementEnemyPlay(shenteDie,"qiandaosiwang");
			shenteDie.GetComponent<AIproperty>().aiquxiaopengzhuang();
			gameManager.gamemanager.b_win=true;
		}else if(oher.name=="tou"){
			GameObject shoujiTou=(GameObject)Instantiate(effectsManager.effectsmanager.showblood,oher.transform.position,Quaternion.identity);
			playerManager.playermanager.baotoushu++;
			musicManager.musicmanager.jiangshisi();
			musicManager.musicmanager.baotou();
			Destroy(gameObject.transform.parent.gameObject);
			GameObject touDie=oher.transform.parent.parent.parent.parent.parent.parent.parent.parent.gameObject;
			movementManager.movementmanager.movementEnemyPlay(touDie,"houdaosiwang");
			touDie.GetComponent<AIproperty>().aiquxiaopengzhuang();
			gameManager.gamemanager.b_win=true;
		}
		else
		if(oher.name=="weakness2"){
		GameObject shoujiBaobao=(GameObject)Instantiate(effectsManager.effectsmanager.showblood,oher.transform.position,Quaternion.identity);
		musicManager.musicmanager.jiangshisi();
		musicManager.musicmanager.baotou();
		playerManager.playermanager.baotoushu++;
		Destroy(gameObject.transform.parent.gameObject);
		// The boss is found by scene name under bossParent rather than from the collider that was
		// hit.
		GameObject bossweak=	GameObject.Find("bossParent").transform.FindChild("boss").gameObject;	
		movementManager.movementmanager.movementBossPlay(bossweak,"bosssiwang");
		bossweak.GetComponent<AIproperty>().aiquxiaopengzhuang();
		gameManager.gamemanager.b_win=true;
		}
	}
}
