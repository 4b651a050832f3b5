/*
 * Runs a play session. Score comes from the player's forward position and gems from coin pickups,
 * and both are mirrored into two CountingGUI displays. It also drives pause and the pause menu,
 * and the screen fade. The static flags pause, dead and mute are shared with other scripts.
 * Accident saves progress, then loads gameOver after two seconds.
 */
using UnityEngine;
using System.Collections;

public class GM : MonoBehaviour
{
	public static bool pause = false;
	public static bool dead;
	public static bool mute;
	public static bool window;
	public GUIStyle resume ;
	public GUIStyle restart;
	public GUIStyle mainMenu;
	public GameObject fader;
	public AudioClip gemsSound;
	public GameObject player;
	public GameObject fireworks;
	[HideInInspector]
	public int score;
	[HideInInspector]
	public int gems;
	
	private float fadeColorA = 1f;
	private Color faderColor = Color.black;
	private Rect faderScreen = new Rect (0, 0, Screen.width + 5, Screen.height);
	private int pichDelay;
	public CountingGUI gemsGUI;
	public CountingGUI scoreGUI;
	float sw = Screen.width;
	float sh = Screen.height;
	private float pich =1;
	void Start ()
	{
		// audioLis set to 1 means sound on. A stored Audio string overrides that choice and must
		// parse as a bool.
		if (PlayerPrefs.GetInt("audioLis") == 1)
				mute = false;
		else
				mute = true;
					

		
		// Statics outlive scene loads, so they must be cleared here or a restarted run would begin
		// paused or dead.
		pause = false;
		dead = false;
		if (PlayerPrefs.HasKey("Audio"))
		mute = bool.Parse (PlayerPrefs.GetString("Audio"));

		gems = PlayerPrefs.GetInt("gems");
		gemsGUI.currentValue = gems.ToString();
		scoreGUI.currentValue = score.ToString();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		player = GameObject.FindGameObjectWithTag("Player");
		
		faderScreen.x = -Screen.width/1.995f;
		faderScreen.y = -Screen.height/2;
		fader.GetComponent<GUITexture>().pixelInset = faderScreen;
	}
	void Update(){
		if (pause)
			player.GetComponent<AudioSource>().mute = true;
		else
			player.GetComponent<AudioSource>().mute = false;
		
		if (Input.GetKeyUp(KeyCode.Escape))
			pause = !pause;
	}	
	public void Accident () {
		dead = true;
		PlayerPrefs.SetInt("gems", gems);
		PlayerPrefs.SetInt("score", score);
		if (score > PlayerPrefs.GetInt("hScore"))
			PlayerPrefs.SetInt("hScore", score);
		StartCoroutine(gameOv());
	}
	IEnumerator gameOv(){
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel("gameOver");
	}
	public void sendGem (Vector3 pos) {
		gems += 1;
		// Each pickup gets its own AudioSource, destroyed a second later, so rapid pickups overlap
		// instead of cutting each other off.
		GameObject goA = new GameObject("GS" + pichDelay.ToString());
				goA.AddComponent<AudioSource>();
		goA.GetComponent<AudioSource>().clip = gemsSound;
		goA.GetComponent<AudioSource>().loop = false;
		
		GameObject goP = Instantiate (fireworks, pos, Quaternion.identity) as GameObject;
		
		Destroy (goP, 1);
		
		GameObject.Find("ProgressBar").GetComponent<ProgressBarCoins>().SendCall();
		
		// Pitch climbs per pickup: the first five play at 1.1 to 1.5. The sixth resets both
		// counters and plays at default pitch, and the seventh starts again at 1.1.
		pich+= 0.1f;		
		if (pichDelay >= 5) {
			pich = 1;
			pichDelay = 0;
		}
		else {
			goA.GetComponent<AudioSource>().pitch = pich;
			pichDelay += 1;
		}
		if (mute == false)
			goA.GetComponent<AudioSource>().Play();


		
		Destroy (goA, 1);
	}
	
	void LateUpdate()
	{
		if (!pause && !dead) {
			// Score is the forward distance: z at 101.29 gives 100. It freezes while paused or
			// dead, so the saved score matches the last one shown.
			score = Mathf.RoundToInt(player.transform.position.z - 1.29f);
			gemsGUI.currentValue = gems.ToString();
			scoreGUI.currentValue = score.ToString();
		}
	}
	
	void OnGUI ()
	{
		if (dead) {
			// Aiming past 1 lets the alpha actually reach full black. The fader starts at alpha 1,
			// so every scene opens by fading in.
			fadeColorA = Mathf.Lerp(faderColor.a, 1.1f, 0.8f * Time.deltaTime);
			faderColor.a = fadeColorA;
			fader.GetComponent<GUITexture>().color = faderColor;
		} else {
			fadeColorA = Mathf.Lerp(faderColor.a, 0f, 0.5f * Time.deltaTime);
			faderColor.a = fadeColorA;
			fader.GetComponent<GUITexture>().color = faderColor;
		}
		if (pause && window == false) {
			if (GUI.Button(new Rect(sw/2-125, sh/2-50, 250, 50), "Resume", resume)) {
				pause = false;
			}
			if (GUI.Button(new Rect(sw/2-125, sh/2+5, 250, 50), "Restart", restart)){
				// Restart and Main Menu save exactly as Accident does, so leaving through the
				// pause menu still counts toward the best score.
				PlayerPrefs.SetInt("gems", gems);
				PlayerPrefs.SetInt("score", score);
				if (score > PlayerPrefs.GetInt("hScore"))
					PlayerPrefs.SetInt("hScore", score);
				Application.LoadLevel(Application.loadedLevel);
			}
			if (GUI.Button(new Rect(sw/2-125, sh/2+60, 250, 50), "Main Menu", mainMenu)) {
				PlayerPrefs.SetInt("gems", gems);
				PlayerPrefs.SetInt("score", score);
				if (score > PlayerPrefs.GetInt("hScore"))
					PlayerPrefs.SetInt("hScore", score);
				Application.LoadLevel(0);
			}
		}
	}
}
