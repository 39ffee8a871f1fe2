using UnityEngine;

public class hostageManager : MonoBehaviour
{
	public static hostageManager hostagemanager;
	/// <summary>
	/// The chostage level.当前人质关卡
	/// </summary>
	public int chostageLevel;
	/// <summary>
	/// The current hostagelevel point.当前人质关卡中所有人质坐标点。
	/// </summary>
	public GameObject[] cHostagelevelPoint;
	/// <summary>
	/// The hostage level point.所有人质关卡坐标点。
	/// </summary>
	public GameObject[] hostageLevelPoint;
	public string hostagelevelname = "hostageLevelPoint";
	public string chostagelevelname = "lp";
	// Use this for initialization
	void Start ()
	{
		hostagemanager = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void initialHostageLevelPointManager()
	{
		chostageLevel = PlayerPrefs.GetInt("curvelevel");
		recordHostageLevelPoint ();
		recordCurveHostageLevelPoint ();

	}
	/// <summary>
	/// Records the hostage level point.记录所有人质关卡
	/// </summary>
	public void recordHostageLevelPoint()
	{
		hostageLevelPoint = new GameObject[transform.childCount];
		for (int i = 0; i < transform.childCount; i ++) {
			// Expects children named "hostageLevelPoint0".."hostageLevelPointN-1"; GameObject.Find
			// gives null for a missing name.
			hostageLevelPoint[i] = GameObject.Find(hostagelevelname+i);
		}
	}
	/// <summary>
	/// Records the curve hostage level point.记录当前人质关卡
	/// </summary>
	public void recordCurveHostageLevelPoint()
	{
		// The level number indexes hostageLevelPoint directly, so there must be a point group for
		// every level, with children named "lp0", "lp1", and so on.
		cHostagelevelPoint = new GameObject[hostageLevelPoint[chostageLevel].transform.childCount];
		for (int i = 0; i < hostageLevelPoint[chostageLevel].transform.childCount; i ++) {
			cHostagelevelPoint[i] = hostageLevelPoint[chostageLevel].transform.FindChild(chostagelevelname+i).gameObject;
		}
	}
}
