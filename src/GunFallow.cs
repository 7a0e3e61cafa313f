using System;
using UnityEngine;

public class GunFallow : MonoBehaviour
{
	public Transform target;

	public float angle;

	public float angleUpperLimit = 180;

	public float angleLowerLimit = -180;

	// Start is called before the first frame update
	private void Start()
	{

    }

	// Update is called once per frame
	private void Update()
	{
		if (target == null)
		{
			// This searches again every frame for as long as the target is missing; with no player
			// in the scene the gun keeps its rotation.
			MainChara player = UnityEngine.Object.FindObjectOfType<MainChara>();
			if (player == null)
			{
				return;
			}
			target = player.transform;
		}
		Vector3 fromTarget = -this.target.position + this.transform.position;
		this.angle = Mathf.Atan2(fromTarget.y, fromTarget.x) * Mathf.Rad2Deg;
		// Outside the limits the gun keeps its last rotation, rather than snapping to a limit.
		if (this.angle <= this.angleUpperLimit && this.angle >= this.angleLowerLimit)
		{
			this.transform.rotation = Quaternion.AngleAxis(this.angle, Vector3.forward);
		}
	}
}
