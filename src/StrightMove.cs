/*
 * Moves the object along world x at travalSpeed units per second, leftwards when LeftMove is set.
 */
using UnityEngine;

public class StrightMove : aBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (LeftMove)
		{
			base.transform.position -= Vector3.right * travalSpeed * Time.deltaTime;
		}
		else
		{
			base.transform.position += Vector3.right * travalSpeed * Time.deltaTime;
		}
	}
}
