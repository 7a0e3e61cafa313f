/*
 * An enemy whose collider named "Liazer" deals 2 damage to "Chara"-tagged objects it touches. Hits
 * on its other colliders go to the base handling, and it dies with boom cloud size 15.
 */
using UnityEngine;

public class LaserKiller : EnamyContorl
{
	private void Start()
	{
	}

	private void Update()
	{

	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.otherCollider.name == "Liazer")
		{
			if (collision.gameObject.tag == "Chara")
			{
				collision.gameObject.GetComponentInParent<MainChara>().TakeHit(2);
			}
		}
		else
		{
			base.OnCollisionEnter2D(collision);
		}
	}

	public override void Die()
	{
		this.BoomCloudSize = 15;
		base.Die();
	}
}
