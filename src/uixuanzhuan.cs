/*
 * Spins this object one degree about local z every frame.
 */
using UnityEngine;

public class uixuanzhuan : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		uizixuanzhuan();
	}

	public  void uizixuanzhuan(){
		gameObject.transform.Rotate (0,0,1);
	}
}
