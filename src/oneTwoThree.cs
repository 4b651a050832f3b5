/*
 * Counts 1, 2, 3 from a clock that starts at 1, then shows GO!, sets the static isGo that lets
 * Player move, and clears the text half a second later.
 */
using UnityEngine;
using System.Collections;

public class oneTwoThree : MonoBehaviour
{

    public GUIText guiT;
    public int time;
    public static bool isGo = false;
    float clock = 1;
    // Use this for initialization
    void Start()
    {
        isGo = false;
        guiT.text = "1";
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGo)
        {
            clock += Time.deltaTime;
            time = Mathf.RoundToInt(clock); // 1,2,3

            guiT.text = time.ToString();
            // The rounded value exceeds 3 once clock reaches 3.5, about 2.5 seconds after Start.
            if (time > 3)
            {
                guiT.text = "GO!";
                StartCoroutine("dis");
                isGo = true;
            }
        }
    }
    IEnumerator dis()
    {
        yield return new WaitForSeconds(0.5f);
        guiT.text = string.Empty;
    }
}
