using UnityEngine;
using System.Collections;

public class CargoAnimal : MonoBehaviour
{
	public enum AnimalType {
		Animal = 0,
		TRex
	}
	
	public AnimalType animalType = AnimalType.Animal;
	public float rattleFrequency = 0.5f; //How often can the animal shake the box in 1 second?
	public float rattleForce = 200; //How strong is this animal?
	public float chanceToRoar = 1; //How likely when the animal wakes up to create a noise

	Rigidbody rigid;
	bool isRattling;

	void Awake ()
	{
		rigid = rigidbody;
	}

	void Start ()
	{
		if (animalType == AnimalType.TRex)
			AudioController.Play ("T_Rex_Setup");
	}
	
	void FixedUpdate ()
	{
		//Starting the rattle effect
		if (!isRattling && GameManager.getInstance().HasStarted())
		{
			// Set before starting so only one Rattle coroutine runs at a time.
			isRattling = true;
			StartCoroutine (Rattle ());
		}
	}

	IEnumerator Rattle ()
	{
		float randomX = 0, randomY = 0;

		//stops sound of t rex being in cage
		if (animalType == AnimalType.TRex)
			AudioController.Stop("T_Rex_Setup"); 
			
		while (isRattling)
		{
			// Random.value is in 0..1, so this gives -1..1.
			randomX = (Random.value - 0.5f) * 2;
			randomY = (Random.value - 0.5f) * 2;
			rigid.AddForce (new Vector3(randomX * rattleForce, randomY * rattleForce, 0));
			// With chanceToRoar 1 the animal roars on every shake.
			if (Random.value <= chanceToRoar)
			{
				if (animalType == AnimalType.Animal)
				{
					AudioController.Play ("Tiger_Growl");
				}
				else if (animalType == AnimalType.TRex)
				{
					AudioController.Play ("T-Rex_Raw");
				}
			}

			// Waits rattleFrequency seconds between shakes.
			yield return new WaitForSeconds(rattleFrequency);
			
			// Ends the loop once the game stops; FixedUpdate restarts it when play resumes.
			if (!GameManager.getInstance().HasStarted())
			{
				isRattling = false;
			}
		}
	}
}
