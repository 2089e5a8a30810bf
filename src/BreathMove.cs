using UnityEngine;

/// <summary>
/// Rocks the object's rotation to and fro around its starting angles, by up to rotMoveRadius
/// degrees on each axis, once a second.
/// </summary>
public class BreathMove : MonoBehaviour
{
	public Vector3 rotMoveRadius;

	Vector3 defaultAngles;
	float time;

	void Start()
	{
		defaultAngles = transform.localEulerAngles;
	}

	void Update()
	{
		time += Time.deltaTime;
		transform.localEulerAngles = defaultAngles + rotMoveRadius * Mathf.Sin(time * 2f * Mathf.PI);
	}
}
