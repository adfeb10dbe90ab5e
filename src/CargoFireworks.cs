/*
 * Makes one piece of a composite cargo object into a fireworks load. A hard hit after the game has
 * started resets the multiplier, marks the master as exploding and starts a coroutine. The
 * coroutine fires random burst effects at random gaps until TimeExploding has passed, then sets
 * doDestroy. On the next Update, an exploded fireworks prefab takes over the motion of the first
 * sub-object. The master is then removed from InsideBoat and InsideScreen and destroyed.
 */
using UnityEngine;
using System.Collections;

public class CargoFireworks : MonoBehaviour 
{
	private new Transform transform;
	
	// Required
	private CargoCompositeMaster master;
	
	private bool doDestroy = false;
	private bool currentlyExploding = false;
	private float explodingStartTime;
	
	// List of explosion prefabs	
	private string[] fireworkExplosionEffects = {"Fireworks_Explosion_01", "Fireworks_Explosion_02", "Fireworks_Explosion_03", "Fireworks_Explosion_04"};

	// Explosion settings
	public float MaxSafeCollisionVelocity = 10.0f;
	public float ExplosiveForce = 1000.0f;
	public float ExplosiveRadius = 10.0f;
	public float TimeExploding = 10.0f;
	/// <summary>
	/// Each gap is drawn from this range with Random.Range.
	/// </summary>
	public float MinimumTimeBetweenExplosions = 1.0f;
	public float MaximumTimeBetweenExplosions = 3.0f;

	void Awake() 
	{
		transform = gameObject.transform;
		master = gameObject.GetComponent<CargoCompositeSub>().MasterObject;
	}
	
	void Update() 
	{
		if (doDestroy)
		{
			// The replacement copies the position, rotation and velocity of the first sub-object's
			// rigidbody, so the wreck carries on moving the same way.
			Rigidbody originalRigidBody = master.SubObjects[0].rigidbody;
						
			GameObject firework = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Cargo/Fireworks_Exploded", typeof(GameObject))) as GameObject;
			firework.rigidbody.position = originalRigidBody.position;
			firework.rigidbody.rotation = originalRigidBody.rotation;
			firework.rigidbody.velocity = originalRigidBody.velocity;
			
			// Registers the wreck with GameManager, which takes it over from here.
			GameManager.getInstance().AddCreatedGameObject(firework);
			
			InsideBoat.GetInstance().RemoveObject(master.gameObject);
			InsideScreen.GetInstance().RemoveObject(master.gameObject);
			Destroy(master.gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (!currentlyExploding && !doDestroy && !master.GetIsExploding())
		{
			if (GameManager.getInstance().HasStarted())
			{
				if (collision.relativeVelocity.magnitude > MaxSafeCollisionVelocity)
				{
					// Unlike CargoBomb, the multiplier is lost at once on impact, not when the
					// effect ends.
					GameManager.getInstance().ResetMultiplier();
					
					currentlyExploding = true;
					explodingStartTime = Time.time;
					
					master.SetIsExploding(true);
					
					StartCoroutine(StartExploding());
				}
			}
		}
	}
	
	void CreateExplosion()
	{
		// The int overload of Random.Range excludes its upper bound, so the index is 0 to 3.
		int nextExplosion = Random.Range(0, fireworkExplosionEffects.Length);
		
		Vector3 explosionPos = transform.position;
		Collider[] hitColliders = Physics.OverlapSphere(explosionPos, ExplosiveRadius);
		foreach (Collider hitCollider in hitColliders)
		{
			// The fireworks' own sub-objects are left out, so the bursts do not throw the load
			// itself around.
			if (hitCollider.rigidbody && !master.SubObjects.Contains(hitCollider.gameObject))
			{
				hitCollider.rigidbody.AddExplosionForce(ExplosiveForce, explosionPos, ExplosiveRadius, 3.0f);
			}
		}
		
		Object explosionObject = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/" + fireworkExplosionEffects[nextExplosion], typeof(GameObject)));
		GameObject explosion = explosionObject as GameObject;
		Vector3 explosionPosition = new Vector3(transform.position.x, transform.position.y, explosion.transform.position.z);
		explosion.transform.position = explosionPosition;
	}
	
	IEnumerator StartExploding()
	{
		while (currentlyExploding && !doDestroy)
		{
			float nextExplosionTime = Random.Range(MinimumTimeBetweenExplosions, MaximumTimeBetweenExplosions);
			CreateExplosion();
			AudioController.Play("Firework", 1.0f);
			
			// The check comes after each burst, so a final burst always fires. For example, with
			// gaps of 3, 2 and 3 s, the bursts fall at 0, 3, 5, 8 and 11 s, and the one at 11 s
			// ends it.
			if((Time.time - explodingStartTime) > TimeExploding)
			{
				currentlyExploding = false;
				doDestroy = true;
			}
			else
			{
				yield return new WaitForSeconds(nextExplosionTime);
			}
		}
	}
}
