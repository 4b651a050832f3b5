/*
 * Drives the player's bike each frame once the countdown has finished and the game is neither dead
 * nor paused. Holding the up arrow, or touching the screen on Android, raises speed and the
 * speedometer value, which together set the engine pitch and gear shifts, while steering comes
 * from the horizontal axis or the accelerometer. Hitting traffic, unless the temporary shield is
 * on, swaps the body for a wreck, plays crash effects, reports to GM and slows time. playerSaved
 * undoes that crash state and grants about three seconds of shield. The static flags on GM and
 * oneTwoThree decide whether Update moves anything at all.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Forward speed in units per second; Update sets it to 15 while accelerating and 10 otherwise,
    /// and it also scales engine pitch and lean strength.
    /// </summary>
    public float speed = 10;
    /// <summary>
    /// Speedometer value: it eases toward 100 while accelerating and toward 15 when released, and
    /// divided by speed and gearFactor it gives the engine pitch.
    /// </summary>
    public float speedo = 20;
    /// <summary>
    /// Current gear from 1 to 5; gear 1 pairs with gearFactor 2, and each upshift raises gearFactor
    /// by 0.5, up to 3.5 in gear 4.
    /// </summary>
    public int gears = 1;
    public float gearFactor = 2;
    private Vector3 velocity;
    private Vector3 smoothSideMov;
    public AudioClip normalSpeed, highSpeed, crash;
    [SerializeField]
    private speedo speedoMeter;
    public GameObject rareTyre, rockets;
    public GameObject bodyIns;
    public GameObject shield;
    /// <summary>
    /// Wreck created on a crash and destroyed again in playerSaved.
    /// </summary>
    private GameObject bodyInsClone;
    public GameObject body;
    private Vector3 rotForSave;
    /// <summary>
    /// While true the shield is shown and traffic collisions are ignored; cheatTime counts up to 3
    /// seconds and then clears it.
    /// </summary>
    private bool cheat;
    private float cheatTime;
    /// <summary>
    /// Pitch thresholds for each upshift; indexes 0 to 3 are read, so the array needs at least four
    /// entries.
    /// </summary>
    public float[] gearsValue;
    public GameObject fireExp;
    void Start()
    {
        velocity.z = speed;
        speedoMeter = GameObject.Find("SpeedoMeter").GetComponent<speedo>();
        // An "audioLis" value of 1 unmutes; any other value, including 0 when the key was never
        // saved, mutes and stops the engine sound.
        if (PlayerPrefs.GetInt("audioLis") == 1)
        {
            GetComponent<AudioSource>().mute = false;
        }
        else
        {
            GetComponent<AudioSource>().mute = true;
            GetComponent<AudioSource>().Stop();
        }

    }
    /// <summary>
    /// Undoes the crash state set in OnCollisionEnter: restores the saved rotation, the looping
    /// engine clip and normal time, clears the GM flags, and turns the shield on so the bike cannot
    /// crash again at once.
    /// </summary>
    public void playerSaved()
    {
        speed = 15;
        Destroy(bodyInsClone);
        body.SetActive(true);
        GM.dead = false;
        GM.pause = false;
        transform.eulerAngles = rotForSave;
        GetComponent<AudioSource>().clip = normalSpeed;
        Time.timeScale = 1;
        GetComponent<AudioSource>().loop = true;
        cheat = true;
        shield.SetActive(true);
    }

    void Update()
    {
        // The shield timer sits before the dead and pause checks, so it keeps counting in both
        // states; once it passes 3 seconds the shield turns off.
        if (cheat)
        {
            if (cheatTime > 3)
            {
                cheatTime = 0;
                cheat = false;
                shield.SetActive(false);
            }
            else cheatTime += Time.deltaTime;
        }
        // Movement needs all three: not dead, countdown finished, not paused.
        if (!GM.dead)
        {
            if (oneTwoThree.isGo)
            {
                if (!GM.pause)
                {
                    // velocity is set here, but Translate runs before this frame's speed and
                    // sideways input change, so those changes move the bike on the next frame.
                    velocity.z = speed;
                    speedoMeter.speed = speedo;
                    if(Application.platform != RuntimePlatform.Android)
                    {
                        // keybord //
                        transform.Translate(velocity * Time.deltaTime);
                        if (Input.GetKey(KeyCode.UpArrow))
                        {
                            speed = 15;
                            rockets.SetActive(true);
                            // Example: speedo 45, speed 15, gearFactor 2 gives a pitch of 1.5.
                            GetComponent<AudioSource>().pitch = speedo / speed / gearFactor;
                            // At most one shift happens per frame; each shift resets pitch to 1
                            // and raises gearFactor, so the next computed pitch is lower: speedo
                            // 45 in gear 2 gives 45/15/2.5 = 1.2.
                            if (gears == 1 && GetComponent<AudioSource>().pitch > gearsValue[0])
                            {
                                gears = 2;
                                GetComponent<AudioSource>().pitch = 1;
                                gearFactor = 2.5f;
                            }
                            else if (gears == 2 && GetComponent<AudioSource>().pitch > gearsValue[1])
                            {
                                gears = 3;
                                GetComponent<AudioSource>().pitch = 1;
                                gearFactor = 3f;
                            }
                            else if (gears == 3 && GetComponent<AudioSource>().pitch > gearsValue[2])
                            {
                                gears = 4;
                                GetComponent<AudioSource>().pitch = 1;
                                gearFactor = 3.5f;
                            }
                            else if (gears == 4 && GetComponent<AudioSource>().pitch > gearsValue[3])
                            {
                                // No branch handles gear 5, so from the next frame pitch simply
                                // follows speedo/15/3.5.
                                gears = 5;
                                GetComponent<AudioSource>().pitch = gearsValue[3];

                            }
                            if (!GM.mute && !GetComponent<AudioSource>().isPlaying)
                            {
                                GetComponent<AudioSource>().Play();
                            }
                            // A lerp fraction of 0.3 times deltaTime closes about 0.5% of the gap
                            // to 100 per frame at 60 fps, so speedo approaches 100 without
                            // reaching it.
                            speedo = Mathf.Lerp(speedo, 100, 0.3f * Time.deltaTime);
                            // The tyre turns by -speed/5 degrees each frame, -3 at speed 15, and
                            // this is not scaled by deltaTime.
                            rareTyre.transform.Rotate(new Vector3(0, 0, -speed / 5));


                        }
                        else
                        {
                            // Releasing the key resets speed, rockets, pitch and gears at once,
                            // while speedo eases down.
                            speed = 10;
                            rockets.SetActive(false);
                            GetComponent<AudioSource>().pitch = 1f;
                            gears = 1;
                            gearFactor = 2;
                            if (!GM.mute && !GetComponent<AudioSource>().isPlaying)
                            {
                                GetComponent<AudioSource>().Play();
                            }
                            // Easing back toward 15 uses 2 times deltaTime, about 3.3% of the gap
                            // per frame at 60 fps, far faster than the climb.
                            speedo = Mathf.Lerp(speedo, 15, 2f * Time.deltaTime);
                            rareTyre.transform.Rotate(new Vector3(0, 0, -speed / 5));

                        }
                        // Full input of 1 gives velocity.x of -3 in the bike's local space.
                        velocity.x = -Input.GetAxis("Horizontal") * 3;
                        // The lean targets scale with speed: full input while accelerating aims
                        // the roll at 15 degrees and the yaw at -15, and the lerp rate also grows
                        // with speed. smoothSideMov.x is never set, so assigning eulerAngles keeps
                        // the pitch at 0.
                        smoothSideMov.z = Mathf.LerpAngle(smoothSideMov.z, Input.GetAxis("Horizontal") * speed, Time.deltaTime * speed);
                        smoothSideMov.y = Mathf.LerpAngle(smoothSideMov.y, -Input.GetAxis("Horizontal") * speed, Time.deltaTime * speed);

                        transform.eulerAngles = smoothSideMov;
                    }
                    else
                    {
                        // touch // 
                        transform.Translate(velocity * Time.deltaTime);
                        // One or two touches accelerate and zero touches release; three or more
                        // match neither branch, so speed, pitch and rockets keep the previous
                        // frame's values.
                        if (Input.touchCount == 1 || Input.touchCount == 2)
                        {
                            speed = 15;
                            rockets.SetActive(true);
                            GetComponent<AudioSource>().pitch = speedo / speed / gearFactor;
                            if (gears == 1 && GetComponent<AudioSource>().pitch > gearsValue[0])
                            {
                                gears = 2;
                                GetComponent<AudioSource>().pitch = 1;
                                gearFactor = 2.5f;
                            }
                            else if (gears == 2 && GetComponent<AudioSource>().pitch > gearsValue[1])
                            {
                                gears = 3;
                                GetComponent<AudioSource>().pitch = 1;
                                gearFactor = 3f;
                            }
                            else if (gears == 3 && GetComponent<AudioSource>().pitch > gearsValue[2])
                            {
                                gears = 4;
                                GetComponent<AudioSource>().pitch = 1;
                                gearFactor = 3.5f;
                            }
                            else if (gears == 4 && GetComponent<AudioSource>().pitch > gearsValue[3])
                            {
                                gears = 5;
                                GetComponent<AudioSource>().pitch = gearsValue[3];

                            }
                            if (!GM.mute && !GetComponent<AudioSource>().isPlaying)
                            {
                                GetComponent<AudioSource>().Play();
                            }
                            speedo = Mathf.Lerp(speedo, 100, 0.3f * Time.deltaTime);
                        }

                        if (Input.touchCount == 0)
                        {
                            speed = 10;
                            rockets.SetActive(false);
                            GetComponent<AudioSource>().pitch = 1f;
                            gears = 1;
                            gearFactor = 2;
                            if (!GM.mute && !GetComponent<AudioSource>().isPlaying)
                            {
                                GetComponent<AudioSource>().Play();
                            }
                            speedo = Mathf.Lerp(speedo, 15, 2f * Time.deltaTime);
                        }
                        // Accelerometer x tilts the bike: z = 0.5 aims the roll at -17.5 degrees
                        // and gives a sideways velocity of 2.5.
                        float z = Input.acceleration.x;

                        smoothSideMov.z = Mathf.LerpAngle(smoothSideMov.z, -z * 35, Time.deltaTime * 4.5f);
                        transform.eulerAngles = smoothSideMov;

                        velocity.x = z * 5;
                    }

                }
            }
        }
    }

    void OnCollisionEnter(Collision obj)
    {
        if (obj.gameObject.CompareTag("traffic"))
        {
            // During the shield period collisions with traffic are ignored entirely.
            if (!cheat)
            {
                // The rotation is saved so playerSaved can put the bike back as it was when it
                // crashed.
                rotForSave = transform.eulerAngles;
                body.SetActive(false);
                // The wreck spawns 0.5 above the bike, with a random sideways offset of up to 0.5.
                bodyInsClone = (GameObject)Instantiate(bodyIns,
                    new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f),
                    transform.position.y + 0.5f, transform.position.z), Quaternion.identity);
                GameObject fire = (GameObject)Instantiate(fireExp, transform.position, Quaternion.identity);
                fire.SetActive(true);
                // The fire effect removes itself after 2 seconds.
                Destroy(fire, 2);
                if (!GM.mute)
                {
                    GetComponent<AudioSource>().pitch = 1f;
                    GetComponent<AudioSource>().clip = crash;
                    GetComponent<AudioSource>().loop = false;
                    if (!GetComponent<AudioSource>().isPlaying)
                    {
                        GetComponent<AudioSource>().Play();
                    }
                }
                // The GM component is found by the object name "A_Manager".
                GameObject.Find("A_Manager").GetComponent<GM>().Accident();
                // Time stays at 0.7 speed until playerSaved restores 1.
                Time.timeScale = 0.7f;
                speedo = 0;
                speedoMeter.speed = speedo;
            }
        }
    }
}
