/*
 * Turns off this Rigidbody's gravity after it collides with an object named road.
 */
using UnityEngine;

public class body : MonoBehaviour {

	void OnCollisionEnter (Collision obj) {
		
	
			if (obj.gameObject.name == "road") {
		
				this.GetComponent<Rigidbody>().useGravity = false;		
		
			}
		
	
		
	}
}
