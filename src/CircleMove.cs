/*
 * Moves the object around a circle of radius CircleRadious centred on its starting local position,
 * advancing RoundMoveSpeed / 50 degrees per frame. With HalfCircle set, the angle restarts at 0
 * after 180 degrees.
 */
using UnityEngine;

public class CircleMove : MonoBehaviour
{
	private Vector3 StartLocaiton;

	public int RoundMoveSpeed = 1;

	public int CircleRadious = 600;

	public bool HalfCircle = true;

	public bool ClockWise = true;

	private float currentAngle;

	private void Start()
	{
		StartLocaiton = base.transform.localPosition;
	}

	private void Update()
	{
		float x = StartLocaiton.x + Mathf.Cos(currentAngle * Mathf.PI / 180f) * CircleRadious;
		float y = StartLocaiton.y + Mathf.Sin(currentAngle * Mathf.PI / 180f) * CircleRadious;
        base.transform.position = new Vector3(x, y, StartLocaiton.z);
        // With the default speed of 1 the angle grows 0.02 degrees per frame, so a half circle
        // takes 9000 frames.
        currentAngle += RoundMoveSpeed / 50f;
		// The reset jumps straight back to angle 0, so a half circle snaps from the left-most
		// point to the right-most point instead of reversing.
		if ((currentAngle >= 180f && HalfCircle) || currentAngle >= 360f)
		{
			currentAngle = 0f;
		}
	}
}
