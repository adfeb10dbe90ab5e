/*
 * Swings a leg about local z through four phases tracked by movingLeft and movingCenter: out to
 * MaxLegAngle, back to zero, out to minus MaxLegAngle, back to zero. Each phase lerps from
 * startAngle over LegSpeed seconds. On reaching its end, a phase flips the flags and resets
 * startAngle and startTime. On unfinished frames, CheckDoRandomChange may flip both flags early,
 * reversing the swing from the current angle.
 */
using System;
using UnityEngine;

public class SquidLeg : MonoBehaviour
{
	public float LegSpeed = 1.0f;
    public float MaxLegAngle = 22.0f;
    public float RandomChanceToChangeDirection = 0.0005f;

	private Transform t;

	private float startTime;
	private float startAngle;
	private bool movingCenter;
	private bool movingLeft = true;
	private void Awake()
	{
		t = transform;
		startAngle = t.localRotation.eulerAngles.z;
		startTime = Time.time;
	}
	
	private void Update()
	{
		if (movingLeft && !movingCenter) {
			//	RIGHT
			t.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Lerp(startAngle, MaxLegAngle, (Time.time-startTime)/LegSpeed));
			if (t.localRotation.eulerAngles.z>=MaxLegAngle) {
				movingCenter = !movingCenter;
				movingLeft = !movingLeft;
				startAngle = t.localRotation.eulerAngles.z;
				startTime = Time.time;
			}
			else {
				CheckDoRandomChange();
			}
		}
		else if (movingLeft && movingCenter) {
			// eulerAngles.z is reported in 0 to 360, so minus 22 reads as 338. Above MaxLegAngle
			// plus 10, the angle counts as negative and is lerped toward 360 rather than 0, which
			// keeps the swing short.
			if (startAngle>MaxLegAngle+10.0f) {
				t.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Lerp(startAngle, 360.0f, (Time.time-startTime)/LegSpeed));
			}
			else {
				t.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Lerp(startAngle, 0.0f, (Time.time-startTime)/LegSpeed));
			}
			if ((t.localRotation.eulerAngles.z>=0.0f) && (t.localRotation.eulerAngles.z<=1.0f)) {
				movingCenter = !movingCenter;
				startAngle = t.localRotation.eulerAngles.z;
				startTime = Time.time;
			}
			else {
				CheckDoRandomChange();
			}
		}
		else if (!movingLeft && !movingCenter) {
			if (startAngle>MaxLegAngle+10.0f) {
				t.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Lerp(startAngle, 360.0f-MaxLegAngle, (Time.time-startTime)/LegSpeed));
			}
			else {
				t.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Lerp(startAngle, MaxLegAngle*-1.0f, (Time.time-startTime)/LegSpeed));
			}
			// The end test accepts both forms of the negative limit. With MaxLegAngle 22, a
			// reported angle between 337 and 338 ends the phase.
			if ((t.localRotation.eulerAngles.z<=MaxLegAngle*-1.0f) || (((t.localRotation.eulerAngles.z<=360.0f-MaxLegAngle) && (t.localRotation.eulerAngles.z>=359.0f-MaxLegAngle)))) {
				movingCenter = !movingCenter;
				movingLeft = !movingLeft;
				startAngle = t.localRotation.eulerAngles.z;
				startTime = Time.time;
			}
			else {
				CheckDoRandomChange();
			}
		}
		else if (!movingLeft && movingCenter) {
			if (startAngle>MaxLegAngle+10.0f) {
				t.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Lerp(startAngle, 360.0f, (Time.time-startTime)/LegSpeed));
			}
			else {
				t.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Lerp(startAngle, 0.0f, (Time.time-startTime)/LegSpeed));
			}
			if ((t.localRotation.eulerAngles.z<=0.0f) || (((t.localRotation.eulerAngles.z<=360.0f) && (t.localRotation.eulerAngles.z>=359.0f)))) {
				movingCenter = !movingCenter;
				startAngle = t.localRotation.eulerAngles.z;
				startTime = Time.time;
			}
			else {
				CheckDoRandomChange();
			}
		}
	}
	
	private void CheckDoRandomChange()
	{
		// At the default chance of 0.0005 per frame, a reversal comes about once every 2000
		// unfinished frames.
		if (UnityEngine.Random.Range(0.0f, 1.0f)<RandomChanceToChangeDirection) {
			movingCenter = !movingCenter;
			movingLeft = !movingLeft;
			startAngle = t.localRotation.eulerAngles.z;
			startTime = Time.time;
		}
	}
}
