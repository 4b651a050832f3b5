/*
 * Removes its object once the object passes a z mark found in Start. In scene 0 that mark is the
 * DestoryPos object's z; elsewhere the object goes when it is more than 3 units behind the Main
 * Camera.
 */
using UnityEngine;

public class destroyObjects : MonoBehaviour
{
    public Transform destroyPosition;

    public virtual void Start()
    {
        if (Application.loadedLevel == 0)
            destroyPosition = GameObject.Find("DestoryPos").transform;
        else
            destroyPosition = GameObject.Find("Main Camera").transform;
    }

    public virtual void LateUpdate()
    {
        if (Application.loadedLevel == 0)
        {
            if (transform.position.z > destroyPosition.position.z)
                Destroy(this.gameObject);
        }
        else if (transform.position.z < destroyPosition.position.z - 3)
            Destroy(this.gameObject);
    }
}
