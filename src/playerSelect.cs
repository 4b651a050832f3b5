/*
 * Draws the vehicle selection menu with immediate-mode GUI. Optional previous and next buttons
 * slide the "Players" object between two x positions. The Race button saves the choice to
 * PlayerPrefs as playerNum and loads the gamePlay scene, and Escape loads scene 0.
 */
using UnityEngine;
public class playerSelect : MonoBehaviour
{
    public float x, y, w, h;
    public bool isButtons;
    public GUIStyle selectStyle, prevStyle, nextStyle;
    AudioPlayer sound;
    string heading = string.Empty;
    /// <summary>
    /// pos1 defaults to 0, so choice 1 sits at x 0 and choice 2 at x -13.
    /// </summary>
    float pos1, pos2 = -13, pos3 = -26;
    int current = 1;
    GameObject players;
    string player1;
    string player2;
    Vector3 playersPos;
    void Start()
    {
        current = 1;
        players = GameObject.Find("Players");
        // If no AudioPlayer exists, sound stays null and Race plays no click.
        if (GameObject.Find("AudioPlayer") != null)
        {
            sound = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
        }
    }
    void Update()
    {

    }
    void OnGUI()
    {
        float sw = Screen.width, sh = Screen.height;
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
        if (isButtons)
        {
            if (GUI.Button(new Rect(10,Screen.height/2-35,100,70),string.Empty,prevStyle))
            {
                // Both buttons toggle between the two choices, so previous and next act the same.
                movePlayer(current, true);
            }
            if (GUI.Button(new Rect(Screen.width-110, Screen.height / 2 - 35, 100, 70), string.Empty, nextStyle))
            {
                movePlayer(current, false);
            }

        }
        if (GUI.Button(new Rect(Screen.width / 2 - 100, (Screen.height) - 100, 200, 50), "Race", selectStyle))
        {
            if (current == 1)
            {
                // Only 1 or 2 is ever stored, which playerSwitcher later uses as an index into its
                // texture arrays.
                PlayerPrefs.SetInt("playerNum",1);
            }
            else if (current == 2)
            {
                PlayerPrefs.SetInt("playerNum",2);
            }
            Application.LoadLevel("gamePlay");
            // The click is played only when an AudioPlayer was found in Start.
            if (sound)
            {
                sound.playSound("button");
            }
        }
    }
    void movePlayer(int cr, bool pre)
    {
        if(cr ==1)
        {
            current = 2;
            playersPos = players.transform.position;
            playersPos.x = pos2;
            // iTween slides the row of players to the new x over one second.
            iTween.MoveTo(players, playersPos, 1f);
        }
        else if(cr ==2)
        {
            current = 1;
            playersPos = players.transform.position;
            playersPos.x = pos1;
            iTween.MoveTo(players, playersPos, 1f);
        }
    }
}
