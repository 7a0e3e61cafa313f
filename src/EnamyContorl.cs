/*
 * Base enemy behaviour: it takes damage from layer-6 bullets, whether they arrive as colliders or
 * particles, and damages the character on contact. On death it spawns an explosion, maybe one
 * random drop and a death sound, then destroys itself. Subclasses override BultHitMe and Die to
 * change scoring, animation and death handling, and they call the protected collision handler for
 * contacts they do not treat themselves.
 */
using UnityEngine;

public class EnamyContorl : MonoBehaviour
{
    
    public int HelthPoints = 5;
    
    public int lifeSpan = 20;
    public int HittingDamage = 2;
    public GameObject DieEffect;
    public int KillScore = 10;
    protected AudioSource MyMouth;
    public AudioClip TakeDamge;
    public AudioClip SponeSound;
    public AudioClip MoveingSound;
    public AudioClip DieingSound;
    public bool CallDeingAutomatically = true;
    public int BoomCloudSize = 4;
    public bool DieOnHit = true;
    protected bool Hitable = true;

    public aDrop[] DropsList;


    // Start is called before the first frame update
    protected void Start()
    {
        MyMouth = GetComponent<AudioSource>();
        if (SponeSound != null)
        {
            MyMouth.clip = SponeSound;
            MyMouth.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnParticleCollision(GameObject other)
    {
        Debug.LogWarning("Ema,u OnParticleCollision Collided with : " + other.layer);
        if (other.tag == "Bult" && other.layer == 6)
        {
            BultHitMe(other.GetComponent<classBult>());
        }

    }

    protected virtual void  OnCollisionEnter2D(Collision2D col)
   {
        

        if (Hitable && col.gameObject.layer == 6 )
        {

            if (col.gameObject.tag == "Bult")
            {
                // The bullet script may sit on the hit object, a parent or a child, and is
                // searched for in that order.
                classBult theBullet = col.gameObject.GetComponent<classBult>() ;
              
                if(theBullet == null)
                {
                    theBullet = col.gameObject.GetComponentInParent<classBult>();
                    if (theBullet == null)
                    {
                        theBullet = col.gameObject.GetComponentInChildren<classBult>();
                    }
                    
                }
               BultHitMe(theBullet);
            }

            if (col.gameObject.tag == "Chara" )
            {
                col.gameObject.GetComponentInParent<MainChara>().TakeHit(HittingDamage);
                // With DieOnHit, an enemy that rams the character dies with its explosion and drop
                // but earns no score, since no bullet is involved.
                if (DieOnHit)
                {
                    Die();
                }
            }
            
        }
    }

    protected virtual void BultHitMe(classBult theBult)
    {
        // The bullet loses as much life as the enemy had left. Example: 5 health and a 2-damage
        // bullet leaves 3 and plays the hit sound and Hit trigger; the third such hit takes 1 to
        // -1 and awards KillScore to the bullet's shooter.
        theBult.reduceLifeBy(HelthPoints);
        HelthPoints -= theBult.DamageDoing;
        // Only the hit that takes the last health kills, so a second bullet in the same frame
        // scores nothing.
        if (HelthPoints <= 0 && HelthPoints + theBult.DamageDoing > 0)
        {
            theBult.GetComponent<classBult>().GunnerRef.GetComponent<MainChara>().PlayerScore += KillScore;
            if (CallDeingAutomatically)
            {
                Die();
            }
        }
        else
        {
            if (MyMouth != null)
            {
                MyMouth.clip = TakeDamge;
                MyMouth.Play();
            }

            if(GetComponent<Animator>() != null)
            {
                GetComponent<Animator>().SetTrigger("Hit");
            }
        }
    }

    public virtual void Die()
    {
        GameObject DieExplo = Instantiate(DieEffect, transform.position, transform.rotation);
        // Explosion size scales with the enemy: scale 1 and BoomCloudSize 4 gives scale 4.
        DieExplo.transform.localScale = transform.localScale * BoomCloudSize;
        if (DropsList.Length != 0 )
        {
            

            int theDropID = Random.Range(0, DropsList.Length);
            // One drop is picked at random, then kept only if a roll from 0 to 5 is below its
            // RarityPers; a RarityPers of 2.5 spawns it about half the time.
            if(theDropID < DropsList.Length &&(Mathf.Abs ( Random.Range(0f, 5f)) < DropsList[theDropID].RarityPers))
            {
                Instantiate(DropsList[theDropID], transform.position, transform.rotation);
            }
        }

        FindObjectOfType<LevelContorl>().PlaySFX_Sound(DieingSound);
       
        Destroy(this.gameObject);
    }


    void FixedUpdate()
    {
        // Runs every fixed step, each time scheduling removal lifeSpan seconds ahead; zero or less
        // turns timed removal off.
        if(lifeSpan > 0)
        {
            Destroy(this.gameObject, lifeSpan);
        }
    }
}
