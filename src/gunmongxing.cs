using UnityEngine;

public class gunmongxing : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector; nothing here reads it.
    /// </summary>
    public GameObject[] gun;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
