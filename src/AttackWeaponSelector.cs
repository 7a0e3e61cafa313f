/*
 * Cycles a weapon pickup through its choices on a fixed physics-step timer. UpdatePlayerState
 * turns the current ID into a change on a MainChara: a main, secondary or passive weapon taken
 * from theWeaponList, or a penalty.
 */
using UnityEngine;

public class AttackWeaponSelector : WeaponSelector
{
    private int PeriodLength = 50;

	public GameObject[] theWeaponList;

	private int PeriodCounter;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
		// With the default PeriodLength of 50, the icon changes on every 50th FixedUpdate. The
		// equality test depends on the reset below; without it the counter would pass 50 and never
		// match again.
		this.PeriodCounter++;
		if (this.PeriodCounter == this.PeriodLength)
		{
			this.PeriodCounter = 0;
			this.ChangeWeponIcon();
		}
	}

	protected override void UpdatePlayerState(MainChara thePlayer)
	{
		// IDs 2, 7 and 9 cost the player 1 hit and spawn theWeaponList[8] here, while IDs 0–10 use
		// list entries 0–8, so theWeaponList needs at least nine entries. Any other ID does
		// nothing.
		switch (this.currentWeoponID)
		{
		default:
			return;
		case 0:
			thePlayer.ChangeMainWeopen(this.theWeaponList[0], 150);
			return;
		case 1:
			thePlayer.ChangeSecondryWeopen(this.theWeaponList[3], thePlayer.SecondryWeopnPart, 30);
			return;
		case 3:
			thePlayer.ChangePassiveWeopen(this.theWeaponList[1], thePlayer.PassiveFireingPart);
            thePlayer.Magazines[2] = 90;
			return;
		case 4:
			thePlayer.ChangeMainWeopen(this.theWeaponList[6], 80);
			return;
		case 5:
			thePlayer.ChangeMainWeopen(this.theWeaponList[7], 300);
			return;
		case 6:
			thePlayer.ChangeSecondryWeopen(this.theWeaponList[2], thePlayer.SecondryWeopnPart, 3);
			return;
		case 8:
			thePlayer.ChangeMainWeopen(this.theWeaponList[4], 50);
			return;
		case 10:
			thePlayer.ChangePassiveWeopen(this.theWeaponList[5], thePlayer.PassiveFireingPart);
			this.theWeaponList[5].GetComponent<FrontShild>().getHit(70);
            // ID 10 sets the same Magazines slot to -1, where ID 3 sets it to 90.
            thePlayer.Magazines[2] = -1;
			return;
		case 2:
		case 7:
		case 9:
			thePlayer.TakeHit(1);
            Instantiate(this.theWeaponList[8], this.transform.position, Quaternion.identity);
			return;
		}
	}

	private enum weaponType
	{
		Main,
		Secondry,
		Passive
	}
}
