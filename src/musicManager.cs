/*
 * Plays game sound effects through a fixed set of AudioSource objects indexed by slot, often
 * swapping in a random clip from a per-event array before playing. Start stores the static
 * instance and applies the saved sound setting once. Several events share one source: slot 7
 * serves hits and misses, and slot 8 serves enemy hurt and death. A later effect therefore
 * replaces an earlier one on the same slot, except weidazhong, which is skipped while slot 7 is
 * still playing.
 */
using UnityEngine;

public class musicManager : MonoBehaviour
{
    public static musicManager musicmanager;
    //0--qiangsheng
    //1--backMusic
    //2--开镜音效
    //3--胜利音效
    //4--失败音效
    //5--通关音效
    //6--换枪换子弹音效
    //7--主角音效
    //8--敌人音效
    //9--连击音效
    public GameObject[] shengyin;
    public UIPlaySound[] ui_playSound;
    //0--如果无上述文件就修改声音文件夹
    public AudioClip[] AudioClip_gun;
    //0--如果无上述文件就修改声音文件夹
    public AudioClip[] AudioClip_playerbaotou;
    //0--如果无上述文件就修改声音文件夹
    public AudioClip[] AudioClip_playerweibaotou;
    //0--如果无上述文件就修改声音文件夹
    public AudioClip[] AudioClip_playerdazhong;
    //0--如果无上述文件就修改声音文件夹
    public AudioClip[] AudioClip_playerweidazhong;
    //0--如果无上述文件就修改声音文件夹
    public AudioClip[] AudioClip_jiangshihou;
    //0--如果无上述文件就修改声音文件夹
    public AudioClip[] AudioClip_jiangshitong;
    //0--如果无上述文件就修改声音文件夹
    public AudioClip[] AudioClip_lianji;
    void Start()
    {
        musicmanager = this;
        shengyinkaiguan();
    }

    void Update()
    {
    }

    //枪声
    public void qiangsheng(int gunid)
    {
        // Only selects the clip for slot 0, and kaiqiang then plays it.
        shengyin[0].GetComponent<AudioSource>().audio.clip=AudioClip_gun[gunid];
    }

    //控制声音开关（固定)
    public void shengyinkaiguan()
    {
        // A sound value of 0 sets every UIPlaySound volume to 0.7, while 1 mutes both the UI
        // sounds and every slot source. Any other value leaves volumes as they are. This is called
        // in Start, so a later change to the "sound" key takes effect only when this is called
        // again.
        if(PlayerPrefs.GetInt("sound")==0)
        {
            for (int i = 0; i < ui_playSound.Length; i++)
            {
                ui_playSound[i].volume = 0.7f;
            }
            for (int i = 0; i < shengyin.Length; i++)
            {
            }
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            for (int i = 0; i < ui_playSound.Length; i++)
            {
                ui_playSound[i].volume = 0f;
            }
            for (int i = 0; i < shengyin.Length; i++)
            {
                shengyin[i].GetComponent<AudioSource>().volume = 0f;
            }
        }
    }

    //音效连击 
    public void lianji()
    {
        // Random.Range with int arguments excludes the upper bound, so this picks indices 0 to
        // Length-1. Each clip array therefore needs at least one clip for its method to work.
        shengyin[9].GetComponent<AudioSource>().audio.clip = AudioClip_lianji[Random.Range(0, AudioClip_lianji.Length)];
        shengyin[9].GetComponent<AudioSource>().audio.Play();
    }

    //音效开镜
    public void kaijing()
    {
        shengyin[2].GetComponent<AudioSource>().audio.Play();
    }

    //音效通关
    public void tongguan()
    {
        shengyin[5].GetComponent<AudioSource>().audio.Play();
    }

    //换枪换子弹
    public void huanqiangAndhuanzidan()
    {
        shengyin[6].GetComponent<AudioSource>().audio.Play();
    }

    //音效开枪
    public void kaiqiang()
    {
        shengyin[0].GetComponent<AudioSource>().audio.Play();
        // Gun mode 3 loops the shot sound, so it keeps playing until guanqiang stops it. Other
        // modes play it once.
        if (playerManager.playermanager.gunmode == 3)
        {
            shengyin[0].GetComponent<AudioSource>().loop = true;
        }
        else
        {
            shengyin[0].GetComponent<AudioSource>().loop = false;
        }
    }

    //音效关枪
    public void guanqiang()
    {
        shengyin[0].GetComponent<AudioSource>().audio.Stop();
    }

    //音效僵尸受击
    public void jiangshishouji()
    {
        shengyin[8].GetComponent<AudioSource>().audio.clip = AudioClip_jiangshihou[Random.Range(0, AudioClip_jiangshihou.Length)];
        shengyin[8].GetComponent<AudioSource>().audio.Play();
    }

    //音效僵尸死
    public void jiangshisi()
    {
        shengyin[8].GetComponent<AudioSource>().audio.clip = AudioClip_jiangshitong[Random.Range(0, AudioClip_jiangshitong.Length)];
        shengyin[8].GetComponent<AudioSource>().audio.Play();
    }

    //音效爆头
    public void baotou()
    {
        shengyin[7].GetComponent<AudioSource>().audio.clip = AudioClip_playerbaotou[Random.Range(0, AudioClip_playerbaotou.Length)];
        shengyin[7].GetComponent<AudioSource>().audio.Play();
    }

    //音效未爆头
    public void weibaotou()
    {
        shengyin[7].GetComponent<AudioSource>().audio.clip = AudioClip_playerweibaotou[Random.Range(0, AudioClip_playerweibaotou.Length)];
        shengyin[7].GetComponent<AudioSource>().audio.Play();
    }

    //音效打中
    public void dazhong()
    {
        shengyin[7].GetComponent<AudioSource>().audio.clip = AudioClip_playerdazhong[Random.Range(0, AudioClip_playerdazhong.Length)];
        shengyin[7].GetComponent<AudioSource>().audio.Play();
    }

    //音效未打中
    public void weidazhong()
    {
        // Skipped while slot 7 is already playing, so a miss never cuts off a hit or headshot
        // sound on the same source.
        if (shengyin[7].GetComponent<AudioSource>().audio.isPlaying == false)
        {
            shengyin[7].GetComponent<AudioSource>().audio.clip = AudioClip_playerweidazhong[Random.Range(0, AudioClip_playerweidazhong.Length)];
            shengyin[7].GetComponent<AudioSource>().audio.Play();
        }
    }

    //音效胜利
    public void win()
    {
        // Stops slot 1 before the result sound so the two don't overlap, and lose does the same.
        shengyin[1].GetComponent<AudioSource>().audio.Stop();
        shengyin[3].GetComponent<AudioSource>().audio.Play();
    }

    //音效失败
    public void lose()
    {
        shengyin[1].GetComponent<AudioSource>().audio.Stop();
        shengyin[4].GetComponent<AudioSource>().audio.Play();
    }
}
