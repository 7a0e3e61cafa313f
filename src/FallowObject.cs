/*
 * Moves toward a target, turns to face it, or both. It falls back to the scene's MainChara when no
 * target is assigned and skips all work while Time.timeScale is 0.
 */
using System;
using UnityEngine;

public class FallowObject : aBehaviour
{
	public Transform target;

	public bool MoveToTarget = true;

	public bool LookAtTarget;

	private void Start()
	{
		if (target == null)
		{
			target = UnityEngine.Object.FindObjectOfType<MainChara>().transform;
		}
    }

	private void Update()
	{
        if (Time.timeScale == 0)
        {
            return;
        }
        if (MoveToTarget)
		{
			// travalSpeed is a per-frame step that is not scaled by deltaTime, so the approach
			// speed follows the frame rate.
			base.transform.position = Vector3.MoveTowards(base.transform.position, target.position, travalSpeed);
        }
		if (LookAtTarget)
		{
			// The vector points from the target to this object, so the object's right axis ends up
			// facing away from the target.
			Vector3 fromTarget = -target.position + base.transform.position;
			float z = Mathf.Atan2(fromTarget.y, fromTarget.x) * Mathf.Rad2Deg;
			base.transform.rotation = Quaternion.AngleAxis(z, Vector3.forward);
        }
    }
}
