/*
 * Shows one gun at a time from the category stored in "SelectGunType". Start activates that
 * category's group, restores the gun index from "SelectGunId" and refreshes every display. zuo and
 * you step the index and slide the gun strip. buyGun spends gold and sets a per-gun "gunLock"
 * flag, and zhuwuqi and ciwuqi try to place the shown gun in one of two slots. Ownership, gold and
 * slots all live in PlayerPrefs, so each show method rereads them instead of caching.
 */
using UnityEngine;

public class qiang1 : MonoBehaviour {
    /// <summary>
    /// The index of the shown gun inside its category, from 0 to GunTypeNumber-1. It is also the
    /// last character of the gunLock key and the id that equipping stores.
    /// </summary>
    public int i_SelectGunType;
    /// <summary>
    /// Set by loadGun from the active group's child count. It stays 0 when "SelectGunType" is
    /// outside 0 to 3, and then you clamps the index to -1.
    /// </summary>
    private int GunTypeNumber;
    public GameObject moveGun;
    /// <summary>
    /// Holds one group per category, indexed by the "SelectGunType" value. Only the matching group
    /// is activated.
    /// </summary>
    public GameObject[] i_GunTypeNumber = new GameObject[4];
    //枪价格
    // 0  1  2  3  4  5  6  7  8  9
    private float[] qiangjia = {0,8000,0,4000,15000,3000,10000,2000,3000,12000};

    /// <summary>
    /// [0] is hidden on the first gun and [1] on the last one, so they act as the step-left and
    /// step-right controls.
    /// </summary>
    public GameObject[] zuoyouObj;

    public UILabel ui_GunName;

    /// <summary>
    /// [0] shows while the gun is not owned and [1] once it is; Lock switches them so only one is
    /// active.
    /// </summary>
    public GameObject[] showBuyAndEquip = new GameObject[2];

    public UILabel ui_jinbi;
    public UILabel ui_Gold;

    public UISprite ui_damage;
    public UISprite ui_ratio;
    public UISprite ui_clips;
    /// <summary>
    /// Fill levels that fuzhiproperty picks by index 0 to 3, so each stat bar shows a quarter,
    /// half, three quarters or full.
    /// </summary>
    private float[] gunlevel = {0.25f,0.5f,0.75f,1f};

    public AudioSource[] shengyinObj;
    public UIPlaySound[] ui_playSound;

    /// <summary>
    /// [0] plays when a slot change is accepted and [1] when it is refused. kaiguan sets both
    /// volumes, so at least two entries are needed.
    /// </summary>
    public AudioSource[] losewin;

    public GameObject ui_Equipped;

	// Use this for initialization
	void Start () {
        kaiguan();
        // chongzhi saves the current index before opening the purchase screen, and back resets it
        // to 0. Coming back from the purchase screen therefore reopens the same gun.
        i_SelectGunType = PlayerPrefs.GetInt("SelectGunId");
        // loadGun has to run first because it sets GunTypeNumber, the upper bound used by you.
        loadGun();
        showGunName();
        showBuyEquip();
        showGunGold();
        showjinbi();
        showgunproperty();
        showzuoyoujian();
        showEquipped();
	}
	
	// Update is called once per frame
	void Update () {
        // Called every frame, so the strip is always tweened toward the current index, including
        // on the first frames, since Start never calls moveObj.
        moveObj();
	}

    /// <summary>
    /// 左边
    /// </summary>
    public void zuo()
    {
        // At index 0 the decrement is undone and only the equipped marker is refreshed, so names,
        // prices and arrows stay as they were.
        i_SelectGunType--;
        if (i_SelectGunType < 0)
        {
            i_SelectGunType = 0;
        }
        else
        {
            moveObj();
            showGunName();
            showBuyEquip();
            showGunGold();
            showgunproperty();
            showzuoyoujian();
        }
        // Runs whether or not the step was accepted.
        showEquipped();
    }

