using UnityEngine;

public class PlayerEnterDetect : MonoBehaviour
{
	public GameObject MotherShip;

	// Start is called before the first frame update
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		// Layer 6 with the "Chara" tag marks the player. This object is passed so the carrier
		// knows which detector fired.
		if (col.gameObject.layer == 6 && col.gameObject.tag == "Chara")
		{
			this.MotherShip.GetComponent<BoomCarrior>().DropBoomSignleResived(base.transform.gameObject);
		}
    }
}
