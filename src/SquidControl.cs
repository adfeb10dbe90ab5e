/*
 * Moves the squid in two stages. Once its world x falls to squidPositionAdjustment, it is
 * reparented under the parent of the boat's InsideBoat object and lerped up in local space to
 * endY. It waits until the object passed to SetDisappearObject reaches the same x, so that call
 * must come first, then lerps back to its start and stops updating.
 */
using UnityEngine;
public class SquidControl : MonoBehaviour
{
	private Transform t;
	private Transform disappearObject;
	
	private float startTime;
	private Vector3 startPosition;
	private Vector3 endPosition;
    public float moveSpeed = 5.0f;
    public float endY = -7.0f;
	private bool parented;
	private bool movingUp;
	private bool movingDown;
	private bool allDone;
	private float squidPositionAdjustment;

	private void Awake ()
	{
		t = transform;
		// The threshold scales with aspect ratio. A 1024 by 768 screen gives about 10.67.
		squidPositionAdjustment = 8.0f*(Screen.width/(float)Screen.height);
	}
	
	private void Update ()
	{
		if (allDone) {
			return;
		}
		if (parented) {
			if (movingUp) {
				// moveSpeed acts as a duration: with 5, the lerp reaches its end 5 seconds after
				// startTime.
				t.localPosition = Vector3.Lerp(startPosition, endPosition, (Time.time-startTime)/moveSpeed);
				if (t.localPosition.y>=endY) {
					movingUp = false;
				}
			}
			else if (movingDown) {
				t.localPosition = Vector3.Lerp(endPosition, startPosition, (Time.time-startTime)/moveSpeed);
				if (t.localPosition.y<=startPosition.y) {
					movingDown = false;
					allDone = true;
				}
			}
			else if (disappearObject.position.x<=squidPositionAdjustment) {
				startTime = Time.time;
				movingDown = true;
			}
			return;
			
		}
		
		if (t.position.x<=squidPositionAdjustment) {
			// make the squid parent the child of inside boat
			t.parent = GameManager.getInstance().Boat.GetComponentInChildren<InsideBoat>().transform.parent;
			startPosition = new Vector3(t.localPosition.x, t.localPosition.y, t.localPosition.z);
			endPosition = new Vector3(t.localPosition.x, endY, t.localPosition.z);
			startTime = Time.time;
			parented = true;
			movingUp = true;
		}
	}

	public void SetDisappearObject(Transform disappear)
	{
		disappearObject = disappear;
	}
}
