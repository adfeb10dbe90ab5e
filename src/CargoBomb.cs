/*
 * Runs a delayed bomb for one piece of a composite cargo object. A hard enough collision after the
 * game has started flags the shared master as exploding and starts a coroutine. The coroutine
 * flashes the sprite and beeps, with the gap between beeps shrinking, until the time runs out. It
 * then spawns the nuke effect, pushes nearby rigidbodies, resets the score multiplier and sets
 * doDestroy. On the next Update, the master object is removed from InsideBoat and InsideScreen and
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class CargoBomb : MonoBehaviour
{
	/// <summary>
	/// Hides the inherited transform with a copy cached in Awake; CreateExplosion reads it for the
	/// blast position.
	/// </summary>
	private new Transform transform;
	
	// Required
	private CargoCompositeMaster master;
	/// <summary>
	/// Taken from the first of the master's SubObjects, not from this object, so the beep tint
	/// shows on that piece.
	/// </summary>
	private exSprite sprite;
	
	private bool doDestroy = false;
	/// <summary>
	/// Stops OnCollisionEnter from starting a second countdown, and keeps the beep loop running
	/// while true.
	/// </summary>
	private bool startCountdown = false;
	/// <summary>
	/// The elapsed time since this moment drives both the beep spacing and when the bomb goes off.
	/// </summary>
	private float countdownStartTime;
		
	// Settings
	public float MaxSafeCollisionVelocity = 10.0f;
	public float ExplosiveForce = 1000.0f;
	public float ExplosiveRadius = 10.0f;
	
	public float TimeBeforeExploding = 20.0f;
	/// <summary>
	/// The wait after each beep falls linearly from StartBeepSpeed to EndBeebSpeed over
	/// TimeBeforeExploding.
	/// </summary>
	public float StartBeepSpeed = 3.0f;
	public float EndBeebSpeed = 0.5f;
	public float BeepDisplayTime = 0.2f;
	public Color BeebColour = new Color(1.0f, 0.5f, 0.5f, 1.0f);
	private Color NonBeepColour = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	void Awake() 
	{
		transform = gameObject.transform;
		// Needs a CargoCompositeSub with MasterObject set on this object, and a master whose
		// SubObjects list is not empty.
		master = gameObject.GetComponent<CargoCompositeSub>().MasterObject;
		sprite = master.SubObjects[0].GetComponent<exSprite>();
	}
	
	void Update () 
	{
		if (doDestroy)
		{
			InsideBoat.GetInstance().RemoveObject(master.gameObject);
			InsideScreen.GetInstance().RemoveObject(master.gameObject);
			Destroy(master.gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// A later hit is ignored if this bomb is already counting down or gone, or if another
		// piece has already set the master exploding.
		if (!startCountdown && !doDestroy && !master.GetIsExploding())
		{
			if (GameManager.getInstance().HasStarted())
			{
				if (collision.relativeVelocity.magnitude > MaxSafeCollisionVelocity)
				{
					startCountdown = true;
					// Setting the shared master flag blocks every piece that checks
					// GetIsExploding, including CargoFireworks, from triggering as well.
					master.SetIsExploding(true);
					
					countdownStartTime = Time.time;
					StartCoroutine(DoCountdown());
				}
			}
		}
	}
	
	IEnumerator DoCountdown()
	{
		while (startCountdown && !doDestroy)
		{
			sprite.color = BeebColour;
			
			AudioController.Play("Big_Bomb_Warning", 1.0f);
			yield return new WaitForSeconds(BeepDisplayTime);
			sprite.color = NonBeepColour;
			
			// With the defaults (3.0 to 0.5 over 20 s), 10 s in gives 3 - 0.5 * 2.5 = 1.75 s, on
			// top of the 0.2 s flash.
			float nextBeepTime = StartBeepSpeed - ((Time.time - countdownStartTime) / TimeBeforeExploding) * (StartBeepSpeed - EndBeebSpeed);
			
			// Checked after each beep, so the blast comes on the first beep past the limit.
			// CreateExplosion clears startCountdown, which ends the loop.
			if ((Time.time - countdownStartTime) > TimeBeforeExploding)
			{
				CreateExplosion();
			}
			else
			{
				yield return new WaitForSeconds(nextBeepTime);
			}
		}
	}
	
	void CreateExplosion()
	{
		Object explosionObject = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Explosion_Nuke", typeof(GameObject)));
		GameObject explosion = explosionObject as GameObject;
		// Only x and y come from the bomb; the prefab keeps its own z.
		Vector3 explosionPosition = new Vector3(transform.position.x, transform.position.y, explosion.transform.position.z);
		explosion.transform.position = explosionPosition;
		
		Vector3 explosionPos = transform.position;
		Collider[] hitColliders = Physics.OverlapSphere(explosionPos, ExplosiveRadius);
		foreach (Collider hitCollider in hitColliders)
		{
			if (hitCollider.rigidbody)
			{
				hitCollider.rigidbody.AddExplosionForce(ExplosiveForce, explosionPos, ExplosiveRadius, 3.0f);
			}
		}
		
		// Fades out the warning key that each beep started, then plays the blast sound.
		AudioController.Stop("Big_Bomb_Warning", 0.5f);
		AudioController.Play("Atomic_Bomb", 1.0f);
		GameManager.getInstance().ResetMultiplier();

		startCountdown = false;
		doDestroy = true;
	}
}
