/*
 * Lets a squid arm grab cargo. Awake adds one joint of the chosen type, and the spring joint takes
 * its settings from the fields. On contact with a rigidbody on layer 11 or 12, the body is
 * connected to that joint by chance. A coroutine releases it after a random 0.5 to 1 second. The
 * grabbing flag blocks new grabs until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class SquidGrab : MonoBehaviour
{
    public JointType TypeOfJoint = JointType.Spring;
    public Boolean AttachToCenterOfMass = false;
    public float Spring = 50.0f;
    public float Damper = 2.0f;
    public float Drag = 5.0f;
    public float AngularDrag = 5.0f;
    public float MinDistance = 0.05f;
	public float chanceToGrab = 0.5f;

	private GameObject go;

	private UnityEngine.Joint joint;
	private bool grabbing;
	
	
	private void Awake()
	{
		go = gameObject;
		
		// The arm's joint is made once; a grab connects the cargo to it.
		if (TypeOfJoint == JointType.Hinge) {
			joint = go.AddComponent<HingeJoint>();
		}
		else if (TypeOfJoint == JointType.Fixed) {
			joint = go.AddComponent<FixedJoint>();
		}
		else {
			SpringJoint spring = go.AddComponent<SpringJoint>();
			spring.spring = Spring;
			spring.damper = Damper;
			spring.minDistance = MinDistance;
			joint = spring;
		}
	}
	
	private void OnCollisionEnter(Collision collision)
	{
		// Cargo bodies are on the pick-up layers, as InsideBoat counts them.
		Rigidbody body = collision.rigidbody;
		if (grabbing || !body || (body.gameObject.layer != 11 && body.gameObject.layer != 12)) {
			return;
		}
		// With chanceToGrab 0.5, about half of the qualifying contacts lead to a grab.
		if (UnityEngine.Random.Range(0.0f, 1.0f) < chanceToGrab) {
			joint.connectedBody = body;
			grabbing = true;
			StartCoroutine(LetGo());
		}
	}
	
	private System.Collections.IEnumerator LetGo()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.0f));
        joint.connectedBody = null;
        grabbing = false;
		
	}

    public enum JointType {
        Hinge = 0,
        Fixed = 1,
        Spring = 2
    }
}
