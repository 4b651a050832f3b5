/*
 * Stand-in for the iTween tween library: only its MoveTo call. The component it adds moves the
 * object from where it is to the position, linearly over the time, then removes itself.
 */
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, done;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.time = time;
	}

	void Update()
	{
		done += Time.deltaTime;
		transform.position = Vector3.Lerp(from, to, done / time);
		if (done >= time)
			Destroy(this);
	}
}
