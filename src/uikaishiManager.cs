/*
 * Runs the start menu. Awake creates the charging prefab when no object named "jifei(Clone)"
 * exists, then keeps that object so the JoyUnitySdk calls can use it. Handlers swap zhuciObj
 * panels 0, 1 and 2, load scenes, and call the ad and payment SDKs. The sound setting is stored in
 * PlayerPrefs, where 0 means on and 1 means off.
 */
using UnityEngine;

public class uikaishiManager : MonoBehaviour {

	public GameObject giftTR;
	public GameObject charging;
	public GameObject[] zhuciObj; 
	private GameObject joyunitysdkObj;
	public GameObject[] shengyin;
	public AudioSource[] shengyinObj;
	public UIPlaySound[] shengyinObj1;

	private void Awake(){
		// Instantiate appends "(Clone)" to the prefab name, so both this check and the lookup
		// below match only if the charging prefab is named jifei.
		if(GameObject.Find("jifei(Clone)")==null){
			Instantiate(charging);
		}
		if(PaymentSDK.getInstance.haveGift()){
			giftTR.SetActive(true);
		}else{
			giftTR.SetActive(false);
		}
		joyunitysdkObj=GameObject .Find("jifei(Clone)");
		Adunion4Unity.Instance.showBannerAd(Adunion4Unity.Banner.bottom);
	}
	
	private void Start(){
		kaiguan();

	}
	
	private void Update(){

	}

	public void playgame(){
		Application.LoadLevel("donghuascene");
	}
	
	public void fanhui(){
		zhuciObj[0].SetActive(true);
		zhuciObj[1].SetActive(false);
	}
	
	public void tuichu(){
		zhuciObj[1].SetActive(true);
		zhuciObj[0].SetActive(false);
		Adunion4Unity.Instance.showInterstitialAd("gameexit");
	}

	/// <summary>
	/// Destroys the ad instance before asking JoyUnitySdk to quit.
	/// </summary>
	public void quit(){
		Adunion4Unity.Instance.destroy();
		joyunitysdkObj.GetComponent<JoyUnitySdk>().quitgame();
	}

	public void gift(){
		zhuciObj[0].SetActive(false);
		zhuciObj[2].SetActive(true);
	}

	public void cancelgift(){
		zhuciObj[2].SetActive(false);
		zhuciObj[0].SetActive(true);
	}

	public void duihuan(){
		joyunitysdkObj.GetComponent<JoyUnitySdk>().inputkey();
	}

	public void huode(){
		joyunitysdkObj.GetComponent<JoyUnitySdk>().exchangekey();
	}

	public void shares(){
		PaymentSDK.getInstance.startShare("this your title","this is your content",string.Empty);
	}

	public void gengduo(){
		joyunitysdkObj.GetComponent<JoyUnitySdk>().more();
	}
	
	public void pinjia(){
		Adunion4Unity.Instance.linkTo("gamescore");
	}

	/// <summary>
	/// Sound 0 sets the UI clicks to 0.7 and the music to 1, and sound 1 mutes both; each also
	/// swaps the shengyin icons. Any other stored value changes nothing.
	/// </summary>
	public void kaiguan(){
		if(PlayerPrefs.GetInt("sound")==0){
			for(int i = 0;i<shengyinObj1.Length;i++){
				shengyinObj1[i].volume=0.7f;
			}
			shengyinObj[0].volume=1;
			shengyin[0].SetActive(false);
			shengyin[1].SetActive(true);
		}else if(PlayerPrefs.GetInt("sound")==1){
			for(int i = 0;i<shengyinObj1.Length;i++){
				shengyinObj1[i].volume=0;
			}
			shengyinObj[0].volume=0;
			shengyin[0].SetActive(true);
			shengyin[1].SetActive(false);
		}
	}

	/// <summary>
	/// Writes the setting first so kaiguan reads the new value.
	/// </summary>
	public void kaiyin(){
		PlayerPrefs.SetInt("sound",0);
		kaiguan();
	}

	public void guanyin(){
		PlayerPrefs.SetInt("sound",1);
		kaiguan();
	}
}
