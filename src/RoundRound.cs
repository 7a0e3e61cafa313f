/*
 * Moves the object along its own right axis at CircalRadious units per second, or backwards when
 * ClockWise is false.
 */
using UnityEngine;

public class RoundRound : StrightMove
{
	public float CircalRadious;

	public bool ClockWise = true;

	private void Start()
	{
	}

	private void Update()
	{
		if (ClockWise)
		{
			base.transform.position += base.transform.right * CircalRadious * Time.deltaTime;
		}
		else
		{
			base.transform.position -= base.transform.right * CircalRadious * Time.deltaTime;
		}
    }
}
