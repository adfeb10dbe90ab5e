/*
 * Gives callers a public method that destroys this component's whole GameObject.
 */
using UnityEngine;

public class CallDestroyObject : MonoBehaviour {

	public void DestroyObject() {
		Destroy(gameObject);
	}
}
