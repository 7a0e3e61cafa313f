/*
 * Reacts to 2D collisions with this background. An object named "Mahar" starts an environment
 * effect on its MainChara parent on entry and stops it on exit, and an object tagged "Drop" spawns
 * a splash effect just below itself.
 */
using System;
using UnityEngine;

public class BackGroundContorl : MonoBehaviour
{
	public GameObject WaterDropEffect,WaterSlashEffect,WaterSplashEffect;
	
	// Start is called before the first frame update
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.name == "Mahar")
		{
			collision.gameObject.GetComponentInParent<MainChara>().PlayEnviromentEffect_Init(this.WaterSlashEffect, 10, isPlayOnFeet: true);
		}
		if (collision.gameObject.tag == "Drop")
		{
			// The splash goes 2 units below the drop at z = 0 and is parented to this object, so
			// it moves with the background.
			Vector3 position = new Vector3(collision.transform.position.x, collision.transform.position.y - 2f, 0f);
			UnityEngine.Object.Instantiate(this.WaterSplashEffect, position, Quaternion.identity, this.transform);
		}
	}

	public void OnCollisionStay2D(Collision2D collision)
	{
	}

	public void OnCollisionExit2D(Collision2D collision)
	{
		if (collision.gameObject.name == "Mahar")
		{
			collision.gameObject.GetComponentInParent<MainChara>().StopEniromentEffect();
		}
	}
}
