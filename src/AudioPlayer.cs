/*
 * Restores the saved mute flag on Awake into the listener pause, this object's volume and the
 * button icon, then draws a title-screen button that flips and saves it. playSound checks the same
 * saved flag.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {
private Texture volTexture;
private bool isMute;
private int audioLis;
public GUISkin skin;
public static int guiDep = 0;
public Texture muteTexture;
public Texture unmuteTexture;
public GameObject playerO;
public AudioClip buttonSound;

void Awake () {
	
			guiDep = 0;
			mainMenu.guiDep = 1;
			

	
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Stored 1 means sound on, 0 muted; a first run saves 1.
		if(PlayerPrefs.HasKey("audioLis")){
		audioLis = PlayerPrefs.GetInt("audioLis");
		}
		else{
		PlayerPrefs.SetInt ("audioLis", 1);
		audioLis = PlayerPrefs.GetInt("audioLis");
			
			
		}
		if(audioLis == 1){
		volTexture = unmuteTexture;
		AudioListener.pause = false;
		isMute = false;
		GetComponent<AudioSource>().volume = 0.3f;}
		else{
			volTexture = muteTexture;
			AudioListener.pause = true;
			GetComponent<AudioSource>().volume = 0.0f;
			isMute = true;
			
		}
	}

void OnGUI () {
		float width = Screen.width;
		float height = Screen.height;
		GUI.skin = skin;
			// Lower GUI.depth draws on top, keeping this button above mainMenu's GUI.
			guiDep = 0;
			mainMenu.guiDep = 1;
		GUI.depth = guiDep;
		if (Application.loadedLevel == 0) {	

					// Scales with screen size: at 1150 by 1220 pixels the button sits at x 1000, y
					// 1000.
					if(GUI.Button(new Rect(width/1.15f,height/1.22f,width/8.56f,height/6.16f), volTexture)) {
						if (isMute) {
							isMute = false;
							volTexture = unmuteTexture;
							AudioListener.pause = false;
							PlayerPrefs.SetInt ("audioLis", 1);
							GetComponent<AudioSource>().volume = 0.3f;
						} else {
							isMute = true;
							volTexture = muteTexture;
							AudioListener.pause =true;
							PlayerPrefs.SetInt ("audioLis", 0);
						}
					}

					

		}
	}



public void playSound(string sound) {
		// Only a saved 1 plays anything; unrecognized sound names do nothing.
		if (PlayerPrefs.GetInt ("audioLis")== 1) {
			switch(sound) {
			case "button":
				playerO.GetComponent<AudioSource>().clip = buttonSound;
				playerO.GetComponent<AudioSource>().Play();
				break;
			}			
		}
	}

}
