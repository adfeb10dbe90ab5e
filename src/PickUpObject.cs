/*
 * Lets a touch drag rigidbodies through one joint on its own kinematic object. Awake builds the
 * layer mask and the joint. Update, on a new touch, raycasts the pick-up layers and attaches the
 * joint to an unlocked hit. The DragObject coroutine then moves the joint along the touch ray
 * until the touch ends. The saved drag, angular drag and mass are shared fields that both
 * DragObject and BreakJoint restore. LockObject moves an object to the disabled layer and turns
 * its gravity off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickUpObject : MonoBehaviour {
	/** Used to make the pick up code more general
	  */
	public enum JointType {
		Hinge,
		Fixed,
		Spring,
	};
	
	public bool AttachToCenterOfMass = false;
	
	public int PickUpObjectLayer = 11;
	public int PickUpObjectLayerDisabled = 12;
	public JointType TypeOfJoint = JointType.Spring;
	public float Spring = 50;
	public float Damper = 2;
	public float Drag = 5;
	public float AngularDrag = 5;
	public float MinDistance = 0.05f;
	
	[HideInInspector] public GameObject PickedUpObject;
	
	public static PickUpObject instance;
	
	private Joint joint;
	private LayerMask layer;
	private List<GameObject> lockedObjects;
	private float oldDrag;
	private float oldAngularDrag;
	private float oldMass;

	// Use this for initialization
	void Awake () {
		PickUpObject.instance = this;
		lockedObjects = new List<GameObject>();
		LayerMask layer1 = 1 << PickUpObjectLayer;
		LayerMask layer2 = 1 << PickUpObjectLayerDisabled;
		// Both layers are in the mask, e.g. 11 and 12 give 2048 | 4096 = 6144. A locked object on
		// the disabled layer still stops the ray and is then turned away by IsObjectLocked, so it
		// shields anything behind it.
		this.layer = layer1 | layer2;
		
		// The joint is made once, on a kinematic object of its own, so BreakJoint is safe before any drag.
		GameObject jointObject = new GameObject("PickUpJoint");
		jointObject.AddComponent<Rigidbody>().isKinematic = true;
		// The joint type and spring values are read only once here; changing them later has no
		// effect on the existing joint.
		if (TypeOfJoint == JointType.Hinge) {
			this.joint = jointObject.AddComponent<HingeJoint>();
		} else if (TypeOfJoint == JointType.Fixed) {
			this.joint = jointObject.AddComponent<FixedJoint>();
		} else {
			SpringJoint spring = jointObject.AddComponent<SpringJoint>();
			spring.spring = Spring;
			spring.damper = Damper;
			spring.minDistance = MinDistance;
			this.joint = spring;
		}
	}
	
	// A touch that begins on an unlocked pick-up body attaches the joint to it and starts the drag.
	void Update () {
		// Only the first touch, and only in the frame it begins, can start a pick-up.
		if (Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began) {
			return;
		}
		RaycastHit hit;
		if (!Physics.Raycast(FindCamera().ScreenPointToRay(Input.GetTouch(0).position), out hit, Mathf.Infinity, this.layer) || !hit.rigidbody || IsObjectLocked(hit.rigidbody.gameObject)) {
			return;
		}
		// The joint moves to the hit point, or to the body's centre of mass when
		// AttachToCenterOfMass is set, before it connects, so the grab happens at that spot.
		this.joint.transform.position = AttachToCenterOfMass ? hit.rigidbody.worldCenterOfMass : hit.point;
		this.joint.connectedBody = hit.rigidbody;
		// The hit distance is kept so the held point stays that far from the camera along the
		// touch ray.
		StartCoroutine(DragObject(hit.distance));
	}
	
	public static PickUpObject getInstance() {
		return PickUpObject.instance;
	}
	
	// Drags the object while the touch is held, then releases it.
	IEnumerator DragObject (float distance) {
		// These are saved before the drag values are overridden. If a new drag starts before this
		// one ends, the saved values are overwritten.
		oldDrag = this.joint.connectedBody.drag;
		oldAngularDrag = this.joint.connectedBody.angularDrag;
		oldMass = this.joint.connectedBody.mass;
		this.joint.connectedBody.drag = Drag;
		this.joint.connectedBody.angularDrag = AngularDrag;
		
		PickedUpObject = this.joint.connectedBody.gameObject;
		
		var mainCamera= FindCamera ();
		// The loop runs once per frame while the first touch is still down, and it ends when the
		// touch ends or is cancelled.
		while (Input.touchCount > 0 && 
				(Input.GetTouch(0).phase == TouchPhase.Began || 
				 Input.GetTouch(0).phase == TouchPhase.Moved || 
				 Input.GetTouch(0).phase == TouchPhase.Stationary
				)) {
			Ray ray = mainCamera.ScreenPointToRay (Input.GetTouch(0).position);
			
			this.joint.transform.position = ray.GetPoint (distance);
			
			yield return true;
		}
		
		// The body may already be released by BreakJoint or destroyed, and then nothing is
		// restored here.
		if (this.joint.connectedBody) {
			//reset drag
			this.joint.connectedBody.drag = oldDrag;
			this.joint.connectedBody.angularDrag = oldAngularDrag;
			this.joint.connectedBody.mass = oldMass;
			this.joint.connectedBody = null;
			PickedUpObject = null;
		}
	}
	
	private Camera FindCamera () {
		if (GetComponent<Camera> ()) {
			return GetComponent<Camera> ();
		}
		
		return Camera.mainCamera;
	}
	
	public void LockObject (GameObject cargo, bool lockIt) {
		Rigidbody rigid = cargo.GetComponent<Rigidbody>();
		if (lockIt) {
			// Add allows duplicates and Remove deletes only one entry, so an object locked twice
			// stays locked until it is unlocked twice.
			this.lockedObjects.Add(cargo);
		} else {
			this.lockedObjects.Remove(cargo);
		}
		
		if (lockedObjects.Contains(cargo)) {
			rigid.useGravity = false;
			rigid.transform.gameObject.layer = PickUpObjectLayerDisabled;
		} else {
			// Gravity is left off when unlocking an object whose parent is named "Helium(Clone)".
			if (cargo.transform.parent == null || cargo.transform.parent.name != "Helium(Clone)") {
				rigid.useGravity = true;
			}
			rigid.transform.gameObject.layer = PickUpObjectLayer;
		}
	}
	
	public bool IsObjectLocked (GameObject cargo) {
		return lockedObjects.Contains(cargo);
	}
	
	/// <summary>
	/// Releases the current body early, restoring its saved values. The coroutine's own release
	/// then finds no connected body.
	/// </summary>
	public void BreakJoint () {
		if (this.joint.connectedBody) {
			//reset drag
			this.joint.connectedBody.drag = oldDrag;
			this.joint.connectedBody.angularDrag = oldAngularDrag;
			this.joint.connectedBody.mass = oldMass;
			this.joint.connectedBody = null;
			PickedUpObject = null;
		}
	}
}
