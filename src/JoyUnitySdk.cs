/*
 * Connects game actions to the PaymentSDK singleton and turns its comma-separated results into
 * saved gold. Awake keeps this object across scene loads, initialises PaymentSDK, passes it this
 * object's name and requests an interstitial ad; the PaymentSDK calls in the other methods rely on
 * that initialisation. callbilling0 to callbilling3 request charge indices 1 to 4, and
 * handleResult maps an index in its second field to a gold amount.
 */
using UnityEngine;

public class JoyUnitySdk : MonoBehaviour {
    public GameObject showgoldObj;
    int i_gold;

    // Use this for initialization
    void Awake(){
	    DontDestroyOnLoad (gameObject);
	    // Must come before setHandleName, which calls into the Java class that initPaymentSDK
	    // creates.
	    PaymentSDK.getInstance.initPaymentSDK();
	    PaymentSDK.getInstance.setHandleName(gameObject.name);
        //插卡下的代码用于对接插屏广告：
        //广告类型：插屏广告「传值：gamestart」
        Adunion4Unity.Instance.showInterstitialAd("gamestart");
    }
	
    void Start () {
    }
    
    void Update () {
    }

    public void Pause() {
        PaymentSDK.getInstance.pause();
    }

    public void callbilling0(){
        PaymentSDK.getInstance.doCharge(1);
    }
    
    public void callbilling1() {
        PaymentSDK.getInstance.doCharge(2);
    }
    
    public void callbilling2() {
        PaymentSDK.getInstance.doCharge(3);
    }

    public void callbilling3()
    {
        PaymentSDK.getInstance.doCharge(4);
	}

    /// <summary>
    /// Both gift methods use index 5, which handleResult rewards with the gunLock11 flag plus 2000
    /// gold.
    /// </summary>
    public void exchangekey(){
        if (PaymentSDK.getInstance.haveGift())
        {
            PaymentSDK.getInstance.startGetFreeKey(5);
	    }
    }
    
    public void inputkey()
    {
        if(PaymentSDK.getInstance.haveGift())
        {
            PaymentSDK.getInstance.startExchangeGift(5);
        }
    }

    /// <summary>
    /// Expects "status,index", and only status "1" changes anything. Example: "1,3" with 500 stored
    /// gold saves 11500. Unmatched indices are ignored, and PlayerPrefs.GetInt returns 0 when
    /// "gold" has never been set.
    /// </summary>
    public void handleResult(string result)
    {
        Debug.Log(result);
        string[] res=result.Split(',');
        if(res[0]=="1")
        {
            if(res[1]=="1")
            {
                
                i_gold = PlayerPrefs.GetInt("gold");
                i_gold += 2000;
                PlayerPrefs.SetInt("gold", i_gold);
            }
            else if(res[1]=="2")
            {
                i_gold = PlayerPrefs.GetInt("gold");
                i_gold += 5000;
                PlayerPrefs.SetInt("gold", i_gold);
            }
            else if(res[1]=="3")
            {
                i_gold = PlayerPrefs.GetInt("gold");
                i_gold += 11000;
                PlayerPrefs.SetInt("gold", i_gold);
            }
            else if(res[1]=="4")
            {
                i_gold = PlayerPrefs.GetInt("gold");
                i_gold += 28000;
                PlayerPrefs.SetInt("gold", i_gold);
            }

            else if (res[1] == "5")
            {
                PlayerPrefs.SetInt("gunLock11", 1);
                i_gold = PlayerPrefs.GetInt("gold");
                i_gold += 2000;
                PlayerPrefs.SetInt("gold", i_gold);
            }
        }
		
    }

    public void quitgame()
    {
        PaymentSDK.getInstance.exitGame();
		
    }
    
    public void shares()
    {
		PaymentSDK.getInstance.startShare("this your title", "this is your content", string.Empty);
    }

    public void more()
    {
        if (PaymentSDK.getInstance.haveMoreGame())
        {
            PaymentSDK.getInstance.startMoreGame();
		}		
    }
}
