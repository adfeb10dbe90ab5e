/*
 * Plays a named sound when this object collides hard enough, optionally logging both objects'
 * names.
 */
using UnityEngine;

public class CargoBangNoise : MonoBehaviour
{
	public float MinCollisionVelocityForNoise = 7.0F;
	public string NoiseName = "Bang_Normal";
	public bool DisplayDebugLogs = false;
	
	void OnCollisionEnter(Collision collision)
	{
		// The test is strictly greater, so a hit at exactly the threshold makes no sound.
		if (collision.relativeVelocity.magnitude > MinCollisionVelocityForNoise)
		{
			AudioController.Play (NoiseName);
			if (DisplayDebugLogs)
				Debug.Log ("GameObject '" + gameObject.name + "' played sound effect '" + NoiseName + "' by hitting GameObject '" + collision.collider.gameObject.name + "'");
		}
	}
}
