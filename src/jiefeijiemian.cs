/*
 * Runs a purchase screen. Start looks up a scene object by name, applies the saved sound setting
 * and shows the "gold" preference. Update then rewrites the label every frame, so any change to
 * "gold" appears at once. Each buy method forwards to one of four billing calls on a component of
 * that object.
 */
using UnityEngine;

public class jiefeijiemian : MonoBehaviour {
    public AudioSource[] shengyinObj;
    public UIPlaySound[] shengyinObj1;
    GameObject joyunitysdkObj;
    public UILabel ui_gold;

	void Start () {
        joyunitysdkObj = GameObject.Find("jifei(Clone)");
        Debug.Log(joyunitysdkObj);
        kaiguan();
        showGold();
	}
	
	// Update is called once per frame
	void Update () {
        showGold();
	}
    public void kaiguan()
    {
        // A "sound" value of 0 sets UI clicks to 0.7 and the first AudioSource to full volume, and
        // 1 mutes them. Any other value leaves the volumes as the scene set them.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            for (int i = 0; i < shengyinObj1.Length; i++)
            {
                shengyinObj1[i].volume = 0.7f;
            }
            shengyinObj[0].volume = 1f;
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            for (int i = 0; i < shengyinObj1.Length; i++)
            {
                shengyinObj1[i].volume = 0f;
            }
            shengyinObj[0].volume = 0f;
        }
    }
    public void buy0()
    {
        joyunitysdkObj.GetComponent<JoyUnitySdk>().callbilling0();
    }
    public void buy1()
    {
        joyunitysdkObj.GetComponent<JoyUnitySdk>().callbilling1();
    }
    public void buy2()
    {
        joyunitysdkObj.GetComponent<JoyUnitySdk>().callbilling2();
    }
    public void buy3()
    {
        joyunitysdkObj.GetComponent<JoyUnitySdk>().callbilling3();
    }
    public void back()
    {
        // qiang0.chongzhi stores 0 and qiang1.chongzhi stores 1 before opening this screen, so
        // back returns to whichever screen opened it.
        if (PlayerPrefs.GetInt("back") == 0)
        {
            Application.LoadLevel("qiangscene");
        }
        else
        {
            Application.LoadLevel("qiangscene1");
        }
    }
    public void showGold()
    {
        ui_gold.text = "" + PlayerPrefs.GetInt("gold");
    }
}
