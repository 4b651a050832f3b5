/*
 * Main menu: on start it writes first-run PlayerPrefs defaults and either sets up the ad units or
 * shows an interstitial. It then draws the background with play, ad and quit buttons scaled to the
 * screen. Escape plays a click and shows the exit interstitial.
 */
using UnityEngine;

public class mainMenu : MonoBehaviour {
	public static int guiDep = 1;
	public bool buttonView;
	public Texture background;
	public Texture info;
	public GUIStyle pleaseWait;
	private bool loadingB=false;
	public GUISkin skin;

	private AudioPlayer audioPlayer;
	private GameObject bg;
	private bool exitAd;
	public static bool adsStarted;
	Rect bgRect = new Rect(-Screen.width/2,-Screen.height/2, Screen.width,Screen.height);
	void Start () {
		if (audioPlayer == null)
				audioPlayer = GameObject.Find ("AudioPlayer").GetComponent<AudioPlayer>();
					
		Time.timeScale = 1;
		// Only GM writes gems, so this block repeats on each menu load until a run has ended.
		if (PlayerPrefs.HasKey ("gems") == false) {
			PlayerPrefs.SetInt("playerNum", 1);
			PlayerPrefs.SetInt ("coins", 0);
			PlayerPrefs.SetInt ("score", 0);	
			PlayerPrefs.SetInt ("hScore", 0);

			PlayerPrefs.SetString("bike2", "lock");
			PlayerPrefs.SetString("bike3", "lock");
		}

		// The first menu visit of a run sets up the ad units once. Later visits show an interstitial
		// instead.
		if (!adsStarted)
		{	
		adsStarted = true;
		NewAdmob.Admob.BannerStart("YOUR_ADMOB_BANNER_UNIT_ID");
		NewAdmob.Admob.InterstitialStart("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		}
		else {
				  NewAdmob.Admob.ShowInterstitial();
		}
		
	}
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)){
			audioPlayer.playSound("button");
		NewAdmob.Admob.ShowExitInterstitial();
		}
		

	}
	void OnGUI () {
		GUI.depth = 0;

		float sh = Screen.height;
		float sw = Screen.width;

		GUI.DrawTexture(new Rect(0,0,sw, sh),background);

		// buttonView swaps the assigned skin for Unity's default one.
		if (buttonView) GUI.skin = null;
		else GUI.skin = skin;

		// Rects are screen fractions, so they scale with resolution. On a 1080-wide screen this
		// button starts at x 400 and is about 294 wide.
		if (GUI.Button (new Rect (sw/2.7f, sh/3.78f, sw/3.67f, sh/2.17f), string.Empty)) {
						Application.LoadLevel("playerSelect");
			audioPlayer.playSound("button");
			loadingB = true;
				}
		if (GUI.Button (new Rect (sw/2.21f, sh/1.3f, sw/8.56f, sh/6.16f), string.Empty)) {
			if (NewAdmob.Admob.Interstitial.IsLoaded()){
					NewAdmob.Admob.ShowInterstitial();
					audioPlayer.playSound("button");
			}
						audioPlayer.playSound("button");

				}
		if (GUI.Button (new Rect (sw/70.1f, sh/44.5f, sw/8.56f, sh/6.16f), string.Empty)) {
						Application.Quit();
						audioPlayer.playSound("button");
				}	
		// The wait box draws only during the frames before the loaded scene replaces this one.
		if (loadingB == true) GUI.Box(new Rect (sw/2-75,sh/2-75,150,150), string.Empty, pleaseWait);

	}
}
