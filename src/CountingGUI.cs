/*
 * Draws an icon box with a text box under it in a chosen screen area, using IMGUI. Other scripts
 * write currentValue. Update picks the icon texture, cycling through the array over time if
 * animation is on, and OnGUI draws both boxes on every GUI pass.
 */
using UnityEngine;

public class CountingGUI : MonoBehaviour {

	public enum positions{Left_100, Right_100, TopRight, TopLeft, BottomRight, BottomLeft};
	public bool showLogo = true;
	
	public Texture[] textures;

	
	public GUIStyle emptyStyle;
	public GUIStyle UiBox;
	public GUIStyle IntBox;


	private Texture currentTexture;
	public positions Positions = positions.Right_100;

	public Vector2 size = new Vector2(60,60);
	public Vector2 offset = new Vector2(0,0);
	public bool isAinmate = true;
	public float framesPerSecond = 5.0f;
	public string currentValue="0";

	void Start () {
	}
	
	void Update () {


	// Example: with framesPerSecond 5 at Time.time 2.3, index is 11.5. With four textures the
	// remainder is 3.5, which is floored to frame 3.
	if (isAinmate){
	            // calculate which one should currently be showing
            float index = Time.time * framesPerSecond;
            // cut of the integer part of the index value
            index = index % textures.Length;
            // chose the corresponding graphic from the textures array as current image
            currentTexture = textures[Mathf.FloorToInt(index)];
        }
        else {
             // Non-animated mode always shows the second texture, so the array needs at least two
             // entries.
             currentTexture = textures[1];
        }
	}

	void OnGUI(){
		if (showLogo){
			if (Positions == positions.Right_100){
				// The right edge leaves a 10 pixel margin: a 60-wide box on an 800-pixel screen
				// starts at x 730. The value box sits directly under the icon at half its height.
				GUI.Box (new Rect (Screen.width-size.x + offset.x - 10,80+offset.y,size.x,size.y), currentTexture, UiBox);
				GUI.Box (new Rect (Screen.width-size.x + offset.x - 10,size.y + 80+offset.y,size.x,size.y/2), currentValue.ToString(), IntBox);
			}
			else if (Positions == positions.TopRight){
				GUI.Box (new Rect (Screen.width-size.x + offset.x - 10,10+offset.y,size.x,size.y),  currentTexture, UiBox);
				GUI.Box (new Rect (Screen.width-size.x + offset.x - 10,size.y + offset.y +10,size.x,size.y/2), currentValue.ToString(), IntBox);
			}
			else if (Positions == positions.TopLeft){
				GUI.Box (new Rect (10+offset.x,10+offset.y,size.x,size.y),  currentTexture, UiBox);
				GUI.Box (new Rect (10 + offset.x,size.y + offset.y + 10,size.x,size.y/2), currentValue.ToString(), IntBox);
			}
			else{
				// Left_100, BottomRight and BottomLeft all fall through to here, drawing on the
				// left 80 pixels down.
				GUI.Box (new Rect (10 + offset.x,80+offset.y,size.x,size.y),  currentTexture, UiBox);
				GUI.Box (new Rect (10 + offset.x,size.y + 80+offset.y ,size.x,size.y/2), currentValue.ToString(), IntBox);
			}
		}

	}

}
