/*
 * Runs after each frame's updates and eases the camera's height toward the target's height plus an
 * offset, leaving x and z untouched; it does nothing without a target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;
	public float targetHeightOffset = 12.0f;
	public float heightDamping = 2.0f;

	private float currentHeight = 0.0f;
	private float targetHeight = 0.0f;
	private float lastTargetSetTime;

	Transform t;
	
	void Start()
	{
		t = transform;

		lastTargetSetTime = Time.time;
	}

	void LateUpdate()
	{
		// Early out if we don't have a target
		if (!target)
			return;

		currentHeight = t.position.y;
		targetHeight = target.position.y + targetHeightOffset;
		
		// Moves a fraction heightDamping*deltaTime of the gap: at 2 and 0.02 seconds, 4% per
		// frame.
		currentHeight = Mathf.Lerp (currentHeight, targetHeight, heightDamping * Time.deltaTime);
		Vector3 pos = new Vector3 (t.position.x, currentHeight, t.position.z);
		t.position = pos;
	}
}
