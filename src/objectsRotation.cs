using UnityEngine;

public class objectsRotation : MonoBehaviour
{
	public float speed;
	
	// Update is called once per frame
	void Update () {
		transform.RotateAround (Vector3.up , speed * Time.deltaTime);
	}
}
