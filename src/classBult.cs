/*
 * Base for bullets. It holds damage, hit points and the equip data read by subclass
 * WeopenEquipRequirment overrides. A bullet is destroyed after lifeTime seconds, when its HP runs
 * out, or once it is more than 5 units beyond a screen edge.
 */
using System;
using UnityEngine;

public class classBult : MonoBehaviour
{
	public int DamageDoing = 1;

	public int HP = 1;

	public float lifeTime = 2f;

	public int WeaponEquipedToID = -1;

	public GameObject GunnerRef;

	public int WeaponeEquipedToType;

	public int BulletFromPet;

	private Vector2 screenBoundry;

	protected void Start()
	{
		this.screenBoundry = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
	}

	private void Update()
	{

    }

	private void FixedUpdate()
	{
		// A lifeTime of 0 or less disables the timed destroy, leaving only HP loss and leaving the
		// screen to remove the bullet.
		if (this.lifeTime > 0f)
		{
			UnityEngine.Object.Destroy(this.gameObject, this.lifeTime);
		}
	}

	/// <summary>
	/// Returns the remaining HP, which may be negative. For example, HP 1 hit for 3 returns -2, and
	/// the bullet is destroyed.
	/// </summary>
	public int reduceLifeBy(int reduceAmount)
	{
		this.HP -= reduceAmount;
		if (this.HP <= 0)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		return this.HP;
	}

	private void LateUpdate()
	{
		// Absolute coordinates make the bounds symmetric around the origin on both axes.
		if (Mathf.Abs(base.transform.position.y) > this.screenBoundry.y + 5f || Mathf.Abs(base.transform.position.x) > this.screenBoundry.x + 5f)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void WeopenEquipRequirment()
	{
	}
}
