using UnityEngine;

public class BultMove : MonoBehaviour
{
	public bool moveToRight = true;

	public float travalSpeed;

	// Start is called before the first frame update
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
		if (moveToRight)
		{
			// Translate works in local space, so "right" follows the bullet's rotation, and angled
			// gun points fire at angles.
			base.transform.Translate(Vector3.right * travalSpeed * Time.deltaTime);
		}
		else
		{
			base.transform.Translate(-Vector3.right * travalSpeed * Time.deltaTime);
		}
    }
}
