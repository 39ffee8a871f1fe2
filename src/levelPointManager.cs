/*
 * Looks up level node objects by numbered name, then the numbered children of the node for the
 * saved curvelevel. The static field holds the instance set in Start.
 */
using UnityEngine;

public class levelPointManager : MonoBehaviour
{
    public static levelPointManager levelpointManager;
    public string levelname = "level";
    public string clevlename = "lp";
    public GameObject[] LevelPoint;
    public GameObject[] clevelPoint;
    public int cLevel;								//当前关卡数
    void Start()
    {
        levelpointManager = this;
    }

    void Update()
    {
    }

    public void initialLevelPointManager()
    {
        cLevel = PlayerPrefs.GetInt("curvelevel");
        recordLevelPoint();
        recordCurveLevelPoint();
    }

    //记录关卡节点
    public void recordLevelPoint()
    {
        // Sized by this transform's child count, yet GameObject.Find searches the whole scene:
        // three children mean lookups of level0 to level2, with null for a missing name.
        LevelPoint = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            LevelPoint[i] = GameObject.Find(levelname + i);
        }
    }

    //记录每个关卡的节点
    public void recordCurveLevelPoint()
    {
        // cLevel must index a found node whose children are named lp0 upward, or this throws.
        clevelPoint = new GameObject[LevelPoint[cLevel].transform.childCount];
        for (int i = 0; i < LevelPoint[cLevel].transform.childCount; i++)
        {
            clevelPoint[i] = LevelPoint[cLevel].transform.FindChild
                (clevlename + i).gameObject;
        }
    }
}
