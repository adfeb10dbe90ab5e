/*
 * While active, it pushes its rigidbody up by RiseAmount every physics step.
 */
using UnityEngine;

public class CargoHelium : MonoBehaviour 
{
	private Rigidbody rb;
	
	public bool OnlyRiseAfterEmbark = true;
	
	public float RiseAmount = 0.1f;

	void Awake() 
	{
		rb = rigidbody;
	}

	void FixedUpdate () 
	{	
		// With OnlyRiseAfterEmbark set, the push waits until GameManager reports that the game has
		// started; when it is cleared, the push always applies.
		if (OnlyRiseAfterEmbark == false || (OnlyRiseAfterEmbark == true && GameManager.getInstance().HasStarted()))
		{
			rb.AddForce(Vector3.up * RiseAmount);
		}
	}
}
