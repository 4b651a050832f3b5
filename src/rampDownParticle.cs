/*
 * Counts a delay down each frame, then counts rampDownTime from its default of one second down to
 * zero.
 */
using UnityEngine;

public class rampDownParticle : MonoBehaviour
{
    public float delayTime;
    public float delayPlusTime;
    public float rampDownTime;

    public rampDownParticle()
    {
        rampDownTime = 1;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (delayTime + delayPlusTime > 0)
            delayTime -= Time.deltaTime;
        // Checked after the decrement, so ramping starts on the same frame the combined delay runs
        // out.
        if (delayTime + delayPlusTime <= 0)
        {
            rampDownTime -= Time.deltaTime;
            if (rampDownTime < 0)
                rampDownTime = 0;
        }
    }
}
