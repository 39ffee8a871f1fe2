/*
 * Every frame, rotates this object by -zizhuansu about local y, then by -kaishizizhuansu about
 * local z, in degrees per frame.
 */
using UnityEngine;

public class zixuan : MonoBehaviour {
	public float zizhuansu;
	public float kaishizizhuansu;
	void Start () {
	
	}

	void Update () {
		zixuanzhuan();
		kaishizixuan();
	}

	public  void zixuanzhuan(){
		gameObject.transform.Rotate (0,-1*zizhuansu,0);
	}

	public  void kaishizixuan(){
		gameObject.transform.Rotate (0,0,-1*kaishizizhuansu);
	}
}
