/*
 * An empty marker component with no members of its own.
 */
using UnityEngine;

public class CargoFriction2 : MonoBehaviour 
{
}
