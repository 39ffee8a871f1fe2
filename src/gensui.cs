using UnityEngine;

public class gensui : MonoBehaviour
{
    public static gensui genSui;
    public GameObject cam;
    public int i_kaiguan;
	// Use this for initialization
	void Start ()
    {
        genSui = this;
	}
	
	// Update is called once per frame
	void Update ()
    {
        gensuiC();
	}
        public void gensuiC()
    {
            // Copies the camera's local position each frame only while i_kaiguan is 0; any other
            // value stops following.
            if (i_kaiguan == 0)
            {
                transform.localPosition = cam.transform.localPosition;
            }
        }
    }