    public void you()
    {
        // Clamped to GunTypeNumber-1: with 3 children the index stops at 2, and a further press
        // changes only the equipped marker.
        i_SelectGunType++;
        if (i_SelectGunType > (GunTypeNumber-1))
        {
            i_SelectGunType = (GunTypeNumber - 1);
        }
        else
        {
            moveObj();
            showGunName();
            showBuyEquip();
            showGunGold();
            showgunproperty();
            showzuoyoujian();
        }
        showEquipped();
    }

    public void showzuoyoujian()
    {
        // The arrow rules assume two guns in categories 0 and 2 and three in categories 1 and 3,
        // matching showGunName. In a three-gun category, index 1 shows both arrows and index 2
        // only the left one. The clamp in you uses the child count instead, so the group sizes
        // must keep matching these rules.
        if (i_SelectGunType == 0)
        {
            zuoyouObj[0].SetActive(false);
            zuoyouObj[1].SetActive(true);
        }
        else
        {
            if (PlayerPrefs.GetInt("SelectGunType") == 0 || PlayerPrefs.GetInt("SelectGunType") == 2)
            {
                if (i_SelectGunType == 1)
                {
                    zuoyouObj[0].SetActive(true);
                    zuoyouObj[1].SetActive(false);
                }
            }
            else
            {
                if (i_SelectGunType == 2)
                {
                    zuoyouObj[0].SetActive(true);
                    zuoyouObj[1].SetActive(false);
                }
                if (i_SelectGunType == 1)
                {
                    zuoyouObj[0].SetActive(true);
                    zuoyouObj[1].SetActive(true);
                }
            }
        }
    }

    public void moveObj()
    {
        // Each step shifts the strip 100 units left, so index 2 targets x = -200, reached over 0.3
        // seconds.
        Vector3 propVector = new Vector3(0 - (100 * i_SelectGunType), 0, 0);
        TweenPosition.Begin(moveGun, 0.3f, propVector);
    }

