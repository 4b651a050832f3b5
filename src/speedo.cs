/*
 * Draws the speedometer: Player writes speed every frame, and OnGUI shows it, rounded to a whole
 * number, in a box at the bottom left of the screen.
 */
using UnityEngine;

public class speedo : MonoBehaviour {

	public float speed;

	void OnGUI(){
		GUI.Box (new Rect (10, Screen.height - 60, 100, 50), Mathf.RoundToInt(speed).ToString());
	}

}
