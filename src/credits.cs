/*
 * Shows the credits screen: a full-screen background and one unlabelled button, sized as screen
 * fractions, that loads scene 0 and plays the button sound.
 */
using UnityEngine;

public class credits : MonoBehaviour {

	public float x;
	public float y;
	public float w;
	public float h;
	public GUIStyle backButton;
	public Texture background;
	// Use this for initialization
	void Start () {
	
	}
	

	void OnGUI () {
		float sh = Screen.height;
		float sw = Screen.width;
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),background);
		if (GUI.Button (new Rect (sw/4.29f, sh/1.17f, sw/1.84f, sh/10.83f), string.Empty, backButton)) {
			Application.LoadLevel(0);
			GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>().playSound("button");
		}

	}
}
