/*
 * Makes a coin a one-time pickup. Each frame it checks the distance to the player. On first
 * contact it reports the coin's position to GM.sendGem, then drifts up and away until it is
 * destroyed three seconds later.
 */
using UnityEngine;

public class collectCoin : MonoBehaviour {

	private GameObject player;
	private GameObject gm;
	private float distance;
	private bool collected = false;
	private Vector3 destroyPosition;
	private bool destroy = false;
	
	void Awake () {
		player = GameObject.Find("player");
		gm = GameObject.Find("A_Manager");
	
	}
	
	
	void Update () {
		if (destroy) {
			destroyPosition.y = Mathf.LerpAngle(destroyPosition.y, destroyPosition.y + 5, Time.deltaTime * 3);		
		transform.position = destroyPosition;
		}
		distance = Vector3.Distance(player.transform.position, transform.position);
		// The collected flag makes the pickup fire only once, because the coin stays in range for
		// several frames after contact.
		if (distance < 0.3f && collected == false) {
			collected = true;
			//подпрыгивает
			gm.GetComponent<GM>().sendGem(transform.position);
			destroyPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z+3);
			destroy=true;
			Destroy(gameObject, 3);
		}

	}
}
