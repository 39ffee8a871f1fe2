// Stand-in for the billing SDK's Java classes (not the SDK): it answers every charge unpaid and refuses
// every gift key, by the same message to the game that the SDK sends, and exitGame asks the host to end.
// Only a test's own call to answerPaid makes its charges answer paid.
using UnityEngine;

namespace com.joymeng.PaymentSdkV2
{
    public static class PaymentJoy
    {
        const string CHARGE_SUCCESS = "1", CHARGE_FAILED = "2";
        const int PAYMENT_SUCCESS = 1, PAYMENT_FAILED = 2;
        static string handleName;
        static bool paid;

        /// <summary>For tests only: charges answer paid from now on.</summary>
        public static void answerPaid(bool value) { paid = value; }

        public static void onCreate(AndroidJavaObject activity) { }
        public static void setHandleName(string name) { handleName = name; }
        public static void doCharge(int chargeIndex) { Answer((paid ? CHARGE_SUCCESS : CHARGE_FAILED) + "," + chargeIndex); }
        public static int getResult(int chargeIndex) { return paid ? PAYMENT_SUCCESS : PAYMENT_FAILED; }
        public static void startExchangeGift(AndroidJavaObject activity, int chargeIndex) { Answer(CHARGE_FAILED + "," + chargeIndex); }
        public static void startGetFreeKey(AndroidJavaObject activity, int chargeIndex) { Answer(CHARGE_FAILED + "," + chargeIndex); }
        public static bool haveGift() { return true; }
        public static bool haveMoreGame() { return false; }
        public static bool isMusicon() { return true; }
        public static void pause(AndroidJavaObject activity) { }
        public static void startMoreGame(AndroidJavaObject activity) { Debug.Log("[billing] more games"); }
        public static void startShare(AndroidJavaObject activity, string title, string content, string imgPath, object callback) { Debug.Log("[billing] share: " + title); }

        public static void exitGame(AndroidJavaObject activity)
        {
            Debug.Log("[billing] exit");
            Application.Quit();
        }

        static void Answer(string result)
        {
            Debug.Log("[billing] answers " + result);
            GameObject handler = GameObject.Find(handleName);
            if (handler != null) handler.SendMessage("handleResult", result);
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayer");
    }
}
