/*
 * Moves this object along its local z axis at 0.8 units per scaled second, and destroys it after 2
 * real seconds.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	private float startTime;

	private void Start () {
		
		startTime = Time.realtimeSinceStartup;
		
	}
	
	private void Update () {
		
		// The age check uses realtimeSinceStartup, so a bullet still dies after 2 real seconds at
		// timeScale 0.01.
		if (Time.realtimeSinceStartup - startTime < 2) {
			
			transform.Translate(new Vector3(0, 0, 1) * 0.8F  * Time.deltaTime);
		} else {
			Destroy(gameObject);
		}
	}
}
