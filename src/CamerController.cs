/*
 * Pans the camera horizontally at speed units per second while the arrow keys are held, stopping
 * at clampLeft and clampRight. Space logs the x position stored in Start.
 */
using UnityEngine;

public class CamerController : MonoBehaviour
{
	public float speed;

	public float clampLeft;

	public float clampRight;

	private float cameraX;

	private void Start()
	{
		this.cameraX = base.transform.position.x;
	}

	private void Update()
	{
		// The limit is checked before each move, so one frame can carry the camera past it by up
		// to speed × deltaTime.
		if (Input.GetKey(KeyCode.RightArrow) && base.transform.position.x < this.clampRight)
		{
			base.transform.Translate(new Vector3(this.speed * Time.deltaTime, 0f, 0f));
		}
		if (Input.GetKey(KeyCode.LeftArrow) && base.transform.position.x > this.clampLeft)
		{
			base.transform.Translate(new Vector3(-this.speed * Time.deltaTime, 0f, 0f));
		}
		if (Input.GetKey(KeyCode.Space))
		{
			Debug.Log(this.cameraX);
		}
	}

}
