/*
 * Game-over screen that reads the last run's coins, score and high score from PlayerPrefs once in
 * Start, then draws them with buttons to play again or return to scene 0.
 */
using UnityEngine;

public class gameOver : MonoBehaviour {


	
	public GUIStyle buttonStyle;
	public Rect buttonrect;

	public GUIStyle coinsScore;
	public Rect coinsScorerect;
	
	public GUIStyle xpStyle;
	public Rect Xprect;

	public GUIStyle levelStyle;
	public Rect levelRect;

	public GUIStyle playagn;
	
	public Rect playAgnRext;

	private int gems;
	private int score;
	private int hScore;
	private float xp;
	private int level;
	private int currentLevel;

	private float gotXP;
	/// <summary>
	/// Being static, the count persists across scene loads and restarts from 0 only with the app.
	/// </summary>
	public static int adsFrequency=0;

	float sw;
	float sh;
	void Start () {
		score = PlayerPrefs.GetInt("score");
		hScore = PlayerPrefs.GetInt("hScore");
		gems = PlayerPrefs.GetInt("gems");
		xp = PlayerPrefs.GetFloat("xp");


		sw = Screen.width;
		sh = Screen.height;
		
		adsFrequency++;

		// The first visit makes the count 1 and shows no ad, the second makes it 2 and shows an
		// interstitial, and so on for every second visit.
		if (adsFrequency %2 == 0){
			NewAdmob.Admob.ShowInterstitial();
		}

	}
	
	void OnGUI(){

		Time.timeScale = 1;

		
		GUI.Box (new Rect (Screen.width/2-100,90,200,500), " Coins : " + gems.ToString(), coinsScore);

		GUI.Box (new Rect (Screen.width/2-100,130,200,500), " Score : " + score.ToString(), coinsScore);

		GUI.Box (new Rect (Screen.width/2-100,170,200,500), " High Score : "+ hScore.ToString(), coinsScore);
			
		if (GUI.Button (new Rect (sw/1.61f, sh/1.42f, sw/3.5f, sh/6), string.Empty, playagn)) {
			Application.LoadLevel("gamePlay");
			if (xp >= 100) {
				PlayerPrefs.SetFloat("xp", 0f);
			}

		}
		if (GUI.Button (new Rect (sw/8.93f, sh/1.45f, sw/3.5f, sh/6), string.Empty, buttonStyle)) {
			Application.LoadLevel(0);
		
		}
		

	}
}