    public void loadGun()
    {
        // A value outside 0 to 3 activates no group and leaves GunTypeNumber at 0.
        if (PlayerPrefs.GetInt("SelectGunType") == 0)
        {
            i_GunTypeNumber[0].gameObject.SetActive(true);
            GunTypeNumber = i_GunTypeNumber[0].transform.childCount;
        }
        else if(PlayerPrefs.GetInt("SelectGunType") == 1)
        {
            i_GunTypeNumber[1].gameObject.SetActive(true);
            GunTypeNumber = i_GunTypeNumber[1].transform.childCount;
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 2)
        {
            i_GunTypeNumber[2].gameObject.SetActive(true);
            GunTypeNumber = i_GunTypeNumber[2].transform.childCount;
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 3)
        {
            i_GunTypeNumber[3].gameObject.SetActive(true);
            GunTypeNumber = i_GunTypeNumber[3].transform.childCount;
        }
    }
    //显示抢的名字
    private void showGunName()
    {
        // Names follow the same category and index pairs as the price slots. An index that has no
        // name falls back to a fixed placeholder text.
        if (PlayerPrefs.GetInt("SelectGunType") == 0)
        {
            if (i_SelectGunType == 0)
            {
                ui_GunName.text = "hunter";
            }
            else if(i_SelectGunType == 1)
            {
                ui_GunName.text = "hunter-elite";
            }
            else
            {
                ui_GunName.text = "qiangName chucuole.";
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 1)
        {
            if (i_SelectGunType == 0)
            {
                ui_GunName.text = "silencer";
            }
            else if (i_SelectGunType == 1)
            {
                ui_GunName.text = "silencer-elite";
            }
            else if (i_SelectGunType == 2)
            {
                ui_GunName.text = "silencer-epic";
            }
            else
            {
                ui_GunName.text = "qiangName chucuole.";
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 2)
        {
            if (i_SelectGunType == 0)
            {
                ui_GunName.text = "beast";
            }
            else if (i_SelectGunType == 1)
            {
                ui_GunName.text = "beast-elite";
            }
            else
            {
                ui_GunName.text = "qiangName chucuole.";
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 3)
        {
            if (i_SelectGunType == 0)
            {
                ui_GunName.text = "monster";
            }
            else if (i_SelectGunType == 1)
            {
                ui_GunName.text = "monster-elite";
            }
            else if (i_SelectGunType == 2)
            {
                ui_GunName.text = "monster-epic";
            }
            else
            {
                ui_GunName.text = "qiangName chucuole.";
            }
        }
    }
    public void back()
    {
        // Resetting the saved id makes the next visit to this screen start at the first gun.
        PlayerPrefs.SetInt("SelectGunId", 0);
        Application.LoadLevel("qiangscene");
    }
    public void chongzhi()
    {
        // Storing 1 sends the purchase screen's back to this scene, and the saved index lets Start
        // restore the same gun.
        PlayerPrefs.SetInt("back", 1);
        PlayerPrefs.SetInt("SelectGunId",i_SelectGunType);
        Application.LoadLevel("chongscene");
    }


    /// <summary>
    /// The price slot is the category's offset plus the index, with offsets 0, 2, 5 and 7. For
    /// example, category 3 index 1 uses slot 8, which costs 3000. When gold is short, or the index
    /// has no slot, nothing changes and no sound or message follows.
    /// </summary>
    public void buyGun()
    {
        if (PlayerPrefs.GetInt("SelectGunType") == 0)
        {
            if (i_SelectGunType == 0)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[0])
                {
                    jianqian(0);
                    // Ownership is stored per gun as "gunLock" + category + index. Category 0
                    // index 1 gives "gunLock01", and showBuyEquip reads the same keys.
                    PlayerPrefs.SetInt("gunLock0" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
            else if (i_SelectGunType == 1)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[1])
                {
                    jianqian(1);
                    PlayerPrefs.SetInt("gunLock0" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 1)
        {
            if (i_SelectGunType == 0)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[2])
                {
                    jianqian(2);
                    PlayerPrefs.SetInt("gunLock1" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
            else if (i_SelectGunType == 1)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[3])
                {
                    jianqian(3);
                    PlayerPrefs.SetInt("gunLock1" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
            else if (i_SelectGunType == 2)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[4])
                {
                    jianqian(4);
                    PlayerPrefs.SetInt("gunLock1" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 2)
        {
            if (i_SelectGunType == 0)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[5])
                {
                    jianqian(5);
                    PlayerPrefs.SetInt("gunLock2" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
            else if (i_SelectGunType == 1)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[6])
                {
                    jianqian(6);
                    PlayerPrefs.SetInt("gunLock2" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 3)
        {
            if (i_SelectGunType == 0)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[7])
                {
                    jianqian(7);
                    PlayerPrefs.SetInt("gunLock3" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
            else if (i_SelectGunType == 1)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[8])
                {
                    jianqian(8);
                    PlayerPrefs.SetInt("gunLock3" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
            else if (i_SelectGunType == 2)
            {
                if (PlayerPrefs.GetInt("gold") >= qiangjia[9])
                {
                    jianqian(9);
                    PlayerPrefs.SetInt("gunLock3" + i_SelectGunType, 1);
                    showBuyEquip();
                    showjinbi();
                }
            }
        }
    }
    //购买枪支减钱
    public void jianqian(int i)
    {
        // The float price is floored before subtracting. buyGun checks the balance first, so a
        // purchase through it leaves gold at zero or above.
        int gjbicha = PlayerPrefs.GetInt("gold");
        gjbicha -= Mathf.FloorToInt(qiangjia[i]);
        PlayerPrefs.SetInt("gold", gjbicha);
    }

    public void showBuyEquip()
    {
        // A gun counts as owned only when its key holds 1. Unset keys read as 0, so every gun
        // starts unowned, including the ones priced 0, until it is bought.
        if (PlayerPrefs.GetInt("SelectGunType") == 0)
        {
            if (i_SelectGunType == 0)
            {
                if (PlayerPrefs.GetInt("gunLock0" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
            else if(i_SelectGunType == 1)
            {
                if (PlayerPrefs.GetInt("gunLock0" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 1)
        {
            if (i_SelectGunType == 0)
            {
                if (PlayerPrefs.GetInt("gunLock1" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
            else if (i_SelectGunType == 1)
            {
                if (PlayerPrefs.GetInt("gunLock1" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
            else if (i_SelectGunType == 2)
            {
                if (PlayerPrefs.GetInt("gunLock1" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 2)
        {
            if (i_SelectGunType == 0)
            {
                if (PlayerPrefs.GetInt("gunLock2" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
            else if (i_SelectGunType == 1)
            {
                if (PlayerPrefs.GetInt("gunLock2" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 3)
        {
            if (i_SelectGunType == 0)
            {
                if (PlayerPrefs.GetInt("gunLock3" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
            else if (i_SelectGunType == 1)
            {
                if (PlayerPrefs.GetInt("gunLock3" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
            else if (i_SelectGunType == 2)
            {
                if (PlayerPrefs.GetInt("gunLock3" + i_SelectGunType) == 1)
                {
                    Lock(false, true);
                }
                else
                {
                    Lock(true, false);
                }
            }
        }
    }
    public void Lock(bool a, bool b)
    {
        // a controls the not-owned display and b the owned display.
        showBuyAndEquip[0].gameObject.SetActive(a);
        showBuyAndEquip[1].gameObject.SetActive(b);
    }

    public void showjinbi()
    {
        ui_jinbi.text = "" + PlayerPrefs.GetInt("gold") + "";
    }
    public void showGunGold()
    {
        // Reads the same slot that buyGun charges. An index with no slot leaves the previous price
        // on the label.
        if (PlayerPrefs.GetInt("SelectGunType") == 0)
        {
            if (i_SelectGunType == 0)
            {
                ui_Gold.text = "" + qiangjia[0] + "";
            }
            else if (i_SelectGunType == 1)
            {
                ui_Gold.text = "" + qiangjia[1] + "";
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 1)
        {
            if (i_SelectGunType == 0)
            {
                ui_Gold.text = "" + qiangjia[2] + "";
            }
            else if (i_SelectGunType == 1)
            {
                ui_Gold.text = "" + qiangjia[3] + "";
            }
            else if (i_SelectGunType == 2)
            {
                ui_Gold.text = "" + qiangjia[4] + "";
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 2)
        {
            if (i_SelectGunType == 0)
            {
                ui_Gold.text = "" + qiangjia[5] + "";
            }
            else if (i_SelectGunType == 1)
            {
                ui_Gold.text = "" + qiangjia[6] + "";
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 3)
        {
            if (i_SelectGunType == 0)
            {
                ui_Gold.text = "" + qiangjia[7] + "";
            }
            else if (i_SelectGunType == 1)
            {
                ui_Gold.text = "" + qiangjia[8] + "";
            }
            else if (i_SelectGunType == 2)
            {
                ui_Gold.text = "" + qiangjia[9] + "";
            }
        }
    }

    //主武器
    public void zhuwuqi()
    {
        // The slot's old contents are kept so the check below can restore them if it refuses the
        // change.
        int a = PlayerPrefs.GetInt("TypeGun0");
        int b = PlayerPrefs.GetInt("IdGun0");
        PlayerPrefs.SetInt("TypeGun0", PlayerPrefs.GetInt("SelectGunType"));
        PlayerPrefs.SetInt("IdGun0", i_SelectGunType);
        // The two slots may not hold guns of the same category: if slot 1 holds category 2,
        // putting any category-2 gun in slot 0 is undone and the refusal sound plays. Unset keys
        // read 0, so before anything is saved, category 0 guns are refused for either slot.
        if (PlayerPrefs.GetInt("TypeGun0") == PlayerPrefs.GetInt("TypeGun1"))
        {
            PlayerPrefs.SetInt("TypeGun0", a);
            PlayerPrefs.SetInt("IdGun0", b);
            zhuangbeiLose();
        }
        else
        {
            zhuangbeiwin();
            // equipped0 and idequipped0 copy the slot for showEquipped, and only accepted changes
            // reach them.
            PlayerPrefs.SetInt("equipped0", PlayerPrefs.GetInt("TypeGun0"));
            PlayerPrefs.SetInt("idequipped0",PlayerPrefs.GetInt("IdGun0"));
            showEquipped();
        }
    }
    public void ciwuqi()
    {
        int a = PlayerPrefs.GetInt("TypeGun1");
        int b = PlayerPrefs.GetInt("IdGun1");
        PlayerPrefs.SetInt("TypeGun1", PlayerPrefs.GetInt("SelectGunType"));
        PlayerPrefs.SetInt("IdGun1", i_SelectGunType);
        // Same rule as zhuwuqi, applied to slot 1 and checked against slot 0.
        if (PlayerPrefs.GetInt("TypeGun0") == PlayerPrefs.GetInt("TypeGun1"))
        {
            PlayerPrefs.SetInt("TypeGun1", a);
            PlayerPrefs.SetInt("IdGun1", b);
            zhuangbeiLose();
        }
        else
        {
            zhuangbeiwin();
            PlayerPrefs.SetInt("equipped1", PlayerPrefs.GetInt("TypeGun1"));
            PlayerPrefs.SetInt("idequipped1", PlayerPrefs.GetInt("IdGun1"));
            showEquipped();
        }
    }

    /// <summary>
    /// 枪的一些数值
    /// </summary>
    public void showgunproperty()
    {
        // Each call passes the damage, ratio and clips levels as gunlevel indices. For example,
        // category 1 index 2 passes (3, 1, 1): a full damage bar and half bars for the other two.
        if (PlayerPrefs.GetInt("SelectGunType") == 0)
        {
            if (i_SelectGunType == 0)
            {
                fuzhiproperty(0, 2, 0);
            }
            else if (i_SelectGunType == 1)
            {
                fuzhiproperty(0, 3, 3);
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 1)
        {
            if (i_SelectGunType == 0)
            {
                fuzhiproperty(0, 0, 1);
            }
            else if (i_SelectGunType == 1)
            {
                fuzhiproperty(2, 1, 1);
            }
            else if (i_SelectGunType == 2)
            {
                fuzhiproperty(3, 1, 1);
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 2)
        {
            if (i_SelectGunType == 0)
            {
                fuzhiproperty(1, 0, 1);
            }
            else if (i_SelectGunType == 1)
            {
                fuzhiproperty(2, 2, 1);
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == 3)
        {
            if (i_SelectGunType == 0)
            {
                fuzhiproperty(0, 3, 0);
            }
            else if (i_SelectGunType == 1)
            {
                fuzhiproperty(0, 3, 1);
            }
            else if (i_SelectGunType == 2)
            {
                fuzhiproperty(1, 3, 3);
            }
        }
    }
    //具体旬枪的一些伤害
    public void fuzhiproperty(int d,int r,int c)
    {
        // Each index must be 0 to 3, and every call in showgunproperty stays inside that range.
        ui_damage.fillAmount = gunlevel[d];
        ui_ratio.fillAmount = gunlevel[r];
        ui_clips.fillAmount = gunlevel[c];
    }

    public void kaiguan()
    {
        // 0 sets UI clicks to 0.7 and all scene audio, the equip sounds included, to full volume;
        // 1 mutes them. Other values change nothing.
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
            losewin[0].volume = 1f;
            losewin[1].volume = 1f;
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
            losewin[0].volume = 0f;
            losewin[1].volume = 0f;
        }
    }

    //装备后的播报
    public void zhuangbeiLose()
    {
        // Plays through the AudioSource on the same object as losewin[1].
        losewin[1].audio.Play();
    }
    public void zhuangbeiwin()
    {
        losewin[0].audio.Play();
    }

    public void showEquipped()
    {
        // Slot 0 is checked first: when the category matches equipped0, slot 1 is never consulted.
        // Unset keys read 0, so gun 0 of category 0 shows as equipped before anything has been
        // saved.
        if (PlayerPrefs.GetInt("SelectGunType") == PlayerPrefs.GetInt("equipped0"))
        {
            if (PlayerPrefs.GetInt("idequipped0") == i_SelectGunType)
            {
                ui_Equipped.SetActive(true);
            }
            else
            {
                ui_Equipped.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("SelectGunType") == PlayerPrefs.GetInt("equipped1"))
        {
            if (PlayerPrefs.GetInt("idequipped1") == i_SelectGunType)
            {
                ui_Equipped.SetActive(true);
            }
            else
            {
                ui_Equipped.SetActive(false);
            }
        }
        else
        {
            ui_Equipped.SetActive(false);
        }
    }
}
