/*
 * A bomb that hurts the player on contact, more the nearer the contact point is to its centre. Die
 * asks its BoomCarrior for a replacement bomb, and PlayBoomSound plays through the level's extra
 * sound source.
 */
using UnityEngine;

public class theBoomScript : MonoBehaviour
{
	public AudioClip BoomSound;

    public BoomCarrior MotherShip;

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
		if (col.gameObject.layer == 6 && col.gameObject.tag == "Chara")
		{
            // Damage is 50 minus twice the distance, never below 0. A contact 10 units away gives
            // 50 - 20 = 30, and one 25 or more units away gives 0.
            int Distance = (int)(Vector2.Distance(col.contacts[0].point, transform.position) * 2f);
            Debug.LogError ("Destance = " + Distance);
            if (Distance > 50)
            {
                Distance = 50;
            }
            col.gameObject.GetComponentInParent<MainChara>().TakeHit(50 - Distance);
        }
    }

    public void Die()
    {
        MotherShip.CreateNewBoom();        
        Destroy(this.gameObject);
    }

    public void PlayBoomSound()
    {
        LevelContorl LC = FindObjectOfType<LevelContorl>();
        LC.SFX_ExtraMouth.clip = BoomSound;
        LC.SFX_ExtraMouth.Play();
    }
}
