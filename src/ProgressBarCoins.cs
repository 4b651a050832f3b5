/*
 * Draws a coin progress bar from two GUITextures and animates the fill toward a target each time
 * SendCall reports a coin. The full bar equals the empty bar's width split into 100 percent steps,
 * and coming within 10 pixels of it resets the bar and plays a short effect attached to the main
 * camera.
 */
using UnityEngine;
public class ProgressBarCoins : MonoBehaviour
{
    public GUITexture emptyProgress;
    public GUITexture fillProgress;

    public Rect FullProgressPosition;
    public Rect EmptyProgressPosition;
    public GameObject fullAnimation;
    public AudioClip fullSound;
    public float perCoinNumber;
    public int totalCoins;
    public float currentProgress;
    public float oldProgress;
    public float totalProgress;
    public float persentFactor;
    public bool isApply;
    float sw, sh;
    void Start()
    {
        sw = Screen.width;
        sh = Screen.height;

        // pixelInset is relative to the GUITexture's position, so an x of -width/2 centres each
        // bar on it.
        FullProgressPosition.x = -FullProgressPosition.width / 2;
         FullProgressPosition.y = (sh / 2)-FullProgressPosition.height;
        EmptyProgressPosition.x = -EmptyProgressPosition.width / 2;
        EmptyProgressPosition.y = sh/2 - EmptyProgressPosition.height;
        fillProgress.pixelInset = FullProgressPosition;
        emptyProgress.pixelInset = EmptyProgressPosition;
    }
    public void SendCall()
    {
        // Example: an empty width of 300 gives a factor of 3, so the bar counts as full at 290 and
        // each coin adds perCoinNumber*3 pixels.
        persentFactor = EmptyProgressPosition.width / 100;
        oldProgress = currentProgress;

        // If the bar is already near full, it restarts with one coin and a 10 pixel fill.
        if (totalProgress >= persentFactor*100-10)
        {
            ShowAnimation();
            totalCoins = 0;
            totalProgress = 10;
            totalCoins++;
        }
        else totalCoins++;
        currentProgress = totalCoins * perCoinNumber * persentFactor;
        isApply = true;
    }
    void Update()
    {

        if (isApply)
            
        {
            // The rate includes persentFactor, so a wider bar fills faster.
            totalProgress = Mathf.Lerp(totalProgress, currentProgress, Time.deltaTime*persentFactor);
            if (totalProgress >= persentFactor * 100 - 10)
            {
                totalProgress = 0;
                totalCoins = 0;
                currentProgress = 0;
                ShowAnimation();
            }
            FullProgressPosition.width = totalProgress;
            FullProgressPosition.x = -FullProgressPosition.width / 2;
            fillProgress.pixelInset = FullProgressPosition;
            // Animation stops once the fill is within one percent step of the target.
            if(totalProgress >= currentProgress - persentFactor)
            {
                isApply = false;
              
            }
        }
     

    }
    void ShowAnimation()
    {
        // The clone is attached to the main camera and removed after one second.
        GameObject clone = (GameObject)Instantiate(fullAnimation, fullAnimation.transform.position, Quaternion.identity);
        clone.transform.parent = Camera.main.transform;
        clone.SetActive(true);

        Destroy(clone, 1);
    }
    void OnGUI()
    {

    }
}
