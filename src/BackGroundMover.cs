/*
 * Scrolls every child of this object left along the object's right axis at MoveSpeed. Each child
 * is wrapped to just past the right screen edge once it has fully left on the left, and the parent
 * itself is clamped inside the screen bounds. Children are gathered once in Start, so children
 * added later are not moved.
 */
using UnityEngine;

public class BackGroundMover : MonoBehaviour
{
	public float MoveSpeed = 5f;

	public int ScreenMarginAmount = 20;

	private Transform[] GroundObjects;

	private float StartPostionOutOfTheScreen;

	private Vector2 screenBoundry;

	private void Start()
	{
		screenBoundry = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
		// Wrapped pieces restart ScreenMarginAmount units past the right edge. For example, a
		// margin of 20 beyond a right edge at x = 40 gives x = 60.
		StartPostionOutOfTheScreen = screenBoundry.x + ScreenMarginAmount;
		GroundObjects = new Transform[base.transform.childCount];
		for (int i = 0; i < GroundObjects.Length; i++)
		{
			GroundObjects[i] = base.transform.GetChild(i);
		}
	}

	private void FixedUpdate()
	{
		for (int i = 0; i < GroundObjects.Length; i++)
		{
			// Time.deltaTime inside FixedUpdate returns the fixed step, so the speed is MoveSpeed
			// world units per second.
			GroundObjects[i].position -= base.transform.right * MoveSpeed * Time.deltaTime;
		}
	}

	private void Update()
	{
		for (int i = 0; i < GroundObjects.Length; i++)
		{
			float width = GroundObjects[i].GetComponent<Renderer>().bounds.size.x;
			// The threshold is the left edge minus the piece's own width and the margin. For
			// example, width 30, right edge 40 and margin 20 give x < -90.
			if (GroundObjects[i].position.x < -width - screenBoundry.x - ScreenMarginAmount)
			{
				// z is forced to 10 on every wrap, whatever depth the child had before.
				GroundObjects[i].position = new Vector3(StartPostionOutOfTheScreen, GroundObjects[i].position.y, 10f);
			}
		}
	}

	private void LateUpdate()
	{
		Vector3 position = base.transform.position;
		position.x = Mathf.Clamp(position.x, screenBoundry.x * -1f, screenBoundry.x);
		position.y = Mathf.Clamp(position.y, screenBoundry.y * -1f, screenBoundry.y);
		base.transform.position = position;
	}
}
