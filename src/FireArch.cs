/*
 * A bullet that grows every physics step, its height by 2% and its width by 1% of the current
 * scale, so growth compounds. Its equip hook sets long waits: main cool-down 50, secondary
 * cool-down 600 or passive rate 600.
 */
using UnityEngine;

public class FireArch : classBult
{
	private float IncreFactor = 0.02f;

	private int ScaleUpPeriodCounter;

	private void Start()
	{
		base.Start();
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
		// After 50 steps the height is about 1.02^50 ≈ 2.69 times and the width 1.01^50 ≈ 1.64
		// times the starting scale.
		float heightStep = base.transform.localScale.y * IncreFactor;
		float widthStep = base.transform.localScale.x * (IncreFactor / 2f);
		base.transform.localScale = new Vector3(base.transform.localScale.x + widthStep, base.transform.localScale.y + heightStep, base.transform.localScale.z);
		ScaleUpPeriodCounter = 0;
	}

	public override void WeopenEquipRequirment()
	{
        if (this.WeaponEquipedToID == 0)
		{
			this.GunnerRef.GetComponent<MainChara>().FireCoolDownLimt = 50;
		}
		else if (this.WeaponEquipedToID == 1)
		{
			this.GunnerRef.GetComponent<MainChara>().SecondryFireCoolDownLimt = 600;
		}
		else
		{
			this.GunnerRef.GetComponent<MainChara>().PassiveFiringRate = 600;
		}
    }
}
