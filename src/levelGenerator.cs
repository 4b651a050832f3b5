/*
 * Keeps the track going. When a trigger is hit it moves the next level segment ahead, and a later
 * trigger hides the one behind. Snow shows while segment 2 or 3 is active and rain while 4 or 5
 * is.
 */
using UnityEngine;

public class levelGenerator : MonoBehaviour {

	public GameObject snow;
	public GameObject rain;
	
	private bool isRain;
	public bool isSnow;
	public float snowDelay = 4;
	// минимальная дистанция чтобы неразвалился теалй
	public GameObject[] levels;
	public float distance;
	
	
	private float zPosition;
	private Vector3 nextPosition;
	private int currentLevel;
	private int nextLevel;
	private bool deActiveTr;

	// Use this for initialization
	void Start () {
		deActiveTr = false;
		currentLevel = 1;
		nextLevel=1;
		// Each new segment is placed this far beyond the previous one, replacing any Inspector
		// value.
		distance = 361.875f;
	
	}

	
	// Update is called once per frame
	void Update () {
		// если снежный уровень то виден снег.
		if (levels[2].activeSelf || levels[3].activeSelf) {
			if (isSnow == false) {
				isSnow = true;
				snow.SetActive(true);
			}
		}
		else {
			if (isSnow == true) {
				isSnow = false;
				snow.SetActive(false);
			}		
		}
		
		if (levels[4].activeSelf || levels[5].activeSelf) {
			if (isRain == false) {
				// Rain appears only after rain segments have been active for snowDelay seconds.
				// Leaving them resets the delay to 4.
				if (snowDelay > 0){
					snowDelay-=Time.deltaTime;
				}
				else {
					isRain = true;
					rain.SetActive(true);
				}
			}
		}
		else {
			if (isRain == true) {
				isRain = false;
				rain.SetActive(false);
				snowDelay = 4;
			}	
		}

	}
	void OnTriggerEnter(Collider obj){
		// активатор
		if (obj.gameObject.name == "activeTrigger") {
			// Cycles through 1 to Length-1 and skips 0 after the start. With six levels nextLevel
			// runs 2, 3, 4, 5, 1, 2, and currentLevel trails it, wrapping to 5.
			if (nextLevel < levels.Length - 1) {
				nextLevel+=1;
				currentLevel = nextLevel - 1;
				changeLevel(nextLevel);
			}
			else {
				nextLevel=1;
				currentLevel = levels.Length - 1;
				changeLevel(nextLevel);
			}
		}
		
		if (obj.gameObject.name == "deActiveTrigger") {
			// The first deActiveTrigger hit only sets the flag. Every later hit hides
			// currentLevel.
			if (deActiveTr == true) {
				deActive(currentLevel);
			}
			else deActiveTr = true;
		}

	}
	
	void changeLevel(int num){
		zPosition += distance;	
		nextPosition = new Vector3 (0, 0, zPosition);
		levels [num].transform.position = nextPosition;
		levels[num].SetActive(true);
	}
	void deActive(int num){
		levels[num].SetActive(false);
	}
}
