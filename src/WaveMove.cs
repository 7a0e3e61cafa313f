using UnityEngine;

public class WaveMove : aBehaviour
{
	public float waveHight = 5f;

	public float wavePeriod = 6f;

	private Vector2 screenBoundry;

	private void Start()
	{
		screenBoundry = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
	}

	private void Update()
	{
		// Vertical speed comes from the current x, giving a sine path with period 2π·wavePeriod
		// (≈ 37.7 units along x for the default 6).
		Vector3 direction = new Vector3(qDirection.x, waveHight * Mathf.Sin(base.transform.position.x / wavePeriod), 0f);
		if (LeftMove)
		{
			base.transform.position -= direction * travalSpeed * Time.deltaTime;
		}
		else
		{
			base.transform.position += direction * travalSpeed * Time.deltaTime;
		}
	}

	private void LateUpdate()
	{
		Vector3 position = base.transform.position;
		// Keeps the wave inside the vertical screen bounds, taken as symmetric about 0.
		position.y = Mathf.Clamp(position.y, screenBoundry.y * -1f, screenBoundry.y);
		base.transform.position = position;
	}
}
