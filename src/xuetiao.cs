/*
 * Turns this object every frame so its forward axis points at the object named MainCamera.
 */
using UnityEngine;

public class xuetiao : MonoBehaviour {

	private GameObject lookTarget;

	private void Start(){
		lookTarget=GameObject.Find("MainCamera");
	}
	
	private void Update(){
		xuetiaolook();
	}

	public void xuetiaolook(){
		gameObject.transform.LookAt(lookTarget.transform.position);
	}

}
