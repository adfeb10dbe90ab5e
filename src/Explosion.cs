using UnityEngine;

public class Explosion : MonoBehaviour 
{
	private float startTime;
	
	public float ExplosionTime = 0.1f;
	
	// Use this for initialization
	void Start () 
	{
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With ExplosionTime 0.1, the object is destroyed on the first frame more than 0.1 s after
		// Start.
		if ((Time.time - startTime) > ExplosionTime)
		{
			Destroy(gameObject);
		}
	}
}
