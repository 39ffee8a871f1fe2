/*
 * Runs the gun category menu. Each weapon button stores a category number in "SelectGunType" and
 * loads the scene where qiang1 lists the guns of that category. Start applies the sound setting
 * and shows the saved gold once. chongzhi sets "back" to 0, so the purchase screen returns here.
 */
using UnityEngine;

public class qiang0 : MonoBehaviour {
    public UILabel ui_goid;
    public AudioSource[] shengyinObj;
    public UIPlaySound[] ui_playSound;

	void Start () {
        kaiguan();
        showgoid();
	}
	
	// Update is called once per frame
	void Update () {
	   
	}

    public void shouqiang()
    {
        // The numbers do not follow button order: shouqiang is 0, juji 1, sandan 2 and chongfeng
        // 3. qiang1 uses these same numbers to pick its gun group, names and price slots.
        PlayerPrefs.SetInt("SelectGunType", 0);
        Application.LoadLevel("qiangscene1");
    }
    public void chongfeng()
    {
        PlayerPrefs.SetInt("SelectGunType", 3);
        Application.LoadLevel("qiangscene1");
    }
    public void sandan()
    {
        PlayerPrefs.SetInt("SelectGunType", 2);
        Application.LoadLevel("qiangscene1");
    }
    public void juji()
    {
        PlayerPrefs.SetInt("SelectGunType", 1);
        Application.LoadLevel("qiangscene1");
    }
    public void showgoid()
    {
        ui_goid.text = "" + PlayerPrefs.GetInt("gold");
    }
    public void back()
    {
        Application.LoadLevel("scene");
    }
    
    public void chongzhi()
    {
        PlayerPrefs.SetInt("back", 0);
        Application.LoadLevel("chongscene");
    }
    public void kaiguan()
    {
        // 0 turns sound on, with UI clicks at 0.7 and every AudioSource at full volume. 1 mutes
        // all of them, and any other value changes nothing.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            for (int i = 0; i < ui_playSound.Length; i++)
            {
                ui_playSound[i].volume = 0.7f;
            }
            for (int i = 0; i < shengyinObj.Length; i++)
            {
                shengyinObj[i].volume = 1f;
            }
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            for (int i = 0; i < ui_playSound.Length; i++)
            {
                ui_playSound[i].volume = 0f;
            }
            for (int i = 0; i < shengyinObj.Length; i++)
            {
                shengyinObj[i].volume = 0f;
            }
        }
    }
}
