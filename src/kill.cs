/*
 * Provides killMe, which destroys the GameObject this script is attached to.
 */
using UnityEngine;

public class kill : MonoBehaviour
{
	private void Start()
	{
    }

	private void Update()
	{
    }

	public void killMe()
	{
		Destroy(this.gameObject);
	}
}
