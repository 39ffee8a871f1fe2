/*
 * Wraps static calls on one Android Java payment class behind a lazily created singleton.
 * initPaymentSDK loads the class and calls its onCreate with the current Unity activity. Every
 * other method calls through mJavaClass, so each one fails with a null reference until
 * initPaymentSDK has run. Methods that need an Android Context fetch the current activity on each
 * call and dispose both JNI wrappers when done.
 */
using UnityEngine;

public class PaymentSDK{
    private AndroidJavaClass mJavaClass;
    /// <summary>
    /// Set before the Java class is created, so a second initPaymentSDK call only logs and keeps
    /// the existing mJavaClass.
    /// </summary>
    private bool isCreated;
    /// <summary>
    /// Created on the first access of getInstance and shared by every caller after that.
    /// </summary>
    static PaymentSDK mInstance = null;

    private PaymentSDK()
    {
    }
    
    public static PaymentSDK getInstance{
        get { 
            if(mInstance==null)
            {
                mInstance = new PaymentSDK();
            }
            return mInstance;
        }
    }
    
    public void initPaymentSDK()
    {
        if (isCreated)
        {
            Debug.Log("already created");
        }
        else
        {
            isCreated = true;
            mJavaClass = new AndroidJavaClass("com.joymeng.PaymentSdkV2.PaymentJoy");
            // The using blocks release the JNI references to UnityPlayer and the activity once
            // onCreate returns. The same pattern repeats in each method below that passes the
            // activity.
            using(AndroidJavaClass jcUnityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using(AndroidJavaObject joContext=jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("onCreate", joContext);
            }
        }
    }

    public void doCharge(int chargeIndex)
    {	
	    // chargeIndex is passed through unchanged, and JoyUnitySdk uses 1 to 4 here for purchases.
	    mJavaClass.CallStatic("doCharge",chargeIndex);
	}
    
    public int getResult(int chargeIndex)
    {
        return mJavaClass.CallStatic<int>("getResult",chargeIndex);
    }
    
    public void exitGame()
    {
        using(AndroidJavaClass jcUnityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject joContext=jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("exitGame", joContext);
        }
    }
    
    public bool haveMoreGame()
    {
        return mJavaClass.CallStatic<bool>("haveMoreGame");
    }
    
       
    public bool haveGift()
    {
        return mJavaClass.CallStatic<bool>("haveGift");
    }

    public void pause()
    {
        using (AndroidJavaClass jcUnityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject joContext=jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
		    mJavaClass.CallStatic("pause",joContext);
		}
    }

    public void startMoreGame()
    {
        using(AndroidJavaClass jcUnityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject joContext=jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("startMoreGame",joContext);
        }
    }
    
    public bool isMusic()
    {
        return mJavaClass.CallStatic<bool>("isMusicon");	
    }
    public void setHandleName(string name)
    {
        // Passes only a name string to the Java class. JoyUnitySdk sends its own GameObject name
        // here right after initialisation.
        mJavaClass.CallStatic("setHandleName",name);
    }
    
    public void startShare(string title,string content,string imgPath)
    {
        using(AndroidJavaClass jcUnityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject joContext=jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("startShare",joContext,title,content,imgPath,null);
        }
    }

    public void startExchangeGift(int chargeIndex)
    {
        using(AndroidJavaClass jcUnityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject joContext=jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // Both gift calls send the activity plus the index, and JoyUnitySdk uses 5.
            mJavaClass.CallStatic("startExchangeGift",joContext,chargeIndex);
        }
    }

    public void startGetFreeKey(int chargeIndex)
    {
        using(AndroidJavaClass jcUnityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject joContext=jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("startGetFreeKey",joContext,chargeIndex);
        }
    }
}
