/*
 * Moves the object along qDirection times travalSpeed per second, subtracting when LeftMove is
 * true and adding otherwise. Its fields are read by StrightMove and WaveMove.
 */
using UnityEngine;

public class aBehaviour : MonoBehaviour
{
	public bool LeftMove = true;

	public Vector3 qDirection;

	public float travalSpeed;

	private void Start()
	{
    }

	protected void Update()
	{
		if (LeftMove)
		{
			base.transform.position -= qDirection * travalSpeed * Time.deltaTime;
		}
		else
		{
			base.transform.position += qDirection * travalSpeed * Time.deltaTime;
		}
    }
}
