/*
 * Moves an object through six horizontal positions and then loads the "scene" level. Start applies
 * the sound setting and starts a coroutine that tweens the object 800 units further left every
 * three seconds. Meanwhile Update lets a tap on Android, or a left click in the Windows editor,
 * load that level at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class uidonghua : MonoBehaviour {
    public GameObject obj;
    private Vector3 propVector;
    public AudioSource[] shengyinObj;
	// Use this for initialization
	void Start () {
        kaiguan();
        StartCoroutine("donghua");
	}
	
	// Update is called once per frame
	void Update () {
        pass0();
	}
    public IEnumerator  donghua()
    {
        propVector = new Vector3(0, 0, 0);
        TweenPosition.Begin(obj, 0.5f, propVector);
        // Each wait is counted from the start of its tween, so every position holds about 2.5
        // seconds after its 0.5-second slide. The six waits make the sequence last 18 seconds
        // before pass runs.
        yield return new WaitForSeconds(3);
        propVector = new Vector3(-800,0,0);
        TweenPosition.Begin(obj, 0.5f, propVector);
        yield return new WaitForSeconds(3);
        propVector = new Vector3(-1600, 0, 0);
        TweenPosition.Begin(obj, 0.5f, propVector);
        yield return new WaitForSeconds(3);
        propVector = new Vector3(-2400, 0, 0);
        TweenPosition.Begin(obj, 0.5f, propVector);
        yield return new WaitForSeconds(3);
        propVector = new Vector3(-3200, 0, 0);
        TweenPosition.Begin(obj, 0.5f, propVector);
        yield return new WaitForSeconds(3);
        propVector = new Vector3(-4000, 0, 0);
        TweenPosition.Begin(obj, 0.5f, propVector);
        yield return new WaitForSeconds(3);
        pass();
    }
    public void pass()
    {
        Application.LoadLevel("scene");
    }
    public void pass0()
    {
        // Only a touch in its Began phase counts, so holding a finger down does not trigger again.
        // Other platforms have no skip input.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    pass();
                }
            }
        }
        else if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                pass();
            }
        }
    }
    public void kaiguan()
    {
        // Only the first AudioSource is set: 0 gives it full volume, 1 mutes it, and other values
        // change nothing.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            shengyinObj[0].volume = 1f;
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            shengyinObj[0].volume = 0f;
        }
    }
}
