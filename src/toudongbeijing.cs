/*
 * Places a background object at one of eight preset points chosen by the "showlevel" preference.
 * Every frame it then clamps the object's local position to x from -360 to 360 and y from -210 to
 * 210. The clamp runs only in the Windows editor and on Android, so on any other platform the
 * position is never limited.
 */
using UnityEngine;

public class toudongbeijing : MonoBehaviour {
    public GameObject beijingtu;

	void Start () {
        chushi();
	}
	
	// Update is called once per frame
	void Update () {
        toudongkongzhi();
	}

    /// <summary>
    /// Each axis is clamped on its own. A position of (400, -250) is pulled back to (360, -210)
    /// within the same frame, while z is kept as it is. Both platform branches hold the same
    /// limits, so a change to the range must be made in both.
    /// </summary>
    public void toudongkongzhi()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (beijingtu.transform.localPosition.x <= -360)
            {
                beijingtu.transform.localPosition = new Vector3(-360, beijingtu.transform.localPosition.y, beijingtu.transform.localPosition.z);
            }
            else if (beijingtu.transform.localPosition.x >= 360)
            {
                beijingtu.transform.localPosition = new Vector3(360, beijingtu.transform.localPosition.y, beijingtu.transform.localPosition.z);
            }
            if (beijingtu.transform.localPosition.y <= -210)
            {
                beijingtu.transform.localPosition = new Vector3(beijingtu.transform.localPosition.x, -210, beijingtu.transform.localPosition.z);
            }
            else if (beijingtu.transform.localPosition.y >= 210)
            {
                beijingtu.transform.localPosition = new Vector3(beijingtu.transform.localPosition.x, 210, beijingtu.transform.localPosition.z);
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (beijingtu.transform.localPosition.x <= -360)
            {
                beijingtu.transform.localPosition = new Vector3(-360, beijingtu.transform.localPosition.y, beijingtu.transform.localPosition.z);
            }
            else if (beijingtu.transform.localPosition.x >= 360)
            {
                beijingtu.transform.localPosition = new Vector3(360, beijingtu.transform.localPosition.y, beijingtu.transform.localPosition.z);
            }
            if (beijingtu.transform.localPosition.y <= -210)
            {
                beijingtu.transform.localPosition = new Vector3(beijingtu.transform.localPosition.x, -210, beijingtu.transform.localPosition.z);
            }
            else if (beijingtu.transform.localPosition.y >= 210)
            {
                beijingtu.transform.localPosition = new Vector3(beijingtu.transform.localPosition.x, 210, beijingtu.transform.localPosition.z);
            }
        }
        
    }

    public void chushi()
    {
        // Each stored value from 0 to 7 maps to a fixed point; 3, for example, puts the object at
        // (200, 85). Values outside that range leave the position set in the scene. Every preset
        // lies inside the clamp range, so the first Update does not move it; value 0 sits exactly
        // on the corner (360, -210).
        if (PlayerPrefs.GetInt("showlevel") == 0)
        {
            beijingtu.transform.localPosition = new Vector3(360, -210, 0);
        }
        else if (PlayerPrefs.GetInt("showlevel") == 1)
        {
            beijingtu.transform.localPosition = new Vector3(230, -210, 0);
        }
        else if (PlayerPrefs.GetInt("showlevel") == 2)
        {
            beijingtu.transform.localPosition = new Vector3(95, -210, 0);
        }
        else if (PlayerPrefs.GetInt("showlevel") == 3)
        {
            beijingtu.transform.localPosition = new Vector3(200, 85, 0);
        }
        else if (PlayerPrefs.GetInt("showlevel") == 4)
        {
            beijingtu.transform.localPosition = new Vector3(-100, -150, 0);
        }
        else if (PlayerPrefs.GetInt("showlevel") == 5)
        {
            beijingtu.transform.localPosition = new Vector3(-135, -145, 0);
        }
        else if (PlayerPrefs.GetInt("showlevel") == 6)
        {
            beijingtu.transform.localPosition = new Vector3(-260, 170, 0);
        }
        else if (PlayerPrefs.GetInt("showlevel") == 7)
        {
            beijingtu.transform.localPosition = new Vector3(88, 135, 0);
        }
    }
}
