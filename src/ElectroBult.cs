/*
 * A bullet that pins itself to one of its gunner's fire points every frame. Its public methods
 * toggle the gunner's Hitable flag or destroy it, and its equip hook sets main cool-down 10,
 * secondary cool-down 3 or passive rate 90.
 */
using System;
using UnityEngine;

public class ElectroBult : classBult
{
	private void Start()
	{
		base.Start();
	}

	private void Update()
	{
		// Slot ID 2 follows the passive fire point; any other ID, main slot 0 included, follows
		// the secondary one.
		if (this.WeaponEquipedToID == 2)
		{
			base.transform.position = this.GunnerRef.GetComponent<MainChara>().PassiveFireingPart.transform.position;
		}
		else
		{
			base.transform.position = this.GunnerRef.GetComponent<MainChara>().SecondryWeopnPart.transform.position;
		}
    }

	public void ReturnHitable()
	{
		this.GunnerRef.GetComponent<MainChara>().Hitable = true;
	}

	public void HitableFalse()
	{
		this.GunnerRef.GetComponent<MainChara>().Hitable = false;
	}

	public void KillMe()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public override void WeopenEquipRequirment()
	{
        if (this.WeaponEquipedToID == 0)
		{
			this.GunnerRef.GetComponent<MainChara>().FireCoolDownLimt = 10;
		}
		else if (this.WeaponEquipedToID == 1)
		{
			this.GunnerRef.GetComponent<MainChara>().SecondryFireCoolDownLimt = 3;
		}
		else
		{
			this.GunnerRef.GetComponent<MainChara>().PassiveFiringRate = 90;
		}
	}
}
