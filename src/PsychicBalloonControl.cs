using UnityEngine;

/// <summary>
/// The psychic balloon of level 30. When the boat sets off it drifts its local x by the offset
/// GameManager gives it, over MoveTime seconds.
/// </summary>
public class PsychicBalloonControl : MonoBehaviour
{
	public float MoveTime = 5.0f;
	
	private Transform t;
	private float xOffset;
	private float startTime;
	private Vector3 startPosition;
	private Vector3 endPosition;
	private bool moving;
	
	private void Awake()
	{
		t = transform;
	}
	
	public void SetXOffset(float offset)
	{
		xOffset = offset;
	}
	
	public void StartMovement()
	{
		startPosition = t.localPosition;
		endPosition = new Vector3(startPosition.x + xOffset, startPosition.y, startPosition.z);
		startTime = Time.time;
		moving = true;
	}
	
	private void Update()
	{
		if (moving)
		{
			// Like SquidControl, the move lerps on Time.time, so it waits while the game is paused.
			t.localPosition = Vector3.Lerp(startPosition, endPosition, (Time.time - startTime) / MoveTime);
			if (Time.time - startTime >= MoveTime)
			{
				moving = false;
			}
		}
	}
}
