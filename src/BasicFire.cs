/*
 * A bullet type whose equip hook tunes the gunner's MainChara for its slot: main cool-down 5 for
 * ID 0, secondary cool-down 1 for ID 1, and passive rate 40 otherwise.
 */
using UnityEngine;

public class BasicFire : classBult
{
	private void Start()
	{
		base.Start();
	}

	private void Update()
	{

    }

	public override void WeopenEquipRequirment()
	{
        if (this.WeaponEquipedToID == 0)
		{
			this.GunnerRef.GetComponent<MainChara>().FireCoolDownLimt = 5;
		}
		else if (this.WeaponEquipedToID == 1)
		{
			this.GunnerRef.GetComponent<MainChara>().SecondryFireCoolDownLimt = 1;
		}
		else
		{
			this.GunnerRef.GetComponent<MainChara>().PassiveFiringRate = 40;
		}
	}
}
