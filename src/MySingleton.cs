/*
 * Keeps one persistent instance: the first object to wake claims the static Instance and survives
 * scene loads, and any later copy destroys its own GameObject.
 */
using UnityEngine;

public class MySingleton : MonoBehaviour
{

    public static MySingleton Instance
    {
        get
        {
            return instance;
        }
    }

    static MySingleton instance = null;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
