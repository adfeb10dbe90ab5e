/*
 * Holds one MassPercentage value and has no behaviour of its own.
 */
using UnityEngine;

public class CargoMassPercentage : MonoBehaviour 
{
	public float MassPercentage;
}
