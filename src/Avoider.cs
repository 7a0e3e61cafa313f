/*
 * While inAvoiding is true, sweeps the object down and up between the screen's bottom and top
 * edges, 10 world units inside each, at 0.5 units per physics step.
 */
using UnityEngine;

public class Avoider : aBehaviour
{
	public Collider2D MySenseor;

	public bool inAvoiding;

	private Vector2 screenBoundry;

	private bool ReachBottom;

	private void Start()
	{
		// The code treats screenBoundry as the top-right corner and -screenBoundry.y as the bottom
		// edge, which matches the view only when it is centred on y = 0.
		this.screenBoundry = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
		if (this.inAvoiding)
		{
			if (this.transform.position.y > 0f - this.screenBoundry.y + 10f && !this.ReachBottom)
			{
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 0.5f, this.transform.position.z);
			}
			else
			{
				this.ReachBottom = true;
			}
			// Once ReachBottom is set, the object climbs until it is within 10 units of the top.
			// There ReachBottom is cleared, and the next step starts the descent again.
			if (!(this.transform.position.y < this.screenBoundry.y - 10f) || !this.ReachBottom)
			{
				this.ReachBottom = false;
				return;
			}
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z);
		}
	}
}
