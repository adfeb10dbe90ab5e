/*
 * A single-object explosive. On a collision faster than MaxSafeCollisionVelocity after the game
 * has started, it pushes nearby rigidbodies, resets the multiplier, spawns the "Explosion" prefab
 * and plays a bang. Update then removes it from both trackers and destroys it.
 */
using UnityEngine;

public class CargoExplosive : MonoBehaviour 
{
	bool doDestroy = false;
	
	// Settings
	public float MaxSafeCollisionVelocity = 10.0f;
	public float ExplosiveForce = 1000.0f;
	public float ExplosiveRadius = 10.0f;
	
	void Update () 
	{
		if (doDestroy)
		{
			InsideBoat.GetInstance().RemoveObject(gameObject);
			InsideScreen.GetInstance().RemoveObject(gameObject);
			// This is its own gameObject, unlike CargoBomb, which destroys a master.
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Impacts before the game starts, or after it has already exploded, never trigger it.
		if (!doDestroy && GameManager.getInstance().HasStarted())
		{
			if (collision.relativeVelocity.magnitude > MaxSafeCollisionVelocity)
			{
				Vector3 explosionPos = transform.position;
				Collider[] hitColliders = Physics.OverlapSphere(explosionPos, ExplosiveRadius);
				foreach (Collider hitCollider in hitColliders)
				{
					if (hitCollider.rigidbody)
					{
						// The final 3.0 is the upwards modifier passed to AddExplosionForce; the
						// same value is used by CargoBomb and CargoFireworks.
						hitCollider.rigidbody.AddExplosionForce(ExplosiveForce, explosionPos, ExplosiveRadius, 3.0f);
					}
				}
				
				GameManager.getInstance().ResetMultiplier();
				
				CreateExplosion();
				// Set before Update runs, so any further collisions this frame are ignored.
				doDestroy = true;
				AudioController.Play("Dynamite_Bang", 1.0f);
			}
		}
	}
	
	void CreateExplosion()
	{
		Object explosionObject = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Explosion", typeof(GameObject)));
		GameObject explosion = explosionObject as GameObject;
		// Keeps the prefab's own z and takes x and y from this object.
		Vector3 explosionPosition = new Vector3(transform.position.x, transform.position.y, explosion.transform.position.z);
		explosion.transform.position = explosionPosition;
	}
}
