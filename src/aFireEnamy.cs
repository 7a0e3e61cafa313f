/*
 * Fires volleys on a physics-step timer. Every FireRate steps it spawns a FireBult copy at each
 * FireGun's position and rotation, sets the bullet's speed to BultSpeed and its layer to 3, then
 * plays FireSoundClip if sound is enabled and assigned.
 */
using System;
using UnityEngine;

public class aFireEnamy : MonoBehaviour
{
	public classBult FireBult;

	public int FireRate = 10;

	/// <summary>
	/// Starting at 5 means the first volley comes after FireRate - 5 steps. A FireRate of 5 or less
	/// fires on the first step.
	/// </summary>
	private int FirePeriod = 5;

	public int BultSpeed = 5;

	public GameObject[] FireGun;

	public bool FireOnRate = true;

	public bool FireSound = true;

	public AudioClip FireSoundClip;

	public AudioSource FireMouth;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
		if (FireOnRate)
		{
			this.FirePeriod++;
			if (this.FirePeriod >= this.FireRate)
			{
				this.FireGuns();
				this.FirePeriod = 0;
			}
		}
    }

	private void FireGuns()
	{
		for (int i = 0; i < this.FireGun.Length; i++)
		{
			classBult bullet = UnityEngine.Object.Instantiate(this.FireBult, this.FireGun[i].transform.position, this.FireGun[i].transform.rotation);
			// Each bullet needs a BultMove component, and the speed is in units per second because
			// BultMove scales it by deltaTime.
			bullet.GetComponent<BultMove>().travalSpeed = this.BultSpeed;
			// Only the spawned root object gets layer 3; its children keep their own layers.
			bullet.gameObject.layer = 3;
		}
        if (FireSound && FireSoundClip != null && FireMouth != null)
        {
            this.FireMouth.clip = FireSoundClip;
            this.FireMouth.Play();
        }
	}
}
